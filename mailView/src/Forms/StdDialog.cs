/*
 * Static helpers that show WinForms message boxes for errors and information, with a default
 * caption for each.
 */
using System.Windows.Forms;

namespace mailView.Forms
{
    class StdDialog
    {
        /// <summary>
        /// An empty text shows nothing, a null text throws on Length, and an empty caption becomes
        /// "Fehler".
        /// </summary>
        public static void ErrorMsg(string Text, string Caption = "")
        {
            if (Text.Length > 0)
            {
                string zCaption = Caption.Length > 0 ? Caption : "Fehler";
                MessageBox.Show(Text, zCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Same rules as ErrorMsg, with "Info" as the default caption and an information icon.
        /// </summary>
        public static void InfoMsg(string Text, string Caption = "")
        {
            if (Text.Length > 0)
            {
                string zCaption = Caption.Length > 0 ? Caption : "Info";
                MessageBox.Show(Text, zCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
