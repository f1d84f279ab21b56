/*
 * Converter in the reverse direction: a string source is shown as an int, and zero going back
 * becomes an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace PrismApp.View.Converter
{
	[ValueConversion( typeof( string ), typeof( int ) )]
	public class String2Int : IValueConverter
	{
		public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
		{
			int rc = 0;
			if ( value != null )
			{
				// Int32.Parse throws on empty or non-numeric text, for example "".
				rc = Int32.Parse( value.ToString() );
			}
			return rc;
		}

		public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
		{
			string rc = "";
			if ( value != null )
			{
				rc = value.ToString();
				if ( rc == "0" )
				{
					return string.Empty;
				}
			}

			return rc;
		}
	}
}
