using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.IO;

namespace MELSALIO.ScreenSavers.Slideshow2D
{
	/// <summary>
	/// View - 2D slideshow
	/// </summary>
	public class ViewSlideshow2D : MELSALIO.Classes.ControlBitBlit
	{
		#region Properties

		/// <summary>
		/// Array of images
		/// </summary>
		public ImageManager Images
		{
			get
			{
				return m_oImages;
			}
		}
		#endregion

		#region Member data

		/// <summary>
		/// He is just resting eating thumbs down there
		/// </summary>
		public const int c_nStageNone = 0;

		/// <summary>
		/// Image is flying from thumb and changing it's size
		/// </summary>
		public const int c_nStageFlyOutNoSize = 1;

		/// <summary>
		/// ...and now it's fixing its size
		/// </summary>
		public const int c_nStageFlyOutSize = 2;

		/// <summary>
		/// Image is steady
		/// </summary>
		public const int c_nStageViewImage = 3;

		/// <summary>
		/// He is just dissappearing
		/// </summary>
		public const int c_nStageDisappear = 4;

		/// <summary>
		/// Holder of images
		/// </summary>
		private ImageManager m_oImages = new ImageManager();

		/// <summary>
		/// Timer to provide ticks for recalculating
		/// </summary>
		private Timer m_oTimer = new Timer();

		/// <summary>
		/// Speed of moving thumbnails
		/// </summary>
		private int m_nThumbSpeed = 0;

		/// <summary>
		/// Number of images visible during last frame
		/// </summary>
		private int m_nImagesVisibles = 0;

		/// <summary>
		/// Length of stages in seconds
		/// </summary>
		private double[] m_arStageLengths = new double[]{1.0, 0.7, 2.0, 2.0, 0.4};

		/// <summary>
		/// Index of actual stage
		/// </summary>
		private int m_nStageIndex = 0;

		/// <summary>
		/// Time of actual animation
		/// </summary>
		private double m_dStageAnimation = 0.0;

		/// <summary>
		/// Last animated image
		/// </summary>
		private ImageFile m_oImageCurrent = null;

		/// <summary>
		/// Location of last animated image
		/// </summary>
		private RectangleF m_oImageCurrentRect = new RectangleF();

		/// <summary>
		/// Size of last frame animated image
		/// </summary>
		private Size m_oImageCurrentFinalSize = new Size();

		/// <summary>
		/// Free space around thumbnails
		/// </summary>
		private int m_nThumbOffset = 15;

		/// <summary>
		/// Size of client area
		/// </summary>
		private Size m_oClientSize = new Size();



		#endregion

		#region Construction
		
		/// <summary>
		/// Constructor
		/// </summary>
		public ViewSlideshow2D()
		{
			m_oTimer.Interval = 20;
			m_oTimer.Tick += new EventHandler(this.timer_Tick);
			m_oTimer.Enabled = true;
		}

		#endregion

		#region Implementaion

		/// <summary>
		/// Recalculating
		/// </summary>
		protected void timer_Tick(object sender, System.EventArgs e)
		{
			// Each tick requests a repaint. All animation state advances once per frame in Render.
			this.Invalidate();
		}

		/// <summary>
		/// Changing size event
		/// </summary>
		/// <param name="e"></param>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
			m_oClientSize = this.ClientSize;
			m_oClientSize.Height -= 20;
			for(int nIndex = 0; nIndex < m_oImages.ImagesCount; nIndex++)
			{
				UpdateImagePosition(nIndex);
			}
		}

