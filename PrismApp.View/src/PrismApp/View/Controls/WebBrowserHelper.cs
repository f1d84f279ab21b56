/*
 * Attached property that lets XAML bind a WebBrowser's address. Every change of Body navigates the
 * browser to the trimmed text, or to about:blank when the text is null or blank.
 */
using System.Windows;
using System.Windows.Controls;

/// https://stackoverflow.com/questions/1754870/bind-on-webbrowser-navigate-c

namespace PrismApp.View.Controls
{
	public class WebBrowserHelper
	{
		public static readonly DependencyProperty BodyProperty =
			DependencyProperty.RegisterAttached( "Body", typeof( string ), typeof( WebBrowserHelper ), new PropertyMetadata( OnBodyChanged ) );

		public static string GetBody( DependencyObject dependencyObject ) { return (string)dependencyObject.GetValue( BodyProperty ); }

		public static void SetBody( DependencyObject dependencyObject, string body ) { dependencyObject.SetValue( BodyProperty, body ); }

		private static void OnBodyChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
		{
			// The cast means Body may only be attached to a WebBrowser; on any other element it
			// throws InvalidCastException.
			WebBrowser host = (WebBrowser)d;
			string text = "";
			if ( e.NewValue != null )
			{
				text = e.NewValue.ToString().Trim();
			}
			if ( text.Length > 0 )
			{
				host.Navigate( text );
			}
			else
			{
				host.Navigate( "about:blank" );
			}
		}
	}
}
