/*
 * Code-behind for a list-style log console. Each change of its Input property either adds the text
 * as a new line in the Console list or, for the marker "@@@", empties the list.
 */
using System.Windows;
using System.Windows.Controls;

namespace PrismApp.View.Controls
{
  /// <summary>
  /// Interaktionslogik für LogConsole.xaml
  /// </summary>
  public partial class LogConsole : UserControl
  {
    /// <summary>
    /// The callback runs only when the value really changes, so setting the same line twice in a
    /// row adds it once. The static Get/Set pair reads and writes this same property on any
    /// DependencyObject.
    /// </summary>
    public static readonly DependencyProperty InputProperty = DependencyProperty.Register( "Input",
  typeof( string ),
  typeof( LogConsole ),
  new PropertyMetadata( OnInputChanged ) );

    public static string GetInput( DependencyObject dependencyObject )
    {
      return (string)dependencyObject.GetValue( InputProperty );
    }

    public static void SetInput( DependencyObject dependencyObject, string line )
    {
      dependencyObject.SetValue( InputProperty, line );
    }

    private static void OnInputChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
    {
      LogConsole statement = (LogConsole)d;

      if ( statement != null )
      {
        // Each new value is trimmed and appended as one list line; blank or null values add
        // nothing.
        string item = ( e.NewValue ?? "" ).ToString().Trim();
        if ( item != null && item.Length > 0 )
        {
          // The marker is compared after trimming, so " @@@ " also clears the list.
          if ( item != null && item == "@@@" )
          {
            statement.Console.Items.Clear();
            return;
          }
          statement.Console.Items.Add( item );
        }
      }
    }


//--------------------------------------------------------------------
    public LogConsole()
		{
			InitializeComponent();
		}
  }
}
