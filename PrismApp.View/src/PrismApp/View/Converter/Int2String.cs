/*
 * Shows an int as text with zero displayed as an empty field. Text coming back is read leniently:
 * empty or non-numeric input becomes 0.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace PrismApp.View.Converter
{
	[ValueConversion( typeof( Int32 ), typeof( String ) )]
	public class Int2String : IValueConverter
	{
		public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
		{
			string rc = "";
			if ( value != null )
			{
				rc = value.ToString();
				// For example, 0 becomes "" and 42 becomes "42".
				if ( rc == "0" )
				{
					return string.Empty;
				}
			}
			return rc;
		}

		public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
		{
			int rc = 0;
			// Both the empty case and a failed TryParse leave rc at 0, so "abc" comes back as 0.
			if ( value != null && value.ToString().Length > 0 )
			{
				int test = 0;
				if ( Int32.TryParse( value.ToString(), out test ) )
				{
					rc = test;
				}
			}

			return rc;
		}
	}
}