		/// <summary>
		/// Rendering 2D graphics
		/// </summary>
		/// <param name="oGraphics"></param>
		public override bool Render(Graphics oGraphics)
		{
			//update variables
			m_oClientSize = this.ClientSize;
			// The bottom 20 px are reserved for the text line drawn at Height - 18.
			m_oClientSize.Height -= 20;

			// Images added by the loader since the last frame get their position before anything
			// moves or is drawn.
			UpdateImages();

			oGraphics.Clear(Color.Black);

			UpdateAnimation(oGraphics);
			UpdateAnimationThumbs();

			// The message is shown only when nothing is loaded, nothing is queued and no image is
			// flying.
			if(m_oImages.ImagesCount < 1 && m_oImages.PathsCount < 1 && m_oImageCurrent == null)
			{
				string sText = "";
				if(m_oImages.Path.Length < 1)
				{
					sText = "No images or photos for slideshow. Please select valid folder with images to show in configuration window.";
				}
				else
				{
					sText = "Folder \""+m_oImages.Path+"\"\n contains no images or photos for slideshow";
				}

				StringFormat oFormat = new StringFormat();
				oFormat.Alignment = StringAlignment.Center;
				oFormat.LineAlignment = StringAlignment.Center;

				oGraphics.DrawString(sText,
					new System.Drawing.Font(this.Font.FontFamily, 32, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel),
					Brushes.White, this.ClientRectangle, oFormat);
			}
			else
			{
				DrawImage(oGraphics);
				DrawThumbnails(oGraphics);

				if(m_nStageIndex == c_nStageDisappear)
				{
					int nMaxThumbSize = (2 * m_nThumbOffset + m_oImages.MaxThumbSize.Height);
					// Alpha rises from 0 to 255 across the stage. Only the area above the strip is
					// darkened. Example: 0.2 s into a 0.4 s stage gives 127.
					int nBlack = (int)(255 * m_dStageAnimation / m_arStageLengths[m_nStageIndex]);
					using(SolidBrush oBrush = new SolidBrush(Color.FromArgb(nBlack,0,0,0)))
					{
						oGraphics.FillRectangle(oBrush, 0, 0 ,m_oClientSize.Width, m_oClientSize.Height - nMaxThumbSize);
					}
				}
			}

			oGraphics.DrawString("http://www.photo-saver.example",
				this.Font, Brushes.White, 2, this.Height-18);

			return true;
		}

		/// <summary>
		/// Update ImageHolder
		/// </summary>
		private void UpdateImages()
		{
			for(int nIndex = 0, nCount = m_oImages.ImagesCount; nIndex < nCount; nIndex++)
			{
				if(m_oImages[nIndex].Tag == null)
				{
					UpdateImagePosition(nIndex);
				}
			}
		}

		/// <summary>
		/// Add images back toi manager
		/// </summary>
		/// <param name="oImage"></param>
		/// <returns></returns>
		private bool UpdateImageAddBack(ImageFile oImage)
		{
			if(oImage == null)
			{
				return false;
			}
			else if(m_oImages.ImagesCount + m_oImages.PathsCount < m_oImages.MaxLoadedImages || m_oImages.ImagesCount < 5)
			{
				{
					oImage.Tag = null;
					m_oImages.AddImage(oImage);
				}
				return true;
			}
			else
			{
				oImage.Clear();	//destroy because of low memory
			}
			return false;
		}

