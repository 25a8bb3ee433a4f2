using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using MELSALIO.Classes.Fractals.Async;
using MELSALIO.Classes.Fractals.Core;

namespace MELSALIO.Classes.Fractals.View
{
	/// <summary>
	/// Displays zoomed fractals
	/// </summary>
	public class ZoomView : Control
	{
		private EventHandler m_oEventViewStopped = null;
		#region Event that is fired when zooming is completed
		/// <summary>
		/// Event that is fired when zooming is completed
		/// </summary>
		public event EventHandler ViewStopped
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_oEventViewStopped += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_oEventViewStopped -= value;
			}
		}
		#endregion

		#region imageIndex
		private int m_nImageIndex = 0;
		#endregion

		#region zoom
		private ZoomImages m_oImages = new ZoomImages();

		private double m_dRotate = 0;
		#endregion

		#region renderer and images
		private ZoomRenderer m_oAsyncRenderer = new ZoomRenderer();
		private ZoomRenderer.ThreadInfo m_oAsyncInfo = new ZoomRenderer.ThreadInfo();

		private double m_dZoom = 1.0F;

		private Timer m_oTimer = new Timer();
		#endregion

		#region constructors and destructors
		/// <summary>
		/// Constructor
		/// </summary>
		public ZoomView()
		{
			#region timer
			m_oTimer.Tick += new EventHandler(Timer_Tick);
			m_oTimer.Interval = 30;
			m_oTimer.Enabled = false;
			#endregion
		}

		/// <summary>
		/// See base for details
		/// </summary>
		protected override void Dispose(bool bDisposing)
		{
			if (bDisposing)
			{
				Stop();
				m_oTimer.Dispose();
				if (m_oOffscreenGraphics != null) m_oOffscreenGraphics.Dispose();
				if (m_oOffscreenBitmap != null) m_oOffscreenBitmap.Dispose();
			}
			base.Dispose(bDisposing);
		}
		#endregion

		#region events
		/// <summary>
		/// Advances rotation and zoom by one frame. The zoom step shrinks as the first image's
		/// DataRectangle narrows. A width above 40 gives a step of 10, and a width of 0.5 or less
		/// gives 2.
		/// </summary>
		private void Timer_Tick(object sender, EventArgs e)
		{
			//zoom step
			double dZoomStep = 2.0F;
			if (m_oImages.Count > 0)
			{
				if (m_oImages[m_nImageIndex].DataRectangle.Width > 40.0F)
				{
					dZoomStep = 10.0F;
				}
				else if (m_oImages[m_nImageIndex].DataRectangle.Width > 4.0F)
				{
					dZoomStep = 7.0F;
				}
				else if (m_oImages[m_nImageIndex].DataRectangle.Width > 1.0F)
				{
					dZoomStep = 5.0F;
				}
				else if (m_oImages[m_nImageIndex].DataRectangle.Width > 0.5F)
				{
					dZoomStep =  3.0F;
				}
			}
			//rotate
			m_dRotate += 36.0F / (10000.0F / m_oTimer.Interval);
			//zooms
			m_dZoom += dZoomStep * m_oTimer.Interval / 10000.0F;
			//determine if animation ended
			if ((m_dZoom > 1.0F) && (m_oAsyncInfo.ThreadStop))
			{
				Stop();
				if (m_oEventViewStopped != null)
				{
					m_oEventViewStopped(this, null);
				}
				return;
			}
			//determine if new image have to be taken
			if ((m_dZoom > 1.5F) && (m_nImageIndex + 1 < m_oImages.Count))
			{
				//obsolate image
				m_oImages[m_nImageIndex].Clear();
				ZoomImage oImage = m_oImages[m_nImageIndex];
				// m_nImageIndex is only ever 0 in this class, so removing index 0 moves the next
				// image into the displayed slot. The render thread adds to the list under its lock.
				lock (m_oImages) m_oImages.RemoveAt(0);
				GC.SuppressFinalize(oImage);
				//recompute zoom value
				m_dZoom /= 2.0F;
			}
			Invalidate();
		}

		/// <summary>
		/// See base for details
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}

		/// <summary>
		/// See base for details
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			// Draws black while no image exists yet, for example when BuildFirstImage failed.
			if ((m_oImages.Count < 1) ||
				(m_nImageIndex < 0) ||
				(m_nImageIndex >= m_oImages.Count))
			{
				e.Graphics.Clear(Color.Black);
				return;
			}
			// The offscreen buffer is rebuilt only when the control size changes. Its Graphics is
			// disposed before the bitmap it draws on.
			if (m_oOffscreenBitmap != null)
			{
				if ((m_oOffscreenBitmap.Width != Width) ||
					(m_oOffscreenBitmap.Height != Height))
				{
					m_oOffscreenGraphics.Dispose();
					m_oOffscreenBitmap.Dispose();
					GC.SuppressFinalize(m_oOffscreenBitmap);
					m_oOffscreenBitmap = null;
				}
			}
			if (m_oOffscreenBitmap == null)
			{
				m_oOffscreenBitmap = new Bitmap(Width, Height);
				m_oOffscreenGraphics = Graphics.FromImage(m_oOffscreenBitmap);
			}
			Render(m_oOffscreenGraphics);
			e.Graphics.DrawImageUnscaled(m_oOffscreenBitmap, 0, 0, Width, Height);
		}
		#endregion

		#region start, stop and pause
		/// <summary>
		/// Determines if animation is started
		/// </summary>
		/// <returns></returns>
		public bool IsStarted()
		{
			return m_oTimer.Enabled;
		}

		/// <summary>
		/// Starts zooming
		/// </summary>
		/// <param name="oRenderer"></param>
		/// <param name="oPosition"></param>
		/// <param name="nImageSize"></param>
		public void Start(Renderer oRenderer, Position oPosition, int nImageSize)
		{
			// A null renderer leaves the running animation and its images untouched.
			if (oRenderer == null)
			{
				return;
			}

			//wait for async renderer to stop
			m_oAsyncRenderer.Stop();
			//clear previous data
			m_oImages.Clear();
			GC.SuppressFinalize(m_oImages);
			m_oImages = new ZoomImages();
			m_oAsyncInfo = new ZoomRenderer.ThreadInfo();
			//setup ansync info
			m_oAsyncInfo.Images = m_oImages;
			m_oAsyncInfo.ImagesCount = 2;
			m_oAsyncInfo.Renderer = oRenderer;
			m_oAsyncInfo.ThreadStop = false;
			//build first image
			BuildFirstImage(oRenderer, oPosition, nImageSize);
			//start receiving additional images
			m_oAsyncRenderer.Start(m_oAsyncInfo);
			//start animation
			m_dZoom = 1.0F;
			m_nImageIndex = 0;
			m_oTimer.Enabled = true;
		}

		/// <summary>
		/// Stops zooming
		/// </summary>
        public void Stop()
        {
			//stop zooming
			m_oTimer.Enabled = false;
			//close ansync thread
			m_oAsyncRenderer.Stop();
		}

		/// <summary>
		/// Pauses zooming
		/// </summary>
		public void Pause()
		{
			//pause zooming
			m_oTimer.Enabled = false;
		}

		/// <summary>
		/// Resums zooming
		/// </summary>
		public void Resume()
		{
			//resume zooming
			m_oTimer.Enabled = true;
		}

		/// <summary>
		/// Doubles current zoom value
		/// </summary>
		public void Zoom()
		{
			// After Start, zoom always stays above 0.75, so doubling always passes the 1.5 swap
			// threshold on the next tick.
			m_dZoom *= 2.0F;
		}

		/// <summary>
		/// Builds the first image
		/// </summary>
		/// <param name="oRenderer"></param>
		/// <param name="oPosition"></param>
		/// <param name="nImageSize"></param>
		private void BuildFirstImage(Renderer oRenderer, Position oPosition, int nImageSize)
		{
			//prepare data
			Random oRandom = new Random();
			MELSALIO.Classes.Fractals.Core.Image oDataImage = new MELSALIO.Classes.Fractals.Core.Image();
			oDataImage.Create(nImageSize, nImageSize);
			//set some default color
			int nColorGroup = oRandom.Next(10);
			if (nColorGroup < 2)
			{
				oDataImage.ColorType = nColorGroup;
			}
			else
			{
				int nR = oRandom.Next(256);
				int nG = oRandom.Next(256);
				int nB = oRandom.Next(256);
				int nColorPart = oRandom.Next(3);
				if (nColorPart == 0)
				{
					nR = 255;
				}
				else if (1 == nColorPart)
				{
					nG = 255;
				}
				else
				{
					nB = 255;
				}
				oDataImage.ColorType = Color.FromArgb(nR, nG, nB).ToArgb();
			}
			oDataImage.ColorOffset = oRandom.Next();
			//prepare diagram coordinates
			Core.Rectangle oDataRectangle = new Core.Rectangle();
			oPosition.ToRectangle(oDataRectangle);
			// A failed build or bitmap conversion returns without adding anything to the list.
			if (!oRenderer.Build(oDataRectangle, oDataImage))
			{
				return;
			}
			//build bitmap
			Bitmap oBitmap = null;
			if (!oDataImage.ToBitmap(ref oBitmap))
			{
				return;
			}
			//setup image object
			ZoomImage oImage = new ZoomImage();
			oImage.Bitmap = oBitmap;
			oImage.DataImage = oDataImage;
			oImage.DataPosition = oPosition;
			oImage.DataRectangle = oDataRectangle;
			//save built image
			m_oImages.Clear();
			m_oImages.Add(oImage);
		}


		private void Render(Graphics oGraphics)
		{
			//display image
			Bitmap oBitmap = m_oImages[m_nImageIndex].Bitmap;
			if (oBitmap == null)
			{
				oGraphics.Clear(Color.Black);
				return;
			}
			float fZoom = (float)m_dZoom;
			//term on zoom value to avoid exception on too big view
			if (fZoom * oBitmap.Width > Int16.MaxValue)
			{
				fZoom = Int16.MaxValue / (float)oBitmap.Width;
			}
			GraphicsState oState = oGraphics.Save();
			// With Append the order is: centre the bitmap on the origin, rotate about that centre,
			// scale, then move it to the control's centre.
			oGraphics.TranslateTransform(-0.5F * oBitmap.Width, -0.5F * oBitmap.Height, MatrixOrder.Append);
			oGraphics.RotateTransform((float)m_dRotate, MatrixOrder.Append);
			oGraphics.ScaleTransform(fZoom, fZoom, MatrixOrder.Append);
			oGraphics.TranslateTransform(0.5F * Width, 0.5F * Height, MatrixOrder.Append);
			oGraphics.DrawImageUnscaled(oBitmap, 0, 0, oBitmap.Width, oBitmap.Height);
			//display some details
			oGraphics.Restore(oState);
			oGraphics.DrawString("http://www.fractal-clock.example", Font, Brushes.White, 2F, Height - 18);
		}
		#endregion

		#region buffering
		private Bitmap m_oOffscreenBitmap = null;
		private Graphics m_oOffscreenGraphics = null;
		#endregion	
	}
}
