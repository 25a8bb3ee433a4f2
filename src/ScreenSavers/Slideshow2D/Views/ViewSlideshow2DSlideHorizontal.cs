/*
 * Scrolls a strip of thumbnails rightward along the bottom of the view and repeatedly lifts one of
 * them out, enlarges it into the area above, shows it, fades it out and returns it to the strip.
 * Each thumbnail's Tag holds its x position as a boxed int; null means it has not been placed yet.
 * A 20 ms timer invalidates the view, and every Render advances a five-stage cycle by 0.01, moves
 * the strip, then draws the enlarged image and the thumbnails. Images taken out of the
 * ImageManager during the cycle are held in m_oImageCurrent until the cycle returns to stage 0.
 */
namespace MELSALIO.ScreenSavers.Slideshow2D.Views
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;

	using MELSALIO.ScreenSavers.Slideshow2D.Classes;

	public class ViewSlideshow2DSlideHorizontal : ViewSlideshow2DBase
	{
		public const int c_nStageNone = 0;
		public const int c_nStageFlyOutNoSize = 1;
		public const int c_nStageFlyOutSize = 2;
		public const int c_nStageViewImage = 3;
		public const int c_nStageDisappear = 4;

		/// <summary>
		/// Length of each stage, indexed by the stage constants and measured in animation units.
		/// Each render adds 0.01, so 1.0 lasts about 100 renders.
		/// </summary>
		private double[] m_arStageLengths = new double[]{1.0, 0.7, 2.0, 2.0, 0.4};
		private int m_nThumbSpeed;
		private int m_nImagesVisibles;
		private int m_nStageIndex;
		private double m_dStageAnimation;
		private RectangleF m_oImageCurrentRect = new RectangleF();
		private Size m_oImageCurrentFinalSize = new Size();
		ImageFile m_oImageCurrent = null;
		/// <summary>
		/// Gap in pixels around each thumbnail. Neighbours sit twice this apart, and the strip's
		/// height is the tallest thumbnail plus twice this.
		/// </summary>
		private int m_nThumbOffset = 15;
		private System.Drawing.Size m_oClientSize = new Size();
		private System.Windows.Forms.Timer m_oTimer = new System.Windows.Forms.Timer();

		public ViewSlideshow2DSlideHorizontal()
		{
			m_oTimer.Interval = 20;
			m_oTimer.Tick += new EventHandler(timer_Tick);
			m_oTimer.Enabled = true;
		}

		#region Animation
		protected void timer_Tick(object sender, EventArgs e)
		{
			this.Invalidate();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			m_oClientSize = this.ClientSize;
			// The bottom 20 px are kept free for the text line drawn 18 px above the bottom.
			m_oClientSize.Height -= 20;
			for(int i = 0; i < Images.ImagesCount; i++)
			{
				UpdateImagePosition(i);
			}
		}

		public override bool Render(Graphics oGraphics)
		{
			m_oClientSize = this.ClientSize;
			m_oClientSize.Height -= 20;
			UpdateImages();

			oGraphics.Clear(Color.Black);
			UpdateAnimation(oGraphics);
			UpdateAnimationThumbs();

			if(Images.ImagesCount < 1 && Images.PathsCount < 1 && m_oImageCurrent == null)
			{
				RenderNoImages(oGraphics);
			}
			else
			{
				DrawImage(oGraphics);
				DrawThumbnails(oGraphics);
				if(m_nStageIndex == c_nStageDisappear)
				{
					// The fade covers only the area above the thumbnail strip. Its alpha rises
					// from 0 to 255 over the 0.4-long stage; halfway through, at 0.2, the alpha is
					// 127.
					int nBottomMenu = 2 * m_nThumbOffset + Images.MaxThumbSize.Height;

					int nAlpha = (int)(255.0 * m_dStageAnimation / m_arStageLengths[m_nStageIndex]);
					using(SolidBrush brFade = new SolidBrush(Color.FromArgb(nAlpha, 0, 0, 0)))
					{
						oGraphics.FillRectangle(brFade, 0, 0, m_oClientSize.Width, m_oClientSize.Height - nBottomMenu);
					}
				}
			}
			oGraphics.DrawString("http://www.vendor-site.example", this.Font, Brushes.White, 2.0f, this.Height - 18);
			return true;
		}

		/// <summary>
		/// Gives a position to every image whose Tag is null, meaning newly added or returned, so
		/// it joins to the left of the image before it.
		/// </summary>
		private void UpdateImages()
		{
			int nCount = Images.ImagesCount;
			for(int i = 0; i < nCount; i++)
			{
				if(Images[i].Tag == null)
				{
					UpdateImagePosition(i);
				}
			}
		}

		bool UpdateImageAddBack(ImageFile oImage)
		{
			if(oImage == null)
			{
				return false;
			}

			// The image goes back into the strip while the loaded images plus pending paths stay
			// under MaxLoadedImages, or while fewer than 5 images are loaded. Otherwise Clear is
			// called on it, and it is not re-added.
			if((Images.ImagesCount + Images.PathsCount < Images.MaxLoadedImages) || (Images.ImagesCount < 5))
			{
				oImage.Tag = null;
				Images.AddImage(oImage);
				return true;
			}
			else
			{
				oImage.Clear();
			}
			return false;
		}

		private void UpdateImagePosition(int nIndex)
		{
			try
			{
				// Image 0 sits at the right edge and each later one to the left of the previous
				// one. For example, at width 1000 with 100 px thumbs, image 0 is at 885 and image
				// 1 at 885-100-30=755. An exception here, such as a null Tag on the previous
				// image, leaves the Tag unchanged.
				if(nIndex == 0)
				{
					Images[nIndex].Tag = this.m_oClientSize.Width - Images[nIndex].Thumb.Width - m_nThumbOffset;
				}
				else
				{
					Images[nIndex].Tag = (int)Images[nIndex - 1].Tag - Images[nIndex].Thumb.Width - 2 * m_nThumbOffset;
				}
			}
			catch
			{
			}
		}
      
		private void UpdateAnimation(Graphics oGraphics)
		{
			m_dStageAnimation += 0.01;
			// After the last stage the index wraps back to stage 0.
			if(m_dStageAnimation > m_arStageLengths[m_nStageIndex])
			{
				m_nStageIndex = (m_nStageIndex + 1) % m_arStageLengths.Length;
				m_dStageAnimation = 0.0;

				if(c_nStageFlyOutNoSize == m_nStageIndex)
				{
					if(Images.ImagesCount > 0)
					{
						// The pick is among the first m_nImagesVisibles images counted by the last
						// DrawThumbnails. The modulo keeps it in range if the list has since
						// shrunk.
						int nIndexRandom = new System.Random().Next(m_nImagesVisibles);
						nIndexRandom %= Images.ImagesCount;
						m_oImageCurrent = Images[nIndexRandom];
						Images.RemoveAt(nIndexRandom);

						// The final size fits the area above the strip, with margins, and keeps
						// the aspect ratio. For example, for a 970x500 area and a 1000x800 image,
						// the scale is min(0.97, 0.625) = 0.625, which gives 625x500.
						int nWidth = this.m_oClientSize.Width - 2 * m_nThumbOffset;
						int nHeight = this.m_oClientSize.Height - (2 * m_nThumbOffset + Images.MaxThumbSize.Height) - 2 * m_nThumbOffset;
						double dScale = System.Math.Min((double)nWidth / (double)m_oImageCurrent.Image.Width, (double)nHeight / (double)m_oImageCurrent.Image.Height);
						m_oImageCurrentFinalSize.Width = (int)(dScale * m_oImageCurrent.Image.Width);
						m_oImageCurrentFinalSize.Height = (int)(dScale * m_oImageCurrent.Image.Height);
					}
				}
				else if((c_nStageNone == m_nStageIndex) && (m_oImageCurrent != null))
				{
					// Back at stage 0, the shown image is returned to the strip and gets a new
					// position on the next UpdateImages.
					UpdateImageAddBack(m_oImageCurrent);
					m_oImageCurrent = null;
				}
			}

			// The strip moves 1 px to the right per render, except in stage 1, when it pauses
			// while the picked thumbnail rises.
			m_nThumbSpeed = 1;
			if(m_nStageIndex == c_nStageNone)
			{
			}
			else if(c_nStageFlyOutNoSize == m_nStageIndex)
			{
				m_nThumbSpeed = 0;
				if(m_oImageCurrent != null && m_oImageCurrent.Tag != null)
				{
					// In stage 1 the picked thumbnail keeps its size and its x from the strip and
					// rises linearly by its own height plus 30 px.
					m_oImageCurrentRect.X = (int)m_oImageCurrent.Tag;
					m_oImageCurrentRect.Y = (int)(m_oClientSize.Height - m_nThumbOffset - m_oImageCurrent.Thumb.Height
						- (2 * m_nThumbOffset + m_oImageCurrent.Thumb.Height) * (m_dStageAnimation / m_arStageLengths[m_nStageIndex]));
					m_oImageCurrentRect.Width = m_oImageCurrent.Thumb.Width;
					m_oImageCurrentRect.Height = m_oImageCurrent.Thumb.Height;
				}
			}
			else if(c_nStageFlyOutSize == m_nStageIndex)
			{
				if(m_oImageCurrent != null && m_oImageCurrent.Tag != null)
				{
					// In stage 2 x and size ease in quadratically while y moves linearly. The
					// start values equal the end of stage 1, so the motion has no jump.
					double dXStart = (int)m_oImageCurrent.Tag;
					double dXFinal = (m_oClientSize.Width - m_oImageCurrentFinalSize.Width) / 2;
					double dYStart = m_oClientSize.Height - m_nThumbOffset - m_oImageCurrent.Thumb.Height - (2 * m_nThumbOffset + m_oImageCurrent.Thumb.Height);
					double dYFinal = (m_oClientSize.Height - 2 * m_nThumbOffset - Images.MaxThumbSize.Height - m_oImageCurrentFinalSize.Height) / 2;
					double dProgress = (m_dStageAnimation / m_arStageLengths[m_nStageIndex]);
					double dProgressSquared = dProgress * dProgress;
					m_oImageCurrentRect.X = (float)(dXStart + (dXFinal - dXStart) * dProgressSquared);
					m_oImageCurrentRect.Y = (float)(dYStart + (dYFinal - dYStart) * dProgress);
					m_oImageCurrentRect.Width = (float)(m_oImageCurrent.Thumb.Width + (m_oImageCurrentFinalSize.Width - m_oImageCurrent.Thumb.Width) * dProgressSquared);
					m_oImageCurrentRect.Height = (float)(m_oImageCurrent.Thumb.Height + (m_oImageCurrentFinalSize.Height - m_oImageCurrent.Thumb.Height) * dProgressSquared);
				}
			}
			else if(c_nStageViewImage == m_nStageIndex)
			{
			}
			else if(c_nStageDisappear == m_nStageIndex)
			{
			}
		}//UpdateAnimation

		private void UpdateAnimationThumbs()
		{
			if(m_nThumbSpeed < 1)
			{
				return;
			}

			// Walks from the last, leftmost image toward index 0 at the right. Breaking on a gap
			// leaves the images to the right standing still, so the ones behind catch up 1 px per
			// render until the gap closes. A neighbour that is too close by more than 2 px is
			// snapped back into place.
			for(int i = Images.ImagesCount - 1; i >= 0; i--)
			{
				if(Images[i].Tag == null)
				{
					continue;
				}

				Images[i].Tag = (int)Images[i].Tag + m_nThumbSpeed;
				if(i > 0)
				{
					int nOffset = (int)Images[i - 1].Tag - (int)Images[i].Tag;
					if(nOffset > Images[i].Thumb.Width + 2 * m_nThumbOffset)
					{
						//there is some empty place
						break;
					}
					else if(nOffset < Images[i].Thumb.Width + 2 * m_nThumbOffset - 2)
					{
						UpdateImagePosition(i);
					}
				}
				// A thumbnail that has moved past the right edge is taken out and re-added at the
				// left end. The removal shifts only higher indices, and those have already been
				// processed.
				if((int)Images[i].Tag > this.m_oClientSize.Width)
				{
					ImageFile oImageTemp = Images[i];
					Images.RemoveAt(i);
					this.UpdateImageAddBack(oImageTemp);
				}
			}
		}//UpdateAnimationThumbs
		#endregion

		private void DrawImage(Graphics oGraphics)
		{
			if(m_oImageCurrent == null || m_oImageCurrentRect.Width < 1.0 || m_oImageCurrentRect.Height < 1.0)
			{
				return;
			}

			// The thumbnail bitmap is used in stage 1 and while the rectangle is smaller than
			// twice the maximum thumbnail size in both directions. The full image is drawn once it
			// is larger.
			if(c_nStageFlyOutNoSize == m_nStageIndex || (m_oImageCurrentRect.Width < 2 * Images.MaxThumbSize.Width) && ((m_oImageCurrentRect.Height < 2 * Images.MaxThumbSize.Height)))
			{
				oGraphics.DrawImage(m_oImageCurrent.Thumb, m_oImageCurrentRect);
			}
			else
			{
				oGraphics.DrawImage(m_oImageCurrent.Image, m_oImageCurrentRect);
			}

			DrawHilight(oGraphics, (int)m_oImageCurrentRect.Left - 2, (int)m_oImageCurrentRect.Top - 2
				, (int)(m_oImageCurrentRect.Left + m_oImageCurrentRect.Width) + 1
				, (int)(m_oImageCurrentRect.Top + m_oImageCurrentRect.Height) + 1);

		}

		private void DrawThumbnails(Graphics oGraphics)
		{
			if(Images.ImagesCount < 1)
			{
				return;
			} 

			// Counts the images up to the first one that lies wholly beyond the left edge.
			// UpdateAnimation picks the next image to enlarge from this range.
			m_nImagesVisibles = 0;
			for(int nIndexStep = 0, nIndex = 0; (nIndexStep < Images.ImagesCount); nIndexStep++, nIndex++)
			{
				nIndex %= Images.ImagesCount;

				if(Images[nIndex].Tag == null || Images[nIndex].Thumb == null)
				{
					m_nImagesVisibles++;
					continue;
				}

				// Later images lie further left, so once one is fully off-screen the rest are too.
				if((int)Images[nIndex].Tag + Images[nIndex].Thumb.Width < 0)
				{
					return;
				}

				int nLeft = (int)Images[nIndex].Tag;
				int nWidth = Images[nIndex].Thumb.Width;
				int nHeight = Images[nIndex].Thumb.Height;
				int nTop = m_oClientSize.Height - m_nThumbOffset - nHeight;

				oGraphics.DrawImage(Images[nIndex].Thumb, nLeft, nTop, nWidth, nHeight);
				this.DrawHilight(oGraphics, nLeft - 2, nTop - 2, nLeft + nWidth + 1, nTop + nHeight + 1);

				m_nImagesVisibles++;
			}
		}//DrawThumbnails

		/// <summary>
		/// Draws three outlines around the rectangle, each darker than the one inside it: a square
		/// one on the border itself, then two rings 1 and 2 px further out with cut corners.
		/// </summary>
		private void DrawHilight(Graphics oGraphics, int nLeft, int nTop, int nRight, int nBottom)
		{
			Pen p0 = new Pen(Color.FromArgb(0x4c, 0x4c, 0x4c), 1.0f);
			oGraphics.DrawLine(p0, nLeft + 1, nTop, nRight - 1, nTop);
			oGraphics.DrawLine(p0, nLeft, nTop + 1, nLeft, nBottom - 1);
			oGraphics.DrawLine(p0, nRight - 1, nBottom, nLeft + 1, nBottom);
			oGraphics.DrawLine(p0, nRight, nBottom - 1, nRight, nTop + 1);
			p0.Dispose();

			Pen p1 = new Pen(Color.FromArgb(0x26, 0x26, 0x26), 1.0f);
			oGraphics.DrawLine(p1, nLeft + 1, nTop - 1, nRight - 1, nTop - 1);
			oGraphics.DrawLine(p1, nRight - 1, nTop - 1, nRight + 1, nTop + 1);
			oGraphics.DrawLine(p1, nRight + 1, nTop + 1, nRight + 1, nBottom - 1);
			oGraphics.DrawLine(p1, nRight + 1, nBottom - 1, nRight - 1, nBottom + 1);
			oGraphics.DrawLine(p1, nRight - 1, nBottom + 1, nLeft + 1, nBottom + 1);
			oGraphics.DrawLine(p1, nLeft + 1, nBottom + 1, nLeft - 1, nBottom - 1);
			oGraphics.DrawLine(p1, nLeft - 1, nBottom - 1, nLeft - 1, nTop + 1);
			oGraphics.DrawLine(p1, nLeft - 1, nTop + 1, nLeft + 1, nTop - 1);
			p1.Dispose();

			Pen p2 = new Pen(Color.FromArgb(0x13, 0x13, 0x13), 1.0f);
			oGraphics.DrawLine(p2, nLeft + 1, nTop - 2, nRight - 1, nTop - 2);
			oGraphics.DrawLine(p2, nRight - 1, nTop - 2, nRight + 2, nTop + 1);
			oGraphics.DrawLine(p2, nRight + 2, nTop + 1, nRight + 2, nBottom - 1);
			oGraphics.DrawLine(p2, nRight + 2, nBottom - 1, nRight - 1, nBottom + 2);
			oGraphics.DrawLine(p2, nRight - 1, nBottom + 2, nLeft + 1, nBottom + 2);
			oGraphics.DrawLine(p2, nLeft + 1, nBottom + 2, nLeft - 2, nBottom - 1);
			oGraphics.DrawLine(p2, nLeft - 2, nBottom - 1, nLeft - 2, nTop + 1);
			oGraphics.DrawLine(p2, nLeft - 2, nTop + 1, nLeft + 1, nTop - 2);
			p2.Dispose();
		}

	}
}
