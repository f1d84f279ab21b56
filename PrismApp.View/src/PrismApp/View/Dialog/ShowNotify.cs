/*
 * Maps a message-type code to a MessageBox with a matching caption and icon. Only the first letter
 * counts, and case does not matter.
 */
using PrismApp.Contract.Dialog;
using System.Windows;

namespace PrismApp.View.Dialog
{
	public class ShowNotify : IShowNotify
	{
		public void ShowMessage( string text, string typ = "")
		{
			// "warning" gives 'W' and a warning box, while "Error" or "Fehler" gives an error box.
			// Null or "" becomes ' ' and shows a plain box.
			switch ( string.IsNullOrEmpty( typ ) ? ' ' : typ.ToUpper()[0] )
			{
				case 'E':
				case 'F':
					MessageBox.Show( text, "Fehler", MessageBoxButton.OK, MessageBoxImage.Error );
					break;
				case 'W':
					MessageBox.Show( text, "Warnung", MessageBoxButton.OK, MessageBoxImage.Warning );
					break;
				case 'I':
					MessageBox.Show( text, "Info", MessageBoxButton.OK, MessageBoxImage.Information );
					break;
				case 'H':
					MessageBox.Show( text, "Info", MessageBoxButton.OK, MessageBoxImage.Exclamation );
					break;
				default:
					MessageBox.Show( text );
					break;
			}
		}
	}
}
