/*
 * Loads an image file from disk, scales it down to fit a maximum size, and can also make a smaller
 * thumbnail copy. Both Load overloads first call Clear to dispose any bitmaps already held. They
 * then read the file, pass it through Resize, and dispose the full-size original only when no
 * result still refers to it. Resize returns the same object when the image already fits, so Image,
 * Thumb and the original can be one instance. Failures are reported as false rather than thrown.
 */
using System;
using System.Drawing;

namespace MELSALIO.ScreenSavers.Slideshow2D.Classes
{
	/// <summary>
	/// Image file
	/// </summary>
	public class ImageFile
	{
	  public Image							Image = null;				// image
	  public Image							Thumb = null;				// thumb
	  public object							Tag = null;					// some data
	  public string							Path = "";					// file path


		/// <summary>
		/// Constructor
		/// </summary>
		public ImageFile( string sPath )
		{
			// Only the path is stored here; the file is not read until a Load overload is called.
			Path = sPath;
		}


	  /// <summary>
	  /// Clears image
	  /// </summary>
	  public void Clear()
	  {
	    try
	    {
	      if ( Image != null )
	      {
	        System.GC.SuppressFinalize( Image );
	        Image.Dispose();
	        Image = null;
	      }
	    }
	    catch { }
	    

	    try
	    {
	      if ( Thumb != null )
	      {
	        System.GC.SuppressFinalize( Thumb );
	        Thumb.Dispose();
	        Thumb = null;
	      }
	    }
	    catch { }
	    

	    System.GC.Collect();
	  }


	  /// <summary>
	  /// Loads photo with thumb
	  /// </summary>
	  public bool Load( Size oMaxImageSize, Size oMaxThumbSize )
	  {
	    try
	    {
	      Clear();

	      if ( Path == null || Path.Length < 1 )
	        return false;
	        
	      // try load image at once
	      Image oImage = Image.FromFile( Path );
	        
	      if ( oImage == null || oImage.Width < 1 || oImage.Height < 1 )
	        return false;
	
	      // get image
	      Image = Resize( oImage, oMaxImageSize );

	      if ( Image == null )
	      {
	        Clear();
	        oImage.Dispose();
	        return false;
	      }

				// create thumb
				Thumb = Resize( oImage, oMaxThumbSize );

				if ( Thumb == null )
				{
					Clear();
					oImage.Dispose();
					return false;
				}
				
				// If the source already fit a limit, Resize returned it unchanged, so disposing it
				// would destroy Image or Thumb; it is released only when both are new copies.
				if ( Image != oImage && Thumb != oImage )
				{
	        System.GC.SuppressFinalize( oImage );      
	        oImage.Dispose();
	        oImage = null;

	        System.GC.Collect();
				}

				return true;
	    }
	    catch { }

	    return false;
	  }


		/// <summary>
		/// Loads normal
		/// </summary>
	  public bool Load( Size oMaxImageSize )
	  {
	    try
	    {
	      Clear();

	      if ( Path == null || Path.Length < 1 )
	        return false;
	        
	      // try load image at once
	      Image oImage = Image.FromFile( Path );
	        
	      if ( oImage == null || oImage.Width < 1 || oImage.Height < 1 )
	        return false;

	      // get image
	      Image = Resize( oImage, oMaxImageSize );

	      if ( Image == null )
	      {
	        Clear();
	        oImage.Dispose();
	        return false;
	      }

				// no thumb
				Thumb = null;
				
				// Thumb is null in this overload, so only Image can still share the original.
				if ( Image != oImage )
				{
	        System.GC.SuppressFinalize( oImage );      
	        oImage.Dispose();
	        oImage = null;
				}

				return true;
	    }
	    catch { }

	    return false;
	  }


	  /// <summary>
	  /// Resizes image
	  /// </summary>
	  private Image Resize( Image oImage, Size oMaxImageSize )
	  {
	    try
	    {
	      // Images within both limits are returned as they are and never enlarged.
	      if ( oImage.Width > oMaxImageSize.Width || oImage.Height > oMaxImageSize.Height )
	      {
					// get scale factor
					double d = Math.Min( (double)oMaxImageSize.Width / (double)oImage.Width, (double)oMaxImageSize.Height / (double)oImage.Height );
					
					// compute new width and height
					int w = Math.Max( 1, (int)( oImage.Width * d ) );
					// Truncation can reach zero for very thin images, so each side is clamped to
					// at least 1 pixel.
					int h = Math.Max( 1, (int)( oImage.Height * d ) );
					
					// create new image
					Image oNewImage = null;

					// Targets under 200 pixels on either side use GetThumbnailImage; larger ones
					// are redrawn onto a new Bitmap.
					if ( oMaxImageSize.Width < 200 || oMaxImageSize.Height < 200 )
						oNewImage = oImage.GetThumbnailImage( w, h, null, IntPtr.Zero );
					else
					{
						oNewImage = new Bitmap( w, h );
		      	using ( Graphics oGraph = Graphics.FromImage( oNewImage ) )
		      		oGraph.DrawImage( oImage, 0, 0, w, h );
					}

					if ( oNewImage == null )
							return oImage;

					return oNewImage;
	      }
	      else
	        return oImage;
	    }
	    catch { }

	  	// Null comes back only when resizing throws, and both Load overloads treat it as failure.
	  	return null;
	  }
	}
}
