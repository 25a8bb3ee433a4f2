/*
 * Slideshow view that drops the next image as a tilted, framed card at a random spot each time it
 * is rendered. A WinForms timer invalidates the control every 3 seconds, and Render then either
 * shows the no-images notice or darkens the current surface with a translucent black wash before
 * drawing the new card. RenderNextImage walks the ImageManager paths in order, wrapping at the
 * end, and each image is loaded from file and disposed within the same call.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

using MELSALIO.Classes;
using MELSALIO.ScreenSavers.Slideshow.Classes;


namespace MELSALIO.ScreenSavers.Slideshow.Views
{
	public class ViewSlideshow2DSimpleDrop : ViewSlideshow2DBase
	{
		public const int c_nStyleSimpleDrop = 0;

		private int    m_nUpdateInterval;
		private int    m_nUpdateImageIndex = 0;
		private Random m_oRandom           = new Random();

		System.Windows.Forms.Timer m_oTimer = new System.Windows.Forms.Timer();


		public ViewSlideshow2DSimpleDrop() : base()
		{
			Images.Stop();

			m_oTimer.Interval = 3000;				// 3 seconds
			m_oTimer.Tick    += new EventHandler(this.timer_Tick);
			m_oTimer.Enabled  = true;
		}

		protected void timer_Tick(Object sender, EventArgs e)
		{
			Invalidate();
		}

		public override bool Render(Graphics oGraphics)
		{
			try
			{
				// A control smaller than 2 pixels on either side is not drawn, but Render still
				// returns true.
				if(ClientSize.Width<2 || ClientSize.Height<2)
				{
					return true;
				}

				if(Images.PathsCount<1)
				{
					RenderNoImages(oGraphics);
				}
				else
				{
					RenderClear(oGraphics);

					// m_nUpdateInterval starts at 0 and is reset to 1, so the decrement always
					// reaches 0 or below and every Render draws a new image: 0 becomes -1 on the
					// first call, then 1 becomes 0 on each later call.
					m_nUpdateInterval--;
					if(m_nUpdateInterval<=0)
					{
						RenderNextImage(oGraphics);
						m_nUpdateInterval = 1;
					}
				}
			}
			catch{}
			return true;
		}

		private void RenderClear(Graphics oGraphics)
		{
			// Black at alpha 25 of 255 (about 10%) over the whole client area, so whatever is
			// already on the surface is dimmed a little on each render.
			using (SolidBrush oBrush = new SolidBrush(Color.FromArgb(25, Color.Black)))
			{
				oGraphics.CompositingMode    = CompositingMode.SourceOver;
				oGraphics.CompositingQuality = CompositingQuality.AssumeLinear;
				oGraphics.FillRectangle(oBrush, ClientRectangle);
			}
		}

		private void RenderNextImage(Graphics oGraphics)
		{
			// The index advances before loading, so the first image drawn is index 1 when there
			// are several paths; with one path, (0+1)%1 gives 0.
			m_nUpdateImageIndex = (m_nUpdateImageIndex+1)%Images.PathsCount;
			Image oImage = Image.FromFile(Images.GetPathAt(m_nUpdateImageIndex));
			if(oImage==null)
			{
				return;
			}

			int  w   = (int)(ClientSize.Width/3.5f);
			// The card width is a fixed share of the client width, and the height keeps the
			// image's aspect ratio: a 1400-pixel client gives w = 400, and an 800x600 image then
			// gives h = 400*600/800 = 300; Max(1, ...) guards against a zero-width image.
			int  h   = (w*oImage.Height) / System.Math.Max(1, oImage.Width);

			if(w > 2 && h > 2)
			{
				// calculate random location
				double angle = -30.0+60.0*m_oRandom.NextDouble();
				// The angle is uniform over [-30, 30) degrees; x covers 10–90% of the width and y
				// covers 20–80% of the height, so card centers stay away from the edges.
				double a = angle*Math.PI/180.0;
				double x = (0.1+0.8*m_oRandom.NextDouble())*ClientSize.Width;
				double y = (0.2+0.6*m_oRandom.NextDouble())*ClientSize.Height;
				// Rotates (x, y) by -angle; because RotateTransform(angle) is then applied after
				// TranslateTransform(xt, yt), the two rotations cancel and the card's origin lands
				// exactly at (x, y) on screen.
				double xt = x*Math.Cos(-a)-y*Math.Sin(-a);
				double yt = x*Math.Sin(-a)+y*Math.Cos(-a);
				oGraphics.SmoothingMode       = SmoothingMode.HighQuality;
				oGraphics.PixelOffsetMode     = PixelOffsetMode.HighQuality;
				oGraphics.InterpolationMode   = InterpolationMode.HighQualityBilinear;
				oGraphics.ResetTransform();
				oGraphics.RotateTransform((float)angle);
				oGraphics.TranslateTransform((float)xt, (float)yt);

				int m = 20;
				int R = 14;
				int sx = 10;
				int sy = 10;
				// Shadow: the card rectangle grown by m = 20 on every side and shifted 10 px right
				// and down, filled with black at alpha 96.
				Rectangle rectS = new Rectangle(-w/2-m+sx, -h/2-m+sy, w+2*m, h+2*m);
				using (GraphicsPath pathS = MELSALIO.Classes.Paint.CreateRoundedRectanglePath(rectS, R))
				using (SolidBrush oBrushS = new SolidBrush(Color.FromArgb(96, 0, 0, 0)))
				{
					oGraphics.FillPath(oBrushS, pathS);
				}

				// Card: margin 20 on every side, so a 400x300 image gets a 440x340 translucent
				// white rounded rectangle (radius 14) with a 3 px white outline, centered on the
				// transformed origin.
				Rectangle rect = new Rectangle(-w/2-m, -h/2-m, w+2*m, h+2*m);
				using (GraphicsPath path = MELSALIO.Classes.Paint.CreateRoundedRectanglePath(rect, R))
				using (SolidBrush oBrush = new SolidBrush(Color.FromArgb(96, 255, 255, 255)))
				using (Pen oPen = new Pen(Color.White, 3.0f))
				{
					oGraphics.FillPath(oBrush, path);
					oGraphics.DrawPath(oPen, path);
				}

				oGraphics.DrawImage(oImage, -w/2, -h/2, w, h);
				// Resets the transform so the next RenderClear fills the client area without
				// rotation.
				oGraphics.ResetTransform();
			}

			// The image is disposed even when it was too small to draw, and a full garbage
			// collection is forced after every image.
			oImage.Dispose();
			GC.SuppressFinalize(oImage);
			GC.Collect();
		}


	}//end of class
}//end of file
