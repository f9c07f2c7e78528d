using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace SELRARIA
{
		/// <summary>
		/// Picks a folder through OpenFileDialog by accepting a placeholder file name and keeping
		/// only its directory.
		/// </summary>
		public class FolderBrowser
		{
			OpenFileDialog fd;
			private string strLastFolder;
			private string _strInitial;
			private bool bGotFolder;

			public 
				FolderBrowser(string strInitial)
			{
				// Gets the value from the parameter and puts into the class variable: _strInitial
				_strInitial = strInitial;
			}

			public string GetFolder()
			{
				// define a line of text to be displayed when it has been selected.
				string strText = "Click 'Open' to select this folder";

				// Create an instance of the dialog box.
				fd = new OpenFileDialog();
				// Reset on each call, so GotFolder reflects only the latest dialog.
				bGotFolder = false;

				// set the file dialog initial directory.
				fd.InitialDirectory = _strInitial;

				// Sets the title labels and the name of the button to be used.
				fd.Title = "Choose Folder";
				// If the dialog is cancelled, the name stays this placeholder and the initial
				// folder is returned instead.
				fd.FileName = strText;
				// A filter matching no real files keeps the list mostly empty.
				fd.Filter = "Folders (folders)|folders";

				// Irrelevant if it exists because it does not exist.
				fd.CheckFileExists = false;

				// Attaches a file event handler to the file dialog box.
				fd.FileOk += new
					System.ComponentModel.CancelEventHandler(fd_gotfile);

				// opens the file dialog.
				fd.ShowDialog();

				// Finds out whether or not the file name is still equal to definition.
				if (fd.FileName == strText)
				{
					// If the this action has not happened then reset back to its last position.
					fd.FileName = _strInitial;
				}

				// Stores the path.
				this.strLastFolder = fd.FileName;

				// Returns back the path
				return this.strLastFolder;
			}

			// If the file exists in the correct place then it is passed back.   
			public bool GotFolder()
			{
				return this.bGotFolder;
			}

			/// <summary>
			/// Ignores its parameter and reads fd.FileName. Example: "C:\Music\x" gives "C:\Music";
			/// a name without a separator gives "".
			/// </summary>
			private string get_folder(string strpath)
			{
				// Get the folder path name. Based in the file select.

				// gets the last selection of the part.
				string strtext = fd.FileName;
				// Allocates an array of strings

				string[] strsplit;

				// set the delimiter to be examined.
				char[] separator = new char[2];
				// Splits on backslash as well as the platform separator.
				separator[0] = Convert.ToChar("\\");
				separator[1] = System.IO.Path.DirectorySeparatorChar;

				// Splits the folder path name..
				strsplit = strtext.Split(separator);

				// We'll get the last toke. The filename.
				string strend = strsplit[strsplit.Length - 1];

				// If the length of the actual matches the string length it is the folder.		
				if (strend.Length != fd.FileName.Length)
				{
					// removes the file name to expose the remainder, i.e. the folder path.
					string strout = fd.FileName.Substring(0, fd.FileName.Length - (strend.Length + 1));
					return strout;
				}
				else
				{
					// Otherwise it is not therefore nothing...
					return "";
				}

			}
			/// <summary>
			/// FileOk fires before ShowDialog returns, so GetFolder already sees the trimmed folder
			/// path.
			/// </summary>
			private void fd_gotfile(object sender,
				System.ComponentModel.CancelEventArgs e)
			{
				// Gets folder path
				fd.FileName = get_folder(fd.FileName);

				// lets the code know that it got a folder and records it returning back with the folder path.
				this.bGotFolder = true;
			}
		}
}
