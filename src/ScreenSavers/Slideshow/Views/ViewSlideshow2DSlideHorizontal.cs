/*
 * Draws a slideshow in which thumbnails creep rightward along a strip at the bottom. One picture
 * at a time is lifted out of the strip, enlarged to the center, shown, and faded. A 20 ms timer
 * invalidates the control, and each Render places new thumbnails, advances a five-stage animation,
 * moves the strip, then draws. Each ImageFile's Tag holds its thumbnail's x position as a boxed
 * int, with index 0 rightmost. Pictures leaving the strip or the center go back to the
 * ImageManager queue or are released.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MELSALIO.ScreenSavers.Slideshow.Classes;

namespace MELSALIO.ScreenSavers.Slideshow.Views
{
	public class ViewSlideshow2DSlideHorizontal : ViewSlideshow2DBase
	{
		//
		//=====[ members ]===========================================
		//
		public		const	int		c_nStyleSlideHorizontal	= 1;
		public		const	int		c_nStageNone			= 0;		
		public		const	int		c_nStageFlyOutNoSize	= 1;		
		public		const	int		c_nStageFlyOutSize		= 2;		
		public		const	int		c_nStageViewImage		= 3;		
		public		const	int		c_nStageDisappear		= 4;		

		private		int				m_nThumbSpeed;
		private		int				m_nImagesVisibles;

		private		int				m_nStageIndex;
		private		double			m_dStageAnimation;
		/// <summary>
		/// Stage durations in animation units; UpdateAnimation adds 0.01 per frame, so the first
		/// stage lasts about 100 frames and the fade about 40.
		/// </summary>
		private		double[]		m_arStageLengths		= new double[] {1.0, 0.7, 2.0, 2.0, 0.4};

		private		ImageFile		m_oImageCurrent;
		private		RectangleF		m_oImageCurrentRect		= new RectangleF();
		private		Size			m_oImageCurrentFinalSize= new Size();		
		/// <summary>
		/// Margin in pixels around each thumbnail, so neighboring thumbnails sit 2 * m_nThumbOffset
		/// apart.
		/// </summary>
		private		int				m_nThumbOffset			= 15;

		private		System.Windows.Forms.Timer	m_oTimer	= new System.Windows.Forms.Timer();

		/// <summary>
		/// Client area minus a 20-pixel band at the bottom; all layout uses this reduced size.
		/// </summary>
		private		Size			m_oClientSize			= new Size();		

		//
		//=====[ constructor/destructors ]============================
		//
		public ViewSlideshow2DSlideHorizontal()
		{
			m_oTimer.Interval	= 20;
			m_oTimer.Tick		+= new System.EventHandler(timer_Tick);
			m_oTimer.Enabled	= true;
		}

		//
		//=====[ m_oTimer events ]=====================================
		//
		protected void timer_Tick(object sender, System.EventArgs e)
		{
			Invalidate();
		}

		//
		//=====[ overrides ]===========================================
		//
		protected override void OnSizeChanged(System.EventArgs e)
		{
			base.OnSizeChanged(e);

			m_oClientSize		= this.ClientSize;
			m_oClientSize.Height-= 20;
			// Repositions every thumbnail from the right edge after a resize, which resets the
			// strip's scroll.
			for (int i=0; i<Images.ImagesCount; ++i)
			{
				UpdateImagePosition(i);
			}
		}

		public override bool Render(System.Drawing.Graphics oGraphics)
		{
			m_oClientSize		= this.ClientSize;
			m_oClientSize.Height-= 20;

			UpdateImages(); 

			oGraphics.Clear(Color.Black);
			UpdateAnimation(oGraphics);
			UpdateAnimationThumbs();
			
			if (Images.ImagesCount < 1 && 
				Images.PathsCount < 1 && 
				m_oImageCurrent == null)
			{
				RenderNoImages(oGraphics);
			}
			else
			{
				DrawImage(oGraphics);
				DrawThumbnails(oGraphics);

				// stage disappear. Fade out to black compleatly disappear before turning focus off.
				if(m_nStageIndex == c_nStageDisappear)
				{
					int nFilled		= 2 * m_nThumbOffset + Images.MaxThumbSize.Height;
					// Alpha grows linearly across the fade. UpdateAnimation runs first and resets
					// the counter once it exceeds the stage length, so alpha stays within 0..255.
					// Example: halfway through the 0.4 stage, 255 * 0.2 / 0.4 = 127. The strip
					// band at the bottom is left uncovered.
					int nAlpha		= (int)( 255 * m_dStageAnimation / m_arStageLengths[m_nStageIndex]);
					using (Brush oBrush	= new SolidBrush(Color.FromArgb(nAlpha,0,0,0)))
					{
						oGraphics.FillRectangle(oBrush, 0, 0, m_oClientSize.Width, m_oClientSize.Height - nFilled);
					}
				}
			}

			return true;
		}

		//
		//=====[ images ]=============================================
		//
		private void UpdateImages()
		{
			for (int r = Images.ImagesCount, i=0; i<r; ++i)
			{
				// A null Tag marks an image added since the last frame, either newly loaded or
				// handed back by UpdateImageAddBack, that has not yet been placed.
				if (Images[i].Tag == null)
				{
					UpdateImagePosition(i);
				}
			}
		}

		private bool UpdateImageAddBack(ImageFile oImage)
		{
			if (oImage == null)
			{
				return false;
			}
			// The picture rejoins the strip while the loaded plus pending count is below the cap,
			// or while fewer than five are loaded. Otherwise its bitmaps are released and it is
			// dropped. Clearing Tag makes UpdateImages place it on the next frame.
			if (Images.ImagesCount + Images.PathsCount < Images.MaxLoadedImages || Images.ImagesCount < 5)
			{
				oImage.Tag = null;
				Images.AddImage(oImage);
				return true;
			}
			
			oImage.Clear();
			return false;
		}

		private void UpdateImagePosition(int nIndex)
		{
			try
			{
				// Index 0 sits against the right edge, and each later image sits left of its
				// predecessor with a 2 * m_nThumbOffset gap. Example with width 800 and 146-pixel
				// thumbnails: index 0 at 800 - 146 - 15 = 639, index 1 at 639 - 146 - 30 = 463. An
				// unplaced predecessor or a null thumbnail throws, and the catch leaves Tag
				// unchanged.
				if (nIndex == 0)
				{
					Images[nIndex].Tag = m_oClientSize.Width - Images[nIndex].Thumb.Width - m_nThumbOffset;
				}
				else
				{
					Images[nIndex].Tag = (int)Images[nIndex-1].Tag - Images[nIndex].Thumb.Width - 2 * m_nThumbOffset;
				}
			}
			catch
			{
			}
		}

		private void UpdateAnimation(System.Drawing.Graphics oGraphics)
		{	// adopt animation time
			m_dStageAnimation	+= 0.01;
			if (m_dStageAnimation > m_arStageLengths[m_nStageIndex])
			{	// next stage
				m_nStageIndex++;
				m_nStageIndex		%= m_arStageLengths.Length;
				m_dStageAnimation	= 0;

				// load next image
				if (c_nStageFlyOutNoSize == m_nStageIndex)
				{
					if (Images.ImagesCount > 0)
					{	// set a new image - adopt back image method
						// The pick is limited to the thumbnails counted as visible by the last
						// DrawThumbnails, and the modulo keeps the index valid if the list shrank
						// since then; Next(0) returns 0.
						int nIndex	= (new Random()).Next(m_nImagesVisibles);
						nIndex		%= Images.ImagesCount;
						m_oImageCurrent		= Images[nIndex];
						// Removing the picture takes it off the strip, but its Tag still holds the
						// x it had, which stages 1 and 2 animate from.
						Images.RemoveAt(nIndex);
						
						// calculate imaeg target pos and size
						int nWidth	= m_oClientSize.Width     - 2 * m_nThumbOffset;
						// The final size fits the area above the strip with margins and keeps the
						// aspect ratio. Example: an 800x580 client, 110-pixel thumbnails and an
						// 800x600 picture give 770 by 410, scale min(0.9625, 0.683) = 0.683 and a
						// 546x410 result.
						int nHeight	= m_oClientSize.Height - (2 * m_nThumbOffset + Images.MaxThumbSize.Height) - 2 * m_nThumbOffset;
						double dScale	= Math.Min((double)nWidth  / (double)m_oImageCurrent.Image.Width,
											   (double)nHeight / (double)m_oImageCurrent.Image.Height);
						m_oImageCurrentFinalSize.Width		= (int)(dScale * m_oImageCurrent.Image.Width);
						m_oImageCurrentFinalSize.Height		= (int)(dScale * m_oImageCurrent.Image.Height);
					}
				}
				else if (m_nStageIndex == c_nStageNone && m_oImageCurrent != null)
				{
					// After the fade wraps the cycle back to stage 0, the shown picture rejoins
					// the strip or is released.
					UpdateImageAddBack(m_oImageCurrent);
					m_oImageCurrent	= null;
				}
			}

			m_nThumbSpeed	= 1;

			if (c_nStageNone == m_nStageIndex)
			{	// wait stage!
				return;
			}
			else if (c_nStageFlyOutNoSize == m_nStageIndex)
			{
				m_nThumbSpeed	= 0;

				if (m_oImageCurrent != null && m_oImageCurrent.Tag != null)
				{
					m_oImageCurrentRect.X	= (int)m_oImageCurrent.Tag;
					// Y rises linearly from the thumbnail's resting top by one strip height, 2 *
					// m_nThumbOffset plus the thumbnail height, while the strip stands still.
					m_oImageCurrentRect.Y	= (int)(m_oClientSize.Height - m_nThumbOffset - m_oImageCurrent.Thumb.Height - 
						                            (2 * m_nThumbOffset + m_oImageCurrent.Thumb.Height) * m_dStageAnimation /
													m_arStageLengths[m_nStageIndex]);

					m_oImageCurrentRect.Width	= m_oImageCurrent.Thumb.Width;
					m_oImageCurrentRect.Height	= m_oImageCurrent.Thumb.Height;

					return;
				}
			}
			else if (c_nStageFlyOutSize == m_nStageIndex)
			{
				if (m_oImageCurrent != null && m_oImageCurrent.Tag != null)
				{
					double dx1	= (int)m_oImageCurrent.Tag;
					double dx2	= (m_oClientSize.Width - m_oImageCurrentFinalSize.Width)/2;
				
					// dy1 equals the height reached at the end of stage 1, so the motion continues
					// without a jump; dy2 centers the final size above the strip.
					double dy1	= (m_oClientSize.Height - m_nThumbOffset - m_oImageCurrent.Thumb.Height - 2 * m_nThumbOffset - m_oImageCurrent.Thumb.Height);
					double dy2	= (m_oClientSize.Height - 2 * m_nThumbOffset - Images.MaxThumbSize.Height - m_oImageCurrentFinalSize.Height)/2;

					double dp	= m_dStageAnimation / m_arStageLengths[m_nStageIndex];
					// X and size follow the square of progress, so they start slowly and speed up,
					// while Y moves linearly.
					double dp2	= dp*dp;
					m_oImageCurrentRect.X	= (float)(dx1 + (dx2 - dx1) * dp2);
					m_oImageCurrentRect.Y	= (float)(dy1 + (dy2 - dy1) * dp );

					m_oImageCurrentRect.Width	= (float)(m_oImageCurrent.Thumb.Width  + (m_oImageCurrentFinalSize.Width  - m_oImageCurrent.Thumb.Width) * dp2);
					m_oImageCurrentRect.Height	= (float)(m_oImageCurrent.Thumb.Height + (m_oImageCurrentFinalSize.Height  - m_oImageCurrent.Thumb.Height) * dp2);
					
					return;
				}
			}
			else if (c_nStageViewImage == m_nStageIndex)
			{
				return;
			}
			else if (c_nStageDisappear == m_nStageIndex)
			{
			}
		}

		private void UpdateAnimationThumbs()
		{
			if (m_nThumbSpeed < 1)
			{
				return;
			}

			// Walks from the leftmost thumbnail rightward, moving each by m_nThumbSpeed and
			// comparing it with its right-hand neighbor, which has not moved yet this frame.
			for (int nIndex = Images.ImagesCount - 1; nIndex >= 0; --nIndex)
			{
				ImageFile oImage = Images[nIndex];

				if (oImage.Tag != null)
				{
					oImage.Tag	= (int)oImage.Tag + m_nThumbSpeed;

					if (nIndex > 0)
					{
						int nSpace = (int)Images[nIndex-1].Tag - (int)oImage.Tag;

						// The accepted gap after moving runs from width + 2 * m_nThumbOffset - 2
						// to width + 2 * m_nThumbOffset; a 146-pixel thumbnail normally ends at
						// 175 and the loop continues. A wider gap returns at once, so only this
						// thumbnail and those left of it advance, closing the gap one pixel per
						// frame. A tighter gap is snapped back.
						if (nSpace > oImage.Thumb.Width + 2 * m_nThumbOffset)
						{	// spacing is intact. For now no moving is required.
							return;
						}
						else if (nSpace < oImage.Thumb.Width + 2 * m_nThumbOffset - 2)
						{	// space is too tight. Movesit back to normal.
							UpdateImagePosition(nIndex);
						}
					}

					// A thumbnail past the right edge leaves the strip and is re-queued or
					// released by UpdateImageAddBack.
					if ((int)oImage.Tag > m_oClientSize.Width)
					{	// image moved too far to the right. Destroy it.
						ImageFile oDestroy = Images[nIndex];
						Images.RemoveAt(nIndex);
						UpdateImageAddBack(oDestroy);
					}
				}
			}
		}

		private void DrawImage(System.Drawing.Graphics oGraphics)
		{
			if (m_oImageCurrent == null ||
				m_oImageCurrentRect.Width < 1 ||
				m_oImageCurrentRect.Height < 1)
			{
				return;
			}

			// The thumbnail bitmap is drawn while the picture rises and while the rectangle is
			// under twice the thumbnail limit in both dimensions; beyond that the full image is
			// used.
			if (c_nStageFlyOutNoSize == m_nStageIndex || 
				(m_oImageCurrentRect.Width  < 2 * Images.MaxThumbSize.Width &&
				m_oImageCurrentRect.Height	< 2 * Images.MaxThumbSize.Height))
			{
				oGraphics.DrawImage(m_oImageCurrent.Thumb, m_oImageCurrentRect);
			}
			else
			{
				oGraphics.DrawImage(m_oImageCurrent.Image, m_oImageCurrentRect);
			}

			DrawHilight(oGraphics, 
						(int)m_oImageCurrentRect.Left -2, (int)m_oImageCurrentRect.Top - 2, 
						(int)(m_oImageCurrentRect.Left + m_oImageCurrentRect.Width ) +1, 
						(int)(m_oImageCurrentRect.Top  + m_oImageCurrentRect.Height) +1);
		}

		private void DrawThumbnails(System.Drawing.Graphics oGraphics)
		{	
			if (Images.ImagesCount < 1)
			{
				return;
			}
            
			// Counts the images walked before the first thumbnail lying wholly left of x = 0,
			// which bounds the random pick in UpdateAnimation.
			m_nImagesVisibles	= 0;

			int nIndex			= 0;
			
			for (int i = 0; i < Images.ImagesCount; ++i)
			{
				nIndex %= Images.ImagesCount;

				if (Images[nIndex].Tag != null && Images[nIndex].Thumb != null)
				{
					if ((int)Images[nIndex].Tag + Images[nIndex].Thumb.Width < 0)
					{
						return;
					}

					int nLeft	= (int)Images[nIndex].Tag;
					int nWidth	= Images[nIndex].Thumb.Width;
					int nHeight	= Images[nIndex].Thumb.Height;
					int nTop	= m_oClientSize.Height - m_nThumbOffset - nHeight;

					oGraphics.DrawImage(Images[nIndex].Thumb, nLeft, nTop, nWidth,nHeight);
					DrawHilight(oGraphics, nLeft -2, nTop - 2, nLeft+nWidth+1, nTop+nHeight+1);
				
					nLeft	+= nWidth + 2 * m_nThumbOffset;
				}

				nIndex++;

				// m_nImagesVisibles increases with each image witch should be visible.
				m_nImagesVisibles++;
			}
		}

		private void DrawHilight(Graphics oGraphics, int nLeft, int nTop, int nRight, int nBottom)
		{
			// Three outlines in halving gray levels give a soft glow: a light one on the rectangle
			// edge, then ones one and two pixels outside with diagonal corner cuts.
			Pen oPenLight	= new Pen(Color.FromArgb(76,76,76),1);
			oGraphics.DrawLine(oPenLight, nLeft+1	, nTop		, nRight-1	, nTop);
			oGraphics.DrawLine(oPenLight, nLeft	, nTop+1	, nLeft		, nBottom-1);			
			oGraphics.DrawLine(oPenLight, nRight-1, nBottom	, nLeft  +1	, nBottom);
			oGraphics.DrawLine(oPenLight, nRight	, nBottom-1	, nRight  	, nTop +1);
			oPenLight.Dispose();

			Pen oPenMiddle	= new Pen(Color.FromArgb(38,38,38),1);
			oGraphics.DrawLine(oPenMiddle, nLeft+1	, nTop	-1	, nRight-1	, nTop-1);
			oGraphics.DrawLine(oPenMiddle, nRight-1, nTop	-1	, nRight +1	, nTop +1);
			oGraphics.DrawLine(oPenMiddle, nRight+1, nTop	+1	, nRight +1	, nBottom-1);
			oGraphics.DrawLine(oPenMiddle, nRight+1, nBottom-1	, nRight -1	, nBottom+1);
			oGraphics.DrawLine(oPenMiddle, nRight-1, nBottom+1	, nLeft  +1	, nBottom+1);
			oGraphics.DrawLine(oPenMiddle, nLeft +1, nBottom+1	, nLeft  -1	, nBottom-1);
			oGraphics.DrawLine(oPenMiddle, nLeft -1, nBottom-1	, nLeft  -1	, nTop	+1);
			oGraphics.DrawLine(oPenMiddle, nLeft -1, nTop	+1	, nLeft  +1	, nTop-1);
			oPenMiddle.Dispose();

			Pen oPenDark	= new Pen(Color.FromArgb(19,19,19),1);
			oGraphics.DrawLine(oPenDark, nLeft+1	, nTop	-2	, nRight-1	, nTop-2);
			oGraphics.DrawLine(oPenDark, nRight-1, nTop	-2	, nRight +2	, nTop +1);
			oGraphics.DrawLine(oPenDark, nRight+2, nTop	+1	, nRight +2	, nBottom-1);
			oGraphics.DrawLine(oPenDark, nRight+2, nBottom-1	, nRight -1	, nBottom+2);
			oGraphics.DrawLine(oPenDark, nRight-1, nBottom+2	, nLeft  +1	, nBottom+2);
			oGraphics.DrawLine(oPenDark, nLeft +1, nBottom+2	, nLeft  -2	, nBottom-1);
			oGraphics.DrawLine(oPenDark, nLeft -2, nBottom-1	, nLeft  -2	, nTop	+1);
			oGraphics.DrawLine(oPenDark, nLeft -2, nTop	+1	, nLeft  +1	, nTop-2);
			oPenDark.Dispose();
		}
	}
}
