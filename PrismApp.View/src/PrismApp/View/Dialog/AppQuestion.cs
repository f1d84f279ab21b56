using PrismApp.Contract.Dialog;
using System.Windows.Forms;

namespace PrismApp.View.Dialog
{
	public class AppQuestion : IAppQuestion
	{
		public bool ShowMessage( string text, string caption = "Frage" )
		{
			// Only Yes yields true; any other result yields false.
			return MessageBox.Show( text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes;
		}
	}
}
