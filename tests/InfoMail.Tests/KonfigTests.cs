using System;
using System.IO;
using System.Linq;

using InfoMail.Contract;
using InfoMail.Model;
using Xunit;

namespace InfoMail.Tests
{
    /// <summary>
    /// Mail directories, options and licence through the view model.
    /// </summary>
    public class KonfigTests
    {
        [Fact]
        public void LoadConfig_OeffnetVerzeichnisDesKeys()
        {
            using ( var u = new MailUmgebung() )
            {
                var dirs = u.Konfig( "A", "B" );
                u.Optionen( dirs[1], o => o.SmtpServer = "smtp.b.example" );
                File.WriteAllLines( Path.Combine( dirs[1], "Blacklist.txt" ), new[] { "spam.example", "x@y.example", "" } );

                var vm = u.ViewModel( "b" );

                Assert.Equal( dirs[1], vm.Lokal.CurrentMail.Dir );
                Assert.Equal( "smtp.b.example", vm.Lokal.CurrentMail.Optionen.SmtpServer );
                Assert.True( Directory.Exists( Path.Combine( dirs[1], DateTime.Now.Year.ToString() ) ) );
                Assert.Contains( "DEMO", vm.Titel );
                Assert.Equal( new[] { "*@spam.example", "x@y.example" }, vm.Lokal.CurrentMail.Optionen.Blacklist );
                Assert.False( File.Exists( Path.Combine( dirs[1], "Blacklist.txt" ) ) );
                Assert.Equal( 2, NotificationBase.Load<MailOptionen>( Path.Combine( dirs[1], IM_Defines.OPTION_DATEI ) ).Blacklist.Count );
            }
        }
    }
}
