/*
 * Implementations of the file and folder dialog contracts. OpenFile and SaveFile use the WPF
 * Microsoft.Win32 dialogs owned by the main window, while GetFile and OpenFolder use Windows Forms
 * dialogs. Each returns the chosen path. On cancel, OpenFile and GetFile return "", and OpenFolder
 * and SaveFile return null. A filter without '|' is treated as a bare extension and expanded into
 * a full filter string.
 */
using PrismApp.Contract.Dialog;
using System;
using System.IO;
using System.Windows.Forms;

//***********************************************************

namespace PrismApp.View.Dialog
{
	public class OpenFile : IOpenFile
	{
		public string ShowDialog( string title, string fileName, string filter )
		{
			var fltr = filter ?? "";
			var dirPath = "";
			// Only the bare name is preset in the dialog; the folder goes to InitialDirectory
			// separately and the extension is dropped.
			var nameFile = Path.GetFileNameWithoutExtension( fileName );

			if (fltr.Contains("|"))
			{
				fltr = filter;
			}
			else
			{
				// Example: "txt" becomes "txt Dateien (*.txt)|*.txt|Alle (*.*)|*.*", so index 1
				// selects that extension.
				fltr = filter + " Dateien (*." + filter + ")|*." + filter + "|Alle (*.*)|*.*";
			}

			if ( fileName.Length > 0 )
			{
				try
				{
					// If this throws, the exception is swallowed and dirPath stays empty, so the
					// dialog opens without a preset folder.
					dirPath = Path.GetDirectoryName( fileName );
				}
				catch
				{
				}
			}

			var dialog = new Microsoft.Win32.OpenFileDialog
			{
				RestoreDirectory = true,
				FilterIndex = 1,
				Title = title,
				Filter = fltr,
				FileName = nameFile
			};

			if ( dirPath.Length > 0 )
			{
				dialog.InitialDirectory = dirPath;
			}

			// Owned by the main window, the dialog is modal to it. The result is a bool?, so only
			// true counts; false or null gives "".
			var result = dialog.ShowDialog( System.Windows.Application.Current.MainWindow );

			if ( result == true )
			{
				return dialog.FileName;
			}

			return "";
		}
	}

	/// <summary>
	///  Dateiauswahl
	/// </summary>
	//************************************************************
	public class GetFile : IGetFile
	{
		public string OpenFile( string titel )
		{
			OpenFileDialog openFileDialog1 = new OpenFileDialog();

			openFileDialog1.Title = titel;
			openFileDialog1.InitialDirectory = @"c:\";
			openFileDialog1.Filter = "png files (*.png)|*.png|jpg files (*.jpg)|*.jpg|All files (*.*)|*.*";
			openFileDialog1.FilterIndex = 0;
			openFileDialog1.CheckPathExists = true;
			// CheckFileExists lets the user confirm only a file that already exists.
			openFileDialog1.CheckFileExists = true;
			openFileDialog1.RestoreDirectory = true;

			if ( openFileDialog1.ShowDialog() == DialogResult.OK )
			{
				return openFileDialog1.FileName;
			}
			return "";
		}
	}
}

//***********************************************************

namespace PrismApp.View.Dialog
{
	/// <summary>
	///   Einen Ordner auswählen
	/// </summary>
	//======================================================
	public class OpenFolder : IOpenFolder
	{
		public string ShowDialog( string title, string text, string start )
		{
			FolderBrowserDialog dialog = new FolderBrowserDialog();

			// An empty text clears Description, so the dialog shows no prompt line.
			if ( text.Length > 0 )
			{
				dialog.Description = text;
			}
			else
			{
				dialog.Description = null;
			}

			// start preselects the folder the browser opens on.
			dialog.SelectedPath = start;
			dialog.ShowNewFolderButton = true;
			if ( dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK )
			{
				return dialog.SelectedPath;
			}
			return null;
		}
	}
	//======================================================

	//======================================================
	public class SaveFile : ISaveFile
	{
		public string ShowDialog( string title, string fileName, string filter )
		{
			string flt = filter;
			if (filter.Contains("|"))
			{
				flt = filter;
			}
			else
			{
				flt = filter + " Dateien (*." + filter + ")|*." + filter + "|Alle (*.*)|*.*";
			}

			string nameFile = System.IO.Path.GetFileNameWithoutExtension( fileName );
			// A path without a directory part gives an empty or null value here, which the
			// IsNullOrEmpty check below handles.
			string dirPath  = fileName.Length > 0 ? System.IO.Path.GetDirectoryName( fileName ) : "";

			Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog
			{
				RestoreDirectory = true,
				FilterIndex = 1,
				Title = title,
				Filter = flt,
				FileName = nameFile
			};

			if ( !string.IsNullOrEmpty( dirPath ) )
				dialog.InitialDirectory = dirPath;

			var result = dialog.ShowDialog( System.Windows.Application.Current.MainWindow );

			if ( result == true )
			{
				return dialog.FileName;
			}

			return null;
		}
	}
}
