/*
 * Input box built on FrmString. It shows the form modally, returns the form's result when the user
 * confirms, and otherwise hands back the given default.
 */
using PrismApp.Contract.Dialog;
using PrismApp.View.WinForms;
using System.Windows.Forms;

// ***********************************************************************
// ***********************************************************************

namespace PrismApp.View.Dialog
{

	// ***********************************************************************
	// ***********************************************************************

	/// <summary>
	/// Summary description for getString.
	/// </summary>
	public class GetString : IGetString
	{

		///------------------------------------------------------------------
		/// <summary>
		///   Eingabebox.
		/// </summary>
		/// <returns>string</returns>
		public string ShowDialog( string text, string standard, string caption = "Eingabe" )
		{
			// The using block disposes the form once the modal call ends, also on the return
			// inside it.
			using ( var frg = new FrmString( standard, text, caption ) )
			{
				// Any result other than OK, such as closing through the window frame, falls
				// through to returning standard unchanged.
				if ( frg.ShowDialog() == DialogResult.OK )
				{
					return ( frg.getResult() );
				}
			}
			return standard;
		}
	}
}
