/*
 * Base view for the 2D slideshows: it owns the ImageManager that the derived views read images and
 * paths from, and it draws the message shown when there is nothing to display.
 */
namespace MELSALIO.ScreenSavers.Slideshow2D.Views
{
	using System.Drawing;

	using MELSALIO.Classes;
	using MELSALIO.ScreenSavers.Slideshow2D.Classes;

	public class ViewSlideshow2DBase : ControlBitBlit
	{
		private ImageManager m_oImages = new ImageManager();
		public ImageManager Images
		{
			get
			{return this.m_oImages;}
		}

		public ViewSlideshow2DBase()
		{
		}

		public void RenderNoImages(Graphics oGraphics)
		{
			// Any exception while building or drawing the message is swallowed, so the caller
			// never sees one.
			try
			{
			string strText;

			// With an empty folder path the message asks the user to choose a folder; otherwise it
			// names the folder that has no images.
			if(Images.Path.Length < 1)
			{
			 strText = "No images or photos for slideshow. Please select valid folder with images to show in configuration window.";
			}
			else
			{
			 strText = "Folder \"" + Images.Path + "\"\n contains no images or photos for slideshow";
			}

			Font fontNoImages = new Font(this.Font.FontFamily, 32.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			StringFormat sfNoImages = new StringFormat();
			sfNoImages.Alignment = StringAlignment.Center;
			sfNoImages.LineAlignment = StringAlignment.Center;
      
			oGraphics.Clear(Color.Black);
			oGraphics.DrawString(strText, fontNoImages, Brushes.White, this.ClientRectangle, sfNoImages);
			}
			catch
			{
			}
		}
	}
}
