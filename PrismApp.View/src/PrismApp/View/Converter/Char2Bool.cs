/*
 * Binding converter between a flag character and a bool. Any non-blank value reads as true, and
 * writing back gives 'X' for true and a space otherwise.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace PrismApp.View.Converter
{
	[ValueConversion( typeof( Char ), typeof( Boolean ) )]
	public class Char2Bool : IValueConverter
	{
		public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
		{
			Boolean brc = false;
			if ( value !=  null )
			{
				brc = value.ToString().TrimEnd().Length > 0;
			}

			return brc;
		}

		public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
		{
			char rc = ' ';
			if ( value != null )
			{
				// Looks for the letter T in the upper-cased text, so "True" maps to 'X' and
				// "False" maps to ' '.
				rc = value.ToString().ToUpper().Contains( "T" ) ? 'X' : ' ';
			}

			return rc;
		}
	}
}
