using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlbumMaker
{
	/// <summary>
	/// Sizes a PictureBox so that an image fits its parent control.
	/// </summary>
	public class PictureBoxSizer
	{
		public static PictureBox SetDimensions(Image image,PictureBox p,Control parent)
		{
			// where image is an Image object containing the image bitmap that is to be
			// displayed in the PictureBox p, the control also needs its SizeMode property
			// set to zoom, or autosize
			// and parent is the parent control (panel or form) that the picturebox sits in
			// 
			// returns the same picturebox with dims that are resized and scaled
			// to properly fit in the parent control 

			try
			{
				// Width over height; values above the parent's take the fit-to-width branch.
				float aspect = (float)image.Size.Width / (float)image.Size.Height;
				// get control dims
				Rectangle r = GetRectangleFromControl(p);
				// resize it
				r = GetImageRectangle(r,parent.Size,aspect);
				p.Width = r.Width;
				p.Height = r.Height;
				p.Left = r.X;
				p.Top = r.Y;
				return p;
			}
			catch(Exception e)
			{
				// Errors are only written to the console, and p is returned as it stood.
				Console.WriteLine(e.Message);
			}
			return p;
		}

		public static Rectangle GetRectangleFromControl(Control c)
		{
			Rectangle r = new Rectangle();
			r.Width = c.Width;
			r.Height = c.Height;
			r.X = c.Left;
			r.Y = c.Top;
			return r;
		}

		/// <summary>
		/// Fills the parent's width when the image is proportionally wider than the parent, otherwise
		/// its height (equal proportions included), then centres the other axis. Example: aspect 2.0
		/// in a 400x300 parent gives 400x200 at X 0, Y 50; in a 400x100 parent, 200x100 at X 100, Y 0.
		/// </summary>
		public static Rectangle GetImageRectangle(Rectangle r,Size parentsize,float aspectratio)
		{
			if(aspectratio > (float)parentsize.Width / (float)parentsize.Height)
			{
				r.Width = parentsize.Width;
				r.X = 0;
				r.Height = (int)(r.Width/(aspectratio));
				r.Y = (parentsize.Height - r.Height)/2;
			}
			else
			{
				r.Height = parentsize.Height;
				r.Y = 0;
				r.Width = (int)(r.Height*(aspectratio));
				r.X = (parentsize.Width - r.Width)/2;
			}	
			return r;
		}
	}
}
