/*
 * Converter that shows a decimal as its default string form and parses the text back into a
 * decimal.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace PrismApp.View.Converter
{
	[ValueConversion( typeof( decimal ), typeof( String ) )]
	public class Decimal2String : IValueConverter
	{
		public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
		{
			string rc = "";
			if ( value != null )
			{
				rc = value.ToString();
				if ( rc == "" )
				{
					return string.Empty;
				}
			}
			return rc;
		}

		public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
		{
			decimal rc = 0;
			if ( value != null )
			{
				// decimal.Parse uses the current culture, not the culture argument, and throws on
				// empty or malformed text.
				rc = decimal.Parse( value.ToString() );
			}

			return rc;
		}
	}
}