		/// <summary>
		/// Updates postiin of image in collection
		/// </summary>
		/// <param name="nIndex"></param>
		private void UpdateImagePosition(int nIndex)
		{
			try
			{
				if(nIndex == 0)
				{
					// The first image sits at the right border. Each next one goes one slot to the
					// left. Example: width 1024, offset 15, thumb 160 gives Tag 849. A following
					// thumb 150 wide gets 849 - 150 - 30 = 669.
					m_oImages[nIndex].Tag = m_oClientSize.Width - m_oImages[nIndex].Thumb.Width - m_nThumbOffset;
				}
				else
				{
					m_oImages[nIndex].Tag =(int)m_oImages[nIndex-1].Tag -
						m_oImages[nIndex].Thumb.Width - 2 * m_nThumbOffset;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Updating timed animation
		/// </summary>
		private void UpdateAnimation(Graphics oGraphics)
		{
			// The stage clock advances 0.010 per rendered frame, whatever the timer interval. A
			// stage length of 1.0 therefore lasts 100 frames.
			m_dStageAnimation += 0.010;// 20ms

			if(m_dStageAnimation > m_arStageLengths[m_nStageIndex])
			{
				// Stages cycle 0, 1, 2, 3, 4 and back to 0. The check runs before drawing, so
				// m_dStageAnimation never exceeds the current stage length while a frame is drawn.
				m_nStageIndex = (m_nStageIndex + 1) % m_arStageLengths.Length;
				m_dStageAnimation = 0.0;

				//Jump to new satge
				//if stage 1 pick random image
				if(c_nStageFlyOutNoSize == m_nStageIndex)
				{
					if(m_oImages.ImagesCount > 0)
					{
						Random rand = new Random();
						// The pick is taken from thumbs that were on screen last frame, so the
						// picture flies out of the visible strip. Random.Next(0) returns 0. The
						// modulo keeps the index valid if the list shrank since then.
						int nIndex = rand.Next(m_nImagesVisibles);

						nIndex = nIndex%(m_oImages.ImagesCount);

						m_oImageCurrent = m_oImages[nIndex];
						// While it flies, the image is out of the list, so the strip neither draws
						// nor moves it. It goes back when stage 0 starts again.
						m_oImages.RemoveAt(nIndex);

						//resize image to fit view
						int nWidth = m_oClientSize.Width - 2 * m_nThumbOffset;
						// This is the area above the thumb strip, with an offset margin on every
						// side. Example: 1024x748 with thumbs 110 high gives 994x578. An 800x600
						// picture scales by min(1.2425, 0.963) to 770x578.
						int nHeight = m_oClientSize.Height - (2 * m_nThumbOffset + m_oImages.MaxThumbSize.Height) - 2 * m_nThumbOffset;

						double dScale = Math.Min((double)nWidth/(double)m_oImageCurrent.Image.Width, (double)nHeight/(double)m_oImageCurrent.Image.Height);
						m_oImageCurrentFinalSize.Width = (int)(dScale * m_oImageCurrent.Image.Width);
						m_oImageCurrentFinalSize.Height = (int)(dScale * m_oImageCurrent.Image.Height);
					}
				}
				else
				{
					//if stage 0 return image back to image colleciton
					if(c_nStageNone == m_nStageIndex && m_oImageCurrent != null)
					{
						UpdateImageAddBack(m_oImageCurrent);
						m_oImageCurrent = null;
					}
				}
			}

			// Thumbs move 1 px per frame in every stage except the fly-out stage.
			m_nThumbSpeed = 1;
			switch(m_nStageIndex)
			{
				case c_nStageNone://case 0
				{
					break;
				}
				case c_nStageFlyOutNoSize://case 1
				{
					m_nThumbSpeed = 0;
					if(m_oImageCurrent != null)
					{
						m_oImageCurrentRect.X = (int)m_oImageCurrent.Tag;
						// The thumb rises linearly from its place in the strip. Over the stage it
						// travels one thumb height plus two offsets.
						m_oImageCurrentRect.Y = (int)(m_oClientSize.Height - m_nThumbOffset - m_oImageCurrent.Thumb.Height -
							(2 * m_nThumbOffset + m_oImageCurrent.Thumb.Height) * m_dStageAnimation / m_arStageLengths[m_nStageIndex]);
						m_oImageCurrentRect.Width = m_oImageCurrent.Thumb.Width;
						m_oImageCurrentRect.Height = m_oImageCurrent.Thumb.Height;
					}
					break;
				}
				case c_nStageFlyOutSize://case 2
				{
					if(m_oImageCurrent != null)
					{
						double dXStart = (int)m_oImageCurrent.Tag;
						double dXFinal = (m_oClientSize.Width - m_oImageCurrentFinalSize.Width) / 2;
						double dYStart = m_oClientSize.Height - m_nThumbOffset - m_oImageCurrent.Thumb.Height -
							(2 * m_nThumbOffset + m_oImageCurrent.Thumb.Height);
						double dYFinal = (m_oClientSize.Height -  2 * m_nThumbOffset - m_oImages.MaxThumbSize.Height - m_oImageCurrentFinalSize.Height) / 2;

						// X and size ease in with d squared, while Y moves linearly. The image
						// ends centred horizontally and vertically centred above the strip.
						double d = m_dStageAnimation / m_arStageLengths[m_nStageIndex];
						double dSquare = (d * d);

						m_oImageCurrentRect.X = (float)(dXStart + ((dXFinal - dXStart) * dSquare));
						m_oImageCurrentRect.Y = (float)(dYStart + ((dYFinal - dYStart) * d));
						m_oImageCurrentRect.Width = (float)(m_oImageCurrent.Thumb.Width + ((double)(m_oImageCurrentFinalSize.Width - m_oImageCurrent.Thumb.Width)) * dSquare);
						m_oImageCurrentRect.Height = (float)(m_oImageCurrent.Thumb.Height + ((double)(m_oImageCurrentFinalSize.Height - m_oImageCurrent.Thumb.Height)) * dSquare);
					}
					break;
				}
				case c_nStageViewImage://case 3
				{
					break;
				}
				case c_nStageDisappear://case 4
				{
					break;
				}
			}
		}

		/// <summary>
		/// Updating animation for each thumbnail
		/// </summary>
		private void UpdateAnimationThumbs()
		{
			//if speed is zero - no animation
			if(m_nThumbSpeed < 1)
			{
				return;
			}

			//updating all thumbs
			for(int nIndex = m_oImages.ImagesCount - 1; nIndex >= 0; nIndex--)
			{
				// An image added since UpdateImages, by the loader or given back this frame, has no
				// position yet; it is placed on the next frame.
				if(m_oImages[nIndex].Tag == null)
				{
					continue;
				}

				// Tag holds the left edge of the thumbnail in pixels. Thumbs are walked from the
				// last (leftmost) to the first, so RemoveAt below only shifts indices that were
				// already visited.
				m_oImages[nIndex].Tag =(int)m_oImages[nIndex].Tag + m_nThumbSpeed;

				if(nIndex > 0)
				{
					int nDistance = (int)m_oImages[nIndex-1].Tag - (int)m_oImages[nIndex].Tag;

					// If the gap to the right-hand neighbour is wider than one slot, stop here.
					// The thumbs to the right wait this frame while the ones behind close the gap.
					// A gap more than 2 px too narrow snaps this thumb back to exactly one slot.
					if(nDistance > m_oImages[nIndex].Thumb.Width + 2 * m_nThumbOffset)
					{
						return;
					}
					else if(nDistance < m_oImages[nIndex].Thumb.Width + 2 * m_nThumbOffset - 2)
					{
						UpdateImagePosition(nIndex);
					}
				}

				//caching image
				if((int)m_oImages[nIndex].Tag > m_oClientSize.Width)
				{
					{
						ImageFile oImage = m_oImages[nIndex];

						m_oImages.RemoveAt(nIndex);
						UpdateImageAddBack(oImage);
					}
				}
			}
		}

		/// <summary>
		/// Draw animated image
		/// </summary>
		/// <param name="oGraphics"></param>
		private void DrawImage(Graphics oGraphics)
		{
			if(m_oImageCurrent != null && m_oImageCurrentRect.Width >= 1 && m_oImageCurrentRect.Height >= 1)
			{
				// While the image is small, its thumbnail is drawn instead of scaling the large
				// bitmap down.
				if(c_nStageFlyOutNoSize == m_nStageIndex || (m_oImageCurrentRect.Width < 2 * m_oImages.MaxThumbSize.Width && m_oImageCurrentRect.Height < 2 * m_oImages.MaxThumbSize.Height))
				{
					oGraphics.DrawImage(m_oImageCurrent.Thumb, m_oImageCurrentRect);
				}
				else
				{
					oGraphics.DrawImage(m_oImageCurrent.Image, m_oImageCurrentRect);
				}

				DrawHilight(oGraphics,
					(int)m_oImageCurrentRect.Left-2,
					(int)m_oImageCurrentRect.Top-2,
					(int)(m_oImageCurrentRect.Left+m_oImageCurrentRect.Width)+1,
					(int)(m_oImageCurrentRect.Top+m_oImageCurrentRect.Height)+1);
			}
		}

		/// <summary>
		/// Draw thumb nails
		/// </summary>
		/// <param name="oGraphics"></param>
		private void DrawThumbnails(Graphics oGraphics)
		{
			if(m_oImages.ImagesCount < 1)
			{
				return;
			}
			// Counts the thumbs drawn this frame. The next flight picks its image among them.
			m_nImagesVisibles = 0;
			int nBase = 0;

			for(int nIndex = 0; nIndex < m_oImages.ImagesCount; nIndex++)
			{
				nBase %= m_oImages.ImagesCount;

				//if the end of visible area, leave; images without a position yet come last
				if(m_oImages[nBase].Tag == null || (int)m_oImages[nBase].Tag + m_oImages[nBase].Thumb.Width < 0)
				{
					return;
				}

				int nLeft = (int)m_oImages[nBase].Tag;
				int nWidth = m_oImages[nBase].Thumb.Width;
				int nHeight = m_oImages[nBase].Thumb.Height;
				int nTop = m_oClientSize.Height - m_nThumbOffset - nHeight;

				oGraphics.DrawImage(m_oImages[nBase].Thumb, nLeft, nTop, nWidth, nHeight);
				DrawHilight(oGraphics, nLeft-2, nTop-2, nLeft+nWidth+1, nTop+nHeight+1);

				nLeft += nWidth + 2 * m_nThumbOffset;
				nBase++;
				m_nImagesVisibles++;
			}
		}

		/// <summary>
		/// Drawing edge of image
		/// </summary>
		/// <param name="oGraphics"></param>
		/// <param name="nLeft"></param>
		/// <param name="nTop"></param>
		/// <param name="nRight"></param>
		/// <param name="nBottom"></param>
		private void DrawHilight(Graphics oGraphics, int nLeft, int nTop, int nRight, int nBottom)
		{
			// Three one-pixel rings, each darker further out. The outer two have cut corners.
			Pen oPen1 = new Pen(Color.FromArgb(0x4C, 0x4C, 0x4C), 1.0f);
			oGraphics.DrawLine(oPen1, nLeft + 1, nTop, nRight - 1, nTop);
			oGraphics.DrawLine(oPen1, nLeft, nTop + 1, nLeft, nBottom - 1);
			oGraphics.DrawLine(oPen1, nRight - 1, nBottom, nLeft + 1, nBottom);
			oGraphics.DrawLine(oPen1, nRight, nBottom - 1, nRight, nTop + 1);
			oPen1.Dispose();

			Pen oPen2 = new Pen(Color.FromArgb(38, 38, 38), 1.0f);
			oGraphics.DrawLine(oPen2, nLeft + 1, nTop - 1, nRight - 1, nTop - 1);
			oGraphics.DrawLine(oPen2, nRight - 1, nTop - 1, nRight + 1, nTop + 1);
			oGraphics.DrawLine(oPen2, nRight + 1, nTop + 1, nRight + 1, nBottom - 1);
			oGraphics.DrawLine(oPen2, nRight + 1, nBottom - 1, nRight - 1, nBottom + 1);
			oGraphics.DrawLine(oPen2, nRight - 1, nBottom + 1, nLeft + 1, nBottom + 1);
			oGraphics.DrawLine(oPen2, nLeft + 1, nBottom + 1, nLeft - 1, nBottom - 1);
			oGraphics.DrawLine(oPen2, nLeft - 1, nBottom - 1, nLeft - 1, nTop + 1);
			oGraphics.DrawLine(oPen2, nLeft - 1, nTop + 1, nLeft + 1, nTop - 1);
			oPen2.Dispose();

			Pen oPen3 = new Pen(Color.FromArgb(19, 19, 19), 1.0f);
			oGraphics.DrawLine(oPen3, nLeft + 1, nTop - 2, nRight - 1, nTop - 2);
			oGraphics.DrawLine(oPen3, nRight - 1, nTop - 2, nRight + 2, nTop + 1);
			oGraphics.DrawLine(oPen3, nRight + 2, nTop + 1, nRight + 2, nBottom - 1);
			oGraphics.DrawLine(oPen3, nRight + 2, nBottom - 1, nRight - 1, nBottom + 2);
			oGraphics.DrawLine(oPen3, nRight - 1, nBottom + 2, nLeft + 1, nBottom + 2);
			oGraphics.DrawLine(oPen3, nLeft + 1, nBottom + 2, nLeft - 2, nBottom - 1);
			oGraphics.DrawLine(oPen3, nLeft - 2, nBottom - 1, nLeft - 2, nTop + 1);
			oGraphics.DrawLine(oPen3, nLeft - 2, nTop + 1, nLeft + 1, nTop - 2);
			oPen3.Dispose();
		}

		#endregion
	}

	/// <summary>
	/// Image file with its resized image and thumbnail
	/// </summary>
	public class ImageFile
	{
		/// <summary>
		/// Image
		/// </summary>
		public Image Image = null;

		/// <summary>
		/// Thumbnail image
		/// </summary>
		public Image Thumb = null;

		/// <summary>
		/// Full path
		/// </summary>
		public string Path = "";

		/// <summary>
		/// Free data (used for positioning)
		/// </summary>
		public object Tag = null;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="sPath"></param>
		public ImageFile(string sPath)
		{
			Path = sPath;
		}

		/// <summary>
		/// Clears
		/// </summary>
		public void Clear()
		{
			try
			{
				if(Image != null)
				{
					GC.SuppressFinalize(Image);
					Image.Dispose(); Image = null;
				}
			}
			catch
			{
			}
			try
			{
				if(Thumb != null)
				{
					GC.SuppressFinalize(Thumb);
					Thumb.Dispose(); Thumb = null;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Load image from path
		/// </summary>
		/// <param name="oMaxImageSize"></param>
		/// <param name="oMaxThumbSize"></param>
		/// <returns></returns>
		public bool Load(Size oMaxImageSize, Size oMaxThumbSize)
		{
			try
			{
				// Clearing first releases bitmaps from an earlier Load on the same object.
				Clear();

				//check
				if(Path == null || Path.Length < 1)
				{
					return false;
				}

				//load
				Image oImage = Image.FromFile(Path);
				if(oImage == null || oImage.Width < 1 || oImage.Height < 1)
				{
					return false;
				}

				//resize
				Image = Resize(oImage, oMaxImageSize);
				// Resize returns null only on an exception. The partial result and the source are
				// released and the load fails.
				if(Image == null)
				{
					Clear();
					oImage.Dispose();
					return false;
				}
				Thumb = Resize(oImage, oMaxThumbSize);
				if(Thumb == null)
				{
					Clear();
					oImage.Dispose();
					return false;
				}

				//dispose
				if(Image != oImage && Thumb != oImage)
				{
					GC.SuppressFinalize(oImage);
					oImage.Dispose(); oImage = null;
				}

				return true;
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// Resize image to fit into required area
		/// </summary>
		/// <param name="oImage"></param>
		/// <param name="oMaxImageSize"></param>
		/// <returns></returns>
		private Image Resize(Image oImage, Size oMaxImageSize)
		{
			try
			{
				// Images are only ever shrunk, keeping aspect ratio. Example: 3000x2000 into
				// 800x600 scales by 0.2667 to 800x533. Into 160x110 it scales by 0.0533 to
				// 160x106.
				if(oImage.Width > oMaxImageSize.Width || oImage.Height > oMaxImageSize.Height)
				{
					double dScale = Math.Min((double)oMaxImageSize.Width/
						(double)oImage.Width, (double)oMaxImageSize.Height/
						(double)oImage.Height);

					int nWidth = Math.Max(1, (int)(oImage.Width * dScale));
					int nHeight = Math.Max(1, (int)(oImage.Height * dScale));

					Image oRetVal = null;
					// Targets smaller than 200 in either dimension use GetThumbnailImage. Larger
					// targets are drawn onto a new bitmap.
					if(oMaxImageSize.Width < 200 || oMaxImageSize.Height < 200)
					{
						oRetVal = oImage.GetThumbnailImage(nWidth, nHeight, null, System.IntPtr.Zero);
					}
					else
					{
						oRetVal = new Bitmap(nWidth, nHeight);
						using(Graphics g = Graphics.FromImage(oRetVal))
						{
							g.DrawImage(oImage, 0, 0, nWidth, nHeight);
						}
					}
					if(oRetVal == null)
					{
						return oImage;
					}
					else
					{
						return oRetVal;
					}
				}
				//nothing to do!!!

				return oImage;
			}
			catch
			{
			}
			return null;
		}
	}

	/// <summary>
	/// Image manager for viewing images and thumbnails
	/// </summary>
	public class ImageManager
	{
		#region Properties

		/// <summary>
		/// Max images loaded
		/// </summary>
		public int MaxLoadedImages
		{
			get
			{
				return m_nMaxLoadedImages;
			}
			set
			{
				m_nMaxLoadedImages = value;
			}
		}

		/// <summary>
		/// Max size of images
		/// </summary>
		public Size MaxImageSize
		{
			get
			{
				return m_oMaxImageSize;
			}
			set
			{
				m_oMaxImageSize = value;
			}
		}

		/// <summary>
		/// Max size of thumbnails
		/// </summary>
		public Size MaxThumbSize
		{
			get
			{
				return m_oMaxThumbSize;
			}
			set
			{
				m_oMaxThumbSize = value;
			}
		}
		#endregion

		#region Member data

		/// <summary>
		/// Path to images
		/// </summary>
		private string m_sPath = "";

		/// <summary>
		/// Max size of images
		/// </summary>
		private Size m_oMaxImageSize = new Size(800, 600);

		/// <summary>
		/// Max size of thumbnails
		/// </summary>
		private Size m_oMaxThumbSize = new Size(160, 110);

		/// <summary>
		/// Array of loaded images cached
		/// </summary>
		private ArrayList m_arImages = new ArrayList();

		/// <summary>
		/// Array of paths to images
		/// </summary>
		private ArrayList m_arPaths = new ArrayList();

		/// <summary>
		/// Max size of cached images in memory
		/// </summary>
		private int m_nMaxLoadedImages = 25;

		/// <summary>
		/// Thread that is loading images
		/// </summary>
		private System.Threading.Thread m_oThread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(DelayedLoading));

		/// <summary>
		/// Process state
		/// </summary>
		private bool m_bProcess = true;


		/// <summary>
		/// Status of image loaded
		/// </summary>
		public int ImagesCount
		{
			get
			{
				return m_arImages.Count;
			}
		}

		/// <summary>
		/// Read single image
		/// </summary>
		public ImageFile this[int nIndex]
		{
			get
			{
				// Out-of-range indices return null instead of throwing.
				if(nIndex < 0 || nIndex >= m_arImages.Count)
				{
					return null;
				}

				return (ImageFile)m_arImages[nIndex];
			}
		}

		/// <summary>
		/// Images source
		/// </summary>
		public string Path
		{
			get
			{
				return m_sPath;
			}
		}

		/// <summary>
		/// Number of paths to images
		/// </summary>
		public int PathsCount
		{
			get
			{
				return m_arPaths.Count;
			}
		}

		#endregion

		#region Construction
		
		/// <summary>
		/// Constructor
		/// </summary>
		public ImageManager()
		{
			// The loader thread starts with the manager and runs at lowest priority until Stop is
			// called.
			m_oThread.Priority = System.Threading.ThreadPriority.Lowest;
			m_oThread.Start(this);
		}

		#endregion

		#region Implementation

		/// <summary>
		/// Add all files in folder to image collection
		/// </summary>
		/// <param name="sPath"></param>
		/// <returns></returns>
		public int AddFromFolder(string sPath)
		{
			m_sPath = sPath;
			lock(this)
			{
				try
				{
					// If one call throws, for instance on a missing folder, the paths already
					// added stay queued. The return value counts all queued paths, including
					// earlier calls.
					m_arPaths.AddRange(Directory.GetFiles(sPath, "*.png"));
					m_arPaths.AddRange(Directory.GetFiles(sPath, "*.gif"));
					// A three-letter pattern also matches longer extensions on Windows, so "*.tif"
					// keeps only .tif here and "*.tiff" lists the rest.
					m_arPaths.AddRange(Array.FindAll(Directory.GetFiles(sPath, "*.tif"), s => s.EndsWith(".tif", StringComparison.OrdinalIgnoreCase)));
					m_arPaths.AddRange(Directory.GetFiles(sPath, "*.tiff"));
					m_arPaths.AddRange(Directory.GetFiles(sPath, "*.bmp"));
					m_arPaths.AddRange(Directory.GetFiles(sPath, "*.jpg"));
					m_arPaths.AddRange(Directory.GetFiles(sPath, "*.jpeg"));
				}
				catch
				{
				}
			}
			return m_arPaths.Count;
		}

		/// <summary>
		/// Add image to collection
		/// </summary>
		/// <param name="sPath"></param>
		public void AddFile(string sPath)
		{
			lock(this)
			{
				try
				{
					m_arPaths.Add(sPath);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Add image to collection
		/// </summary>
		/// <param name="oImage"></param>
		public void AddImage(ImageFile oImage)
		{
			lock(this)
			{
				m_arImages.Add(oImage);
			}
		}

		/// <summary>
		/// Remove image in collection
		/// </summary>
		/// <param name="nIndex"></param>
		public void RemoveAt(int nIndex)
		{
			lock(this)
			{
				if(nIndex < 0 || nIndex >= m_arImages.Count)
				{
					return;
				}

				m_arImages.RemoveAt(nIndex);
			}
		}

		/// <summary>
		/// Remove many images from collection
		/// </summary>
		/// <param name="nIndex"></param>
		/// <param name="nCount"></param>
		public void RemoveRange(int nIndex, int nCount)
		{
			lock(this)
			{
				m_arImages.RemoveRange(nIndex, nCount);
			}
		}

		/// <summary>
		/// Stops whole process
		/// </summary>
		public void Stop()
		{
			lock(this)
			{
				try
				{
					// The loop ends after its current sleep. Clearing the paths stops any further
					// loads before then.
					m_bProcess = false;
					m_arPaths.Clear();
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Load image data from path
		/// </summary>
		/// <param name="sPath"></param>
		private void LoadImage(string sPath)
		{
			try
			{
				ImageFile oImage = new ImageFile(sPath);
				if(oImage.Load(m_oMaxImageSize, m_oMaxThumbSize) == false)
				{
					return;     //cannot load file
				}

				lock(this)
				{
					m_arImages.Add(oImage);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Load images from paths
		/// </summary>
		private void LoadImages()
		{
			//process
			while(m_bProcess)
			{
				//if need something to process and finish early
				string sPath = null;
				lock(this)
				{
					if(m_arPaths.Count > 0 && m_arImages.Count < m_nMaxLoadedImages)
					{
						sPath = (string)m_arPaths[m_arPaths.Count-1];
						m_arPaths.RemoveAt(m_arPaths.Count-1);
					}
				}

				if(sPath != null)
				{
					LoadImage(sPath);
				}

				//delay
				System.Threading.Thread.Sleep(10);
			}
		}

		/// <summary>
		/// Delayes thread caller
		/// </summary>
		/// <param name="oParam"></param>
		private static void DelayedLoading(object oParam)
		{
			try
			{
				((ImageManager)oParam).LoadImages();
			}
			catch
			{
			}
		}

		#endregion
	}
}
