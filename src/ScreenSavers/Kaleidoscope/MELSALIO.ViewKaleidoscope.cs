/*
 * Renders an animated kaleidoscope with OpenGL: a plane of equilateral triangles whose texture
 * mapping mirrors one moving texture triangle across every edge. A 20 ms timer swaps textures
 * every 60 seconds and invalidates the control; each OnPaint3D call advances a frame counter that
 * drives the zoom, drift, rotation and texture-coordinate animation. When DoubleSurfaces is set, a
 * second copy of the plane with the next texture is drawn over the first with an alpha that rises
 * over the whole interval. OnPaint3D writes m_dTexturedCoordinates and RenderSurface reads it, so
 * it must be updated before the surfaces are drawn.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using MELSALIO.Classes.OpenGL;
using MELSALIO.Classes.OpenGL.Utility;

namespace MELSALIO.ScreenSavers.Kaleidoscope
{
	public class ViewKaleidoscope  : MELSALIO.Classes.OpenGL.Control
	{
		private MELSALIO.Classes.OpenGL.Utility.TextureManager m_oTextureManager;
		public MELSALIO.Classes.OpenGL.Utility.TextureManager TextureManager
		{
			get
			{
				return m_oTextureManager;
			}
		}



		private Timer m_oTimer;
		/// <summary>
		/// Index of the texture on the first surface; m_nCurrentTextureNext is the one fading in,
		/// and it becomes current at the next change.
		/// </summary>
		private int m_nCurrentTexture;
		private int m_nCurrentTextureNext;

		/// <summary>
		/// Frame counter raised by one per OnPaint3D call, so the animation speed follows the paint
		/// rate rather than the clock.
		/// </summary>
		private double m_dTime;
		private System.Random m_oRandom;

		private double m_dZoom;
		private double m_dZoomSpeed;

		private double m_dRotateAll;
		private double m_dRotateAllSpeed;

		/// <summary>
		/// Three texture-space corners, one per row, as (u, v); RenderSurface maps every triangle
		/// onto these same three points.
		/// </summary>
		private double[,] m_dTexturedCoordinates;
		private double m_dTextureRotate;
		private double m_dTextureScale;

		private System.DateTime m_oTextureChangeTime;
		private double m_dTextureChangeInterval;
		private bool m_bTextureChangeEnabled;
		private bool m_bDoubleSurfaces;
		public bool DoubleSurfaces
		{
			get
			{
				return m_bDoubleSurfaces;
			}
			set
			{
				m_bDoubleSurfaces = value;
			}
		}



		public int CurrentTextureNext
		{
			get
			{
				return m_nCurrentTextureNext;
			}
			set
			{
				m_nCurrentTextureNext = value;
			}
		}



		public MELSALIO.Classes.OpenGL.Utility.ViewCamera Camera
		{
			get
			{
				return ViewModel as MELSALIO.Classes.OpenGL.Utility.ViewCamera;
			}
		}



		public ViewKaleidoscope()
		{
			// The camera looks from the origin down the negative z axis with y up, which is where
			// OnPaint3D pushes the plane.
			m_oViewModel = new MELSALIO.Classes.OpenGL.Utility.ViewCamera();

			m_oTextureManager = new MELSALIO.Classes.OpenGL.Utility.TextureManager();

			Camera.Eye.Set(0, 0, 0);
			Camera.Center.Set(0, 0, -1);
			Camera.Normal.Set(0, 1, 0);

			m_oTimer = new Timer();
			// Asks for 50 ticks a second.
			m_oTimer.Interval = 20;
			m_oTimer.Tick += new EventHandler(Timer_Tick);
			m_oTimer.Enabled = true;

			m_nCurrentTexture = 0;
			m_nCurrentTextureNext = 1;

			m_oRandom = new Random();

			m_dZoom = 0;
			m_dZoomSpeed = 0.1;

			m_dRotateAll = 0;
			m_dRotateAllSpeed = 0.1;

			m_dTexturedCoordinates = new double[3, 2] { { 0, 0 }, { 1, 0 }, { 0.5, 1.0 } };
			m_dTextureScale = 1;

			m_oTextureChangeTime = System.DateTime.Now;
			// Seconds between texture changes; it also sets the length of the cross-fade in
			// OnPaint3D.
			m_dTextureChangeInterval = 60;
			m_bTextureChangeEnabled = true;
			m_bDoubleSurfaces = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_oTimer.Dispose();
			}
			base.Dispose(disposing);
		}

		private void Timer_Tick(object sender, System.EventArgs e)
		{
			if (!IsValid)
			{
				return;
			}

			if (m_bTextureChangeEnabled)
			{
				System.TimeSpan oChangeTimeSpan = new System.TimeSpan(System.DateTime.Now.Ticks - m_oTextureChangeTime.Ticks);
				if (oChangeTimeSpan.TotalSeconds > m_dTextureChangeInterval)
				{
					m_oTextureChangeTime = System.DateTime.Now;
					// The incoming texture has just reached full weight, so promoting it and
					// restarting the clock keeps the image from jumping. The random pick may equal
					// the current index. With no textures it is 0.
					m_nCurrentTexture = m_nCurrentTextureNext;
					m_nCurrentTextureNext = m_oRandom.Next(m_oTextureManager.Count);
				}
			}

			// The timer itself draws nothing; it only requests a repaint.
			this.Invalidate();
		}

		protected override bool OnPaint3D()
		{
			base.OnPaint3D();

			m_dTime += 1f;

			MELSALIO.Classes.OpenGL.Imports.glColor4f(1, 1, 1, 1);


			//*** Zoom Out Effect ***
			m_dZoomSpeed = 0.01 * System.Math.Sin(0.37 + 0.011 * m_dTime);
			// Zoom speed swings between -0.01 and 0.01 per frame, so m_dZoom speeds up, stops and
			// reverses, while sin(m_dZoom) keeps the depth between -40 and -5 (midpoint -22.5,
			// amplitude 17.5).
			m_dZoom += m_dZoomSpeed;

			double dZoomMin = -40;
			double dZoomMax = -5;
			double dZoomCurrent = 0.5 * (dZoomMin + dZoomMax) + 0.5 * (dZoomMax - dZoomMin) * System.Math.Sin(m_dZoom);
			// The plane's center circles the view axis at radius 2, one turn about every 571
			// frames (2π / 0.011).
			double dCenterX = 2 * System.Math.Cos(0.37 + 0.011 * m_dTime);
			double dCenterY = 2 * System.Math.Sin(0.37 + 0.011 * m_dTime);
			MELSALIO.Classes.OpenGL.Imports.glTranslatef((float)dCenterX, (float)dCenterY, (float)dZoomCurrent);


			//*** Zoom Around Effect ***
			m_dRotateAllSpeed = 0.5 * System.Math.Sin(0.75 + 0.0077 * m_dTime);
			// Rotation about z accumulates by up to 0.5 degrees per frame in either direction,
			// again with a speed that reverses.
			m_dRotateAll += m_dRotateAllSpeed;
			MELSALIO.Classes.OpenGL.Imports.glRotatef((float)m_dRotateAll, 0, 0, 1);


			//*** Change Surface Texture Coordinates ***
			double dTextureRotateScale = System.Math.Abs(System.Math.Sin(0.001 * m_dTime));
			// Corner 0 moves on a circle whose radius swells and shrinks with the absolute value
			// of sin(0.001 t); corners 1 and 2 sit m_dTextureScale from it, about 60 degrees
			// apart, so the three form an equilateral triangle with a side of 0.7 to 1.7.
			m_dTexturedCoordinates[0, 0] = dTextureRotateScale * System.Math.Cos(0.13 + 0.0076 * m_dTime);
			m_dTexturedCoordinates[0, 1] = dTextureRotateScale * System.Math.Sin(0.13 + 0.0076 * m_dTime);
			m_dTextureRotate = 3.14 * System.Math.Sin(1.12 + 0.0065 * m_dTime);
			m_dTextureScale = 0.2 + (1.0 * (1 + 0.5 * System.Math.Sin(1.12 + 0.0065 * m_dTime)));
			m_dTexturedCoordinates[1, 0] = m_dTexturedCoordinates[0, 0] + m_dTextureScale * System.Math.Cos(0.0 * 3.14 / 3.0 + m_dTextureRotate);
			m_dTexturedCoordinates[1, 1] = m_dTexturedCoordinates[0, 1] + m_dTextureScale * System.Math.Sin(0.0 * 3.14 / 3.0 + m_dTextureRotate);
			m_dTexturedCoordinates[2, 0] = m_dTexturedCoordinates[0, 0] + m_dTextureScale * System.Math.Cos(1.0 * 3.14 / 3.0 + m_dTextureRotate);
			m_dTexturedCoordinates[2, 1] = m_dTexturedCoordinates[0, 1] + m_dTextureScale * System.Math.Sin(1.0 * 3.14 / 3.0 + m_dTextureRotate);


			//*** Texture Change Blend ***
			System.TimeSpan oChangeTimeSpan = new System.TimeSpan(System.DateTime.Now.Ticks - m_oTextureChangeTime.Ticks);
			// Weight of the incoming texture: elapsed time over the interval, clamped to 0 to
			// 0.99; 30 s into a 60 s interval gives 0.5.
			double dInvWeightOld = System.Math.Max(0, System.Math.Min(0.99, oChangeTimeSpan.TotalSeconds / m_dTextureChangeInterval));


			//*** Render Polygons One Surface ***
			if (m_bDoubleSurfaces)
			{
				// The first surface moves back by the weight and the second is drawn 1 unit in
				// front of it. At weight 0.99 the second sits 0.01 ahead of the starting depth,
				// where the first surface returns after the swap, so the change is nearly
				// seamless.
				MELSALIO.Classes.OpenGL.Imports.glTranslated(0, 0, -dInvWeightOld);
			}

			// When the index is out of range, no bind is made and the surface keeps whatever
			// texture is already bound.
			if (m_nCurrentTexture < m_oTextureManager.Count)
			{
				MELSALIO.Classes.OpenGL.Imports.glBindTexture(MELSALIO.Classes.OpenGL.Imports.GL_TEXTURE_2D, (uint)m_oTextureManager[m_nCurrentTexture].ID);
			}
			RenderSurface();


			//*** Render Polygons Two Surface ***
			if (m_bDoubleSurfaces && m_bTextureChangeEnabled)
			{
				if (m_nCurrentTextureNext < m_oTextureManager.Count)
				{
					MELSALIO.Classes.OpenGL.Imports.glBindTexture(MELSALIO.Classes.OpenGL.Imports.GL_TEXTURE_2D, (uint)m_oTextureManager[m_nCurrentTextureNext].ID);
				}
				MELSALIO.Classes.OpenGL.Imports.glTranslated(0, 0, 1);
				MELSALIO.Classes.OpenGL.Imports.glColor4f(1, 1, 1, (float)dInvWeightOld);
				RenderSurface();
			}

			return true;
		}

		/// <summary>
		/// Emits a 100 by 100 strip of equilateral triangles with side 2 and height √3, alternating
		/// upright and inverted, with odd rows shifted by one unit. It spans x from -50 to 52 and y
		/// from -50 to about 123.
		/// </summary>
		private void RenderSurface()
		{
			double dSqrt = System.Math.Sqrt(3.0);
			int[] oOrients = new int[] { 0, 2, 1 };

			MELSALIO.Classes.OpenGL.Imports.glBegin(MELSALIO.Classes.OpenGL.Imports.GL_TRIANGLES);

			double dYOffset = -50;
			for (int y = 0; y < 100; y++)
			{
				double dTranslateX = (y % 2) - 50;
				for (int x = 0; x < 100; x++)
				{

					double dX1 = x + 0 + dTranslateX;
					double dX2 = x + 1 + dTranslateX;
					double dX3 = x + 2 + dTranslateX;
					double dY1 = dSqrt * y + 0 + dYOffset;
					double dY2 = dSqrt * (y + 1) + dYOffset;

					// Each vertex picks a texture corner from its x coordinate modulo 3, so
					// triangles sharing a vertex share a corner and the texture is mirrored across
					// every edge; three consecutive x values always give all three corners. The
					// +100 keeps the modulo argument non-negative down to -50. Example: row 0, x =
					// 0 has x coordinates -50, -49 and -48, which give corners 1, 0 and 2.
					int nTex1 = oOrients[(100 + (int)dX1) % 3];
					int nTex2 = oOrients[(100 + (int)dX2) % 3];
					int nTex3 = oOrients[(100 + (int)dX3) % 3];

					// Even columns are upright, with the base on dY1 and the apex on dY2; odd
					// columns are inverted, with the top edge on dY2 and the point on dY1, filling
					// the gaps between them.
					if ((x % 2) == 0)
					{
						MELSALIO.Classes.OpenGL.Imports.glTexCoord2d(m_dTexturedCoordinates[nTex1, 0], m_dTexturedCoordinates[nTex1 ,1]);
						MELSALIO.Classes.OpenGL.Imports.glVertex3d(dX1, dY1, 0);
						MELSALIO.Classes.OpenGL.Imports.glTexCoord2d(m_dTexturedCoordinates[nTex3, 0], m_dTexturedCoordinates[nTex3 ,1]);
						MELSALIO.Classes.OpenGL.Imports.glVertex3d(dX3, dY1, 0);
						MELSALIO.Classes.OpenGL.Imports.glTexCoord2d(m_dTexturedCoordinates[nTex2, 0], m_dTexturedCoordinates[nTex2 ,1]);
						MELSALIO.Classes.OpenGL.Imports.glVertex3d(dX2, dY2, 0);
					}
					else
					{
						MELSALIO.Classes.OpenGL.Imports.glTexCoord2d(m_dTexturedCoordinates[nTex3, 0], m_dTexturedCoordinates[nTex3 ,1]);
						MELSALIO.Classes.OpenGL.Imports.glVertex3d(dX3, dY2, 0);
						MELSALIO.Classes.OpenGL.Imports.glTexCoord2d(m_dTexturedCoordinates[nTex1, 0], m_dTexturedCoordinates[nTex1 ,1]);
						MELSALIO.Classes.OpenGL.Imports.glVertex3d(dX1, dY2, 0);
						MELSALIO.Classes.OpenGL.Imports.glTexCoord2d(m_dTexturedCoordinates[nTex2, 0], m_dTexturedCoordinates[nTex2 ,1]);
						MELSALIO.Classes.OpenGL.Imports.glVertex3d(dX2, dY1, 0);
					}
				}
			}

			MELSALIO.Classes.OpenGL.Imports.glEnd();
		}
	}
}
