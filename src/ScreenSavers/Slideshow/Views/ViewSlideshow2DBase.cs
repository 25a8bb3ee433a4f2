/*
 * Base slideshow view on ControlBitBlit that owns one ImageManager and can paint a centered
 * white-on-black notice when no images are available.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

using MELSALIO.Classes;
using MELSALIO.ScreenSavers.Slideshow.Classes;


namespace MELSALIO.ScreenSavers.Slideshow.Views
{
	public class ViewSlideshow2DBase : ControlBitBlit
	{
		ImageManager m_oImages = new ImageManager();
		public ImageManager Images
		{
			get { return m_oImages; }
		}


		public ViewSlideshow2DBase()
		{
		}

		public void RenderNoImages(Graphics oGraphics)
		{
			try
			{
				string sText = "";
				// An empty Paths means no folder is configured, so the text asks the user to
				// choose one; otherwise the configured Paths are shown in the text.
				if(Images.Paths.Length<1)
				{
					sText = "No images or photos for slideshow. Please open configuration window and select existing folder with images.";
				}
				else
				{
					sText = "No images or photos found in:\n" + Images.Paths;
				}
				StringFormat oStringFormat = new StringFormat();
				oStringFormat.Alignment     = StringAlignment.Center;
				oStringFormat.LineAlignment = StringAlignment.Center;
				oGraphics.Clear(Color.Black);
				// The text is 32 pixels high in the control's own font family, centered both ways
				// in ClientRectangle; any drawing error is swallowed, so this call does not throw.
				oGraphics.DrawString(sText, new Font(Font.FontFamily, 32.0f, FontStyle.Regular, GraphicsUnit.Pixel),
					Brushes.White, ClientRectangle, oStringFormat);
			}
			catch{}
		}


	}//end of class
}//end of file
