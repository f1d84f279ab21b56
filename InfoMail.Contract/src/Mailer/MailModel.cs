using System;



namespace Mailer.Models
{
    /// <summary>
    /// Allgemeine Angaben zum Mailer.
    /// </summary>
    public static class MailModel
    {
        /// <summary>
        /// Version der Assembly InfoMail.Contract.
        /// </summary>
        public static Version InfoMailVersion => typeof( MailModel ).Assembly.GetName().Version;
    }
}
