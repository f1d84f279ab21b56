/*
 * Asks the user for an integer through the FrmInt track-bar form. It returns the slider value on
 * OK and standard whenever the form closes any other way.
 */
using PrismApp.Contract.Dialog;
using PrismApp.View.WinForms;

namespace PrismApp.View.Dialog
{
	/// <summary>
	/// Summary description for GetInt.
	/// </summary>
	public class GetInt : IGetInt
	{
		///-------------------------------------------------
		public int ShowDialog( string text, int standard, string caption = "Eingabe", int max = 100, int min = 0 )
		{
			// The using block disposes the form after the modal call, also when returning from
			// inside it.
			using ( FrmInt frg = new FrmInt( caption, standard, max, min ) )
			{
				if ( frg.ShowDialog() == System.Windows.Forms.DialogResult.OK )
				{
					return ( frg.getResult() );
				}
			}
			return standard;
		}
	}
}
