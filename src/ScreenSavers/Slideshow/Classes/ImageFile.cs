/*
 * Holds one slideshow picture: its file path, a copy shrunk to fit a maximum display size, an
 * optional smaller thumbnail, and a free Tag slot. Load reads the file, derives both copies
 * through Resize, and disposes the decoded source unless a copy is that same object. Clear
 * releases both bitmaps and runs before each load and on failure.
 */
using System;
using System.Drawing;
using System.IO;

namespace MELSALIO.ScreenSavers.Slideshow.Classes
{
	public class ImageFile
	{
		//
		//=====[ members ]===========================================
		//
		public		string		Path		= "";

		public		Image		Image		= null;
		public		Image		Thumb		= null;

		/// <summary>
		/// Untyped slot for the caller; the horizontal slideshow view keeps the thumbnail's x
		/// position here as a boxed int, with null meaning not yet placed.
		/// </summary>
		public		object		Tag			= null;

		//
		//=====[ constructor/destructors ]============================
		//
		public ImageFile(string sPath)
		{
			Path	= sPath;
		}

		//
		//=====[ methods ]=============================================
		//
		public void Clear()
		{   
			try
			{
				if (Image != null)
				{
					System.GC.SuppressFinalize(Image);
					Image.Dispose();
					Image= null;
				}
			}
			catch
			{
			}

			try
			{
				if (Thumb != null)
				{
					System.GC.SuppressFinalize(Thumb); 
					Thumb.Dispose();
					Thumb = null;
				}
			}
			catch
			{
			}

			System.GC.Collect();
		}

		public bool Load(Size oMaxImageSize, Size oMaxThumbSize)
		{
			try
			{
				// Earlier bitmaps are released first, so a failed reload leaves Image and Thumb
				// null rather than stale.
				Clear();

				if (Path == null || Path.Length < 1)
				{
					return false;
				}

				Image oSrcImage	= Image.FromFile(Path);
				if (oSrcImage == null || oSrcImage.Width < 1 || oSrcImage.Height < 1)
				{
					return false;
				}

				Image				= Resize(oSrcImage, oMaxImageSize);
				if (Image == null)
				{
					Clear();
					oSrcImage.Dispose();
					return false;
				}

				Thumb				= Resize(oSrcImage, oMaxThumbSize);
				if (Thumb == null)
				{
					Clear();
					oSrcImage.Dispose();
					return false;
				}

				// destroy the source image
				if (Image != oSrcImage && Thumb != oSrcImage)
				{
					System.GC.SuppressFinalize(oSrcImage);
					oSrcImage.Dispose(); 
					oSrcImage	= null;
					System.GC.Collect();
				}

				return true;
			}
			catch
			{
			}

			return false;
		}


		public bool Load(Size oMaxImageSize)
		{
			try
			{
				Clear();

				if (Path == null || Path.Length < 1)
				{
					return false;
				}

				Image oSrcImage	= Image.FromFile(Path);
				if (oSrcImage == null || oSrcImage.Width < 1 || oSrcImage.Height < 1)
				{
					return false;
				}

				Image				= Resize(oSrcImage, oMaxImageSize);
				if (Image == null)
				{
					Clear();
					oSrcImage.Dispose();
					return false;
				}

				Thumb				= null;

				// destroy the source image
				if (Image != oSrcImage)
				{
					System.GC.SuppressFinalize(oSrcImage);
					oSrcImage.Dispose(); 
					oSrcImage	= null;
				}

				return true;
			}
			catch
			{
			}

			return false;
		}

		private Image Resize(Image oImage, Size oMaxImageSize)
		{	// check if this image needs shrinking
			try
			{
				if (oImage.Width > oMaxImageSize.Width || oImage.Height > oMaxImageSize.Height)
				{	// create a new thumb size
					// Scaling keeps the aspect ratio and only shrinks. Example: a 1600x1200
					// picture into 160x110 gives scale min(0.1, 0.0917) = 0.0917 and a 146x110
					// thumbnail; into 800x600 it gives scale 0.5 and 800x600.
					double dScale		= Math.Min((double)oMaxImageSize.Width / oImage.Width, (double)oMaxImageSize.Height / oImage.Height);
					int nWidth			= Math.Max(1, (int)(oImage.Width  * dScale));
					int nHeight			= Math.Max(1, (int)(oImage.Height * dScale));

					Image oNewImage		= null;

					// Targets under 200 pixels in either dimension use GetThumbnailImage; larger
					// ones are redrawn into a new Bitmap with Graphics.DrawImage.
					if (oMaxImageSize.Width < 200 || oMaxImageSize.Height < 200)
					{	// use thumbnail
						oNewImage	= oImage.GetThumbnailImage(nWidth, nHeight, null, IntPtr.Zero);
					}
					else
					{	// create a scaled image
						oNewImage			= new Bitmap(nWidth, nHeight);
						using (Graphics oGraphics	= Graphics.FromImage(oNewImage))
						{
							oGraphics.DrawImage(oImage, 0,0,nWidth, nHeight);
						}
					}

					if (oNewImage == null)
					{
						return oImage;	// use original image as thumbnail is too big for memory
					}

					return oNewImage;
				}
				return oImage;
			}
			catch
			{
			}
			// Any exception during resizing yields null, which both Load overloads treat as
			// failure.
			return null;
		}
	}
}
