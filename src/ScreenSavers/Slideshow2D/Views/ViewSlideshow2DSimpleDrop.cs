/*
 * Drops photos one at a time onto the view, each at a random place and tilt, with a soft shadow
 * and a translucent white frame. A 3-second timer invalidates the view, and each Render first
 * darkens the surface with a faint black fill and then draws the next path from the ImageManager.
 * Because the fill darkens what is already there rather than erasing it, earlier photos fade
 * gradually under the newer ones. Render returns true in every case, including when an exception
 * is caught.
 */
namespace MELSALIO.ScreenSavers.Slideshow2D.Views
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;

	public class ViewSlideshow2DSimpleDrop : ViewSlideshow2DBase
	{
		public const int c_nStyleSimpleDrop = 0;

		public ViewSlideshow2DSimpleDrop()
		{
			Images.Stop();

			m_oTimer.Interval = 3000;
			m_oTimer.Tick += new EventHandler(timer_Tick);
			m_oTimer.Enabled = true;
		}

#region Animation
		protected void timer_Tick(object sender, EventArgs e)
		{
			this.Invalidate();
		} 

		private void RenderSeSoftString(Graphics oGraphics)
		{
			oGraphics.DrawString("http://www.vendor-site.example", this.Font, Brushes.White, 2.0f, this.Height - 18);
		}

		/// <summary>
		/// Alpha 25 out of 255 darkens the existing picture by about a tenth on each render.
		/// </summary>
		private void RenderClear(Graphics oGraphics)
		{
			using(SolidBrush brClear = new SolidBrush(Color.FromArgb(25, 0, 0, 0)))
			{
				oGraphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
				oGraphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.AssumeLinear;
				oGraphics.FillRectangle(brClear, this.ClientRectangle);
			}
		}

		private void RenderNextImage(Graphics oGraphics)
		{
			// Paths are visited in a cycle; the index starts at 0, so with 5 paths the order is
			// 1,2,3,4,0. Render calls this only when PathsCount is at least 1, so the modulo never
			// divides by zero.
			m_nUpdateImageIndex = (m_nUpdateImageIndex + 1) % Images.PathsCount;
			Image oImage = Image.FromFile(Images.GetPathAt(m_nUpdateImageIndex));
			if(oImage == null)
			{
				return;
			}

			// The photo is 1/3.5 of the client width and keeps its aspect ratio. For example, a
			// width of 1400 gives 400, and an 800x600 image then becomes 400x300. Math.Max keeps a
			// zero image width from dividing by zero.
			int nWidth = (int)(this.ClientSize.Width / 3.5f);
			int nHeight = nWidth * oImage.Height / Math.Max(1, oImage.Width);
			if(nWidth > 2 && nHeight > 2)
			{
				// The tilt is uniform between -30 and +30 degrees. The center falls between 10%
				// and 90% of the width and between 20% and 80% of the height.
				double dAngleDegree = -30.0 + 30.0 * 2.0 * m_oRandom.NextDouble();
				double dAngleRadian = dAngleDegree * System.Math.PI / 180.0;
				double dX = (0.1 + 0.8 * m_oRandom.NextDouble()) * this.ClientSize.Width;
				double dY = (0.2 + 0.6 * m_oRandom.NextDouble()) * this.ClientSize.Height;
				// This rotates (dX, dY) by minus the angle. The translation is prepended, so it
				// applies before the rotation, and the rotation then carries the origin back to
				// (dX, dY). The photo is therefore centered there and tilted about its own center.
				double dXNew = dX * System.Math.Cos(-dAngleRadian) - dY * System.Math.Sin(-dAngleRadian);
				double dYNew = dX * System.Math.Sin(-dAngleRadian) + dY * System.Math.Cos(-dAngleRadian);

				oGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				oGraphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
				oGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
				oGraphics.ResetTransform();
				oGraphics.RotateTransform((float)dAngleDegree);
				oGraphics.TranslateTransform((float)dXNew, (float)dYNew);

				int nBorder = 20;
				int nCornerRadius = 14;
				int nShadowX = 10;
				int nShadowY = 10;

				// The shadow is the frame's rounded rectangle, 20 px larger than the photo on each
				// side, shifted 10 px right and down, so it peeks out from behind the frame.
				Rectangle rcShadow = new Rectangle(-nWidth / 2 - nBorder + nShadowX, -nHeight / 2 - nBorder + nShadowY, nWidth + 2 * nBorder, nHeight + 2 * nBorder);
				using(GraphicsPath pathShadow = MELSALIO.Classes.Paint.CreateRoundedRectanglePath(rcShadow, nCornerRadius))
				using(SolidBrush brShadow = new SolidBrush(Color.FromArgb(96, 0, 0, 0)))
				{
					oGraphics.FillPath(brShadow, pathShadow);
				}
            
				Rectangle rcWhite = new Rectangle(-nWidth / 2 - nBorder, -nHeight / 2 - nBorder, nWidth + 2 * nBorder, nHeight + 2 * nBorder);
				using(GraphicsPath pathWhite = MELSALIO.Classes.Paint.CreateRoundedRectanglePath(rcWhite, nCornerRadius))
				using(SolidBrush brWhite = new SolidBrush(Color.FromArgb(0x60, 255, 255, 255)))
				using(Pen penWhite = new Pen(Color.White, 3))
				{
					oGraphics.FillPath(brWhite, pathWhite);
					oGraphics.DrawPath(penWhite, pathWhite);
				}

				oGraphics.DrawImage(oImage, -nWidth / 2, -nHeight / 2, nWidth, nHeight);

				// Resetting keeps the text label drawn after this from being rotated.
				oGraphics.ResetTransform();
			}
			oImage.Dispose();
			GC.SuppressFinalize (oImage);
			GC.Collect();
		}

		public override bool Render(Graphics oGraphics)
		{
			try
			{
				// A view smaller than 2 px in either direction is left untouched.
				if(ClientSize.Width < 2 || ClientSize.Height < 2)
				{
					return true;
				}

				if(Images.PathsCount < 1)
				{
					RenderNoImages(oGraphics);
				}
				else
				{
					RenderClear(oGraphics);

					// The counter starts at 0 and is reset to 1 after each draw, so it reaches 0
					// or less on every call, and every render drops a new photo.
					m_nUpdateInterval--;
					if(m_nUpdateInterval <= 0)
					{
						RenderNextImage(oGraphics);
						m_nUpdateInterval = 1;
					}
				}

				// Drawn last, so neither the darkening fill nor the photos cover the text.
				RenderSeSoftString(oGraphics);
			}
			catch
			{
			return true;
			}
		return true;
		}
#endregion

		private int m_nUpdateInterval;
		private int m_nUpdateImageIndex;
		private System.Random m_oRandom = new System.Random();
		private System.Windows.Forms.Timer m_oTimer = new System.Windows.Forms.Timer();
	}
}
