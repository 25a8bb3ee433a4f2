/*
 * Animates a falling-glyph screen saver on an OpenGL control, in one of two modes picked by
 * CameraPreset. A 10 ms timer invalidates the control, and each paint runs UpdateCamera,
 * UpdateScene, the base paint and RenderScene in that order. The four rain presets keep a list of
 * Strip columns of glyph indices drifting toward the eye and draw them as textured quads from a
 * font atlas. The Surface preset reuses the same Strip list as rows of terrain heights drawn as a
 * fogged wire grid, plus a separate list of falling line particles. Both modes share the strip
 * list, the random source, the forward speed m_fStripsSpeedZ and the m_fAnimation clock.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using MELSALIO.Classes.OpenGL;
using MELSALIO.Classes.OpenGL.Utility;

namespace MELSALIO.ScreenSavers.Matrix
{
	public class ViewMatrix : MELSALIO.Classes.OpenGL.Control
	{
		#region Declarations :Types

		/// <summary>
		/// Any value other than Surface is treated as a rain mode by IsPresetRain.
		/// </summary>
		public enum Presets { SlowMotion = 1, RotateYZ, RotateXY, Rain, Surface }

		class Particle
		{
			public float X, Y, Z, S;

			public Particle(float fX, float fY, float fZ, float fS)
			{
				X = fX;
				Y = fY;
				Z = fZ;
				S = fS;
			}
		}

		/// <summary>
		/// Holds glyph indices in rain mode or integer heights in Surface mode; ItemCurrent is the
		/// fractional head position and ItemHilight a position that counts down and wraps.
		/// </summary>
		class Strip : List<int>
		{
			private int m_nItemsVisible;
			private float m_fItemCurrent;
			private float m_fItemHilight;
			private float m_fX;
			private float m_fY;
			private float m_fZ;
			private float m_fBrightness = 1f;
			private float m_fAlpha = 1f;

			#region Properties

			public float ItemCurrent
			{
				get { return m_fItemCurrent; }
				set { m_fItemCurrent = value; }
			}

			public float ItemHilight
			{
				get { return m_fItemHilight; }
				set { m_fItemHilight = value; }
			}

			public int ItemsVisible
			{
				get { return m_nItemsVisible; }
				set { m_nItemsVisible = value; }
			}

			public float X
			{
				get { return m_fX; }
				set { m_fX = value; }
			}

			public float Y
			{
				get { return m_fY; }
				set { m_fY = value; }
			}

			public float Z
			{
				get { return m_fZ; }
				set { m_fZ = value; }
			}

			public float Brightness
			{
				get { return m_fBrightness; }
				set { m_fBrightness = value; }
			}

			public float Alpha
			{
				get { return m_fAlpha; }
				set { m_fAlpha = value; }
			}

			#endregion
		}

		class ColorOGL
		{
			public float A = 1f;
			public float B = 1f;
			public float G = 1f;
			public float R = 1f;

			public ColorOGL()
			{
			}

			public ColorOGL(float fA, float fR, float fG, float fB)
			{
				Set(fA, fR, fG, fB);
			}

			public ColorOGL(int nA, int nR, int nG, int nB)
			{
				Set(nA, nR, nG, nB);
			}

			public ColorOGL(Color oColor)
			{
				Set(oColor);
			}

			public void Set(float fA, float fR, float fG, float fB)
			{
				A = fA;
				R = fR;
				G = fG;
				B = fB;
			}

			/// <summary>
			/// Converts 0..255 channels to 0..1, so 128 becomes about 0.502.
			/// </summary>
			public void Set(int nA, int nR, int nG, int nB)
			{
				R = nR / 255f;
				G = nG / 255f;
				B = nB / 255f;
				A = nA / 255f;
			}

			public void Set(Color oColor)
			{
				Set(oColor.A, oColor.R, oColor.G, oColor.B);
			}
		}

		#endregion

		#region Members :Data

		private Random m_oRandom = new Random();

		private Timer m_oTimer = new Timer();
		private TextureManager m_oTextureManager = new TextureManager();

		public TextureManager TextureManager
		{
			get { return m_oTextureManager; }
		}

		private int m_nStripsCount = 500;

		private int m_nStripSizeMin = 15;

		private int m_nStripSizeMax = 25;

		private List<Strip> m_arStrips = new List<Strip>();

		private float m_fStripsSpeedZ = 2f;

		private float m_fStripsSpeedY = 0.1f;

		private float m_fStripsSpeedHilightY = 0.2f;

		private float m_fParticleSize = 10f;

		private float m_fSurfaceSize = 15f;

		private bool m_bShowSurfaceRain = true;

		private int m_nSurfaceRainMin = 1000;

		private int m_nSurfaceRainMax = 6000;

		private List<Particle> m_arSurfaceRain = new List<Particle>();

		private int m_nStripTotalDone;

		public ViewCamera Camera
		{
			get { return (ViewCamera)m_oViewModel; }
		}

		Presets m_ePreset = Presets.Surface;
		public Presets CameraPreset
		{
			get { return m_ePreset; }
			set { m_ePreset = value; }
		}

		float m_fAnimation;

		ColorOGL m_oColorLetterNormal = new ColorOGL(255, 0, 255, 0);
		ColorOGL m_oColorLetterHilight = new ColorOGL(255, 255, 255, 128);
		ColorOGL m_oColorLetterDark = new ColorOGL(255, 128, 255, 128);
		ColorOGL m_oColorSurface = new ColorOGL(255, 0, 255, 0);
		ColorOGL m_oColorRain = new ColorOGL(255, 0, 255, 0);

		/// <summary>
		/// Left -1000, Top -500, Bottom 500; strips and rain particles are spawned inside this
		/// area.
		/// </summary>
		RectangleF m_oViewRect = new RectangleF(-1000, -500, 2000, 1000);

		#endregion

		#region Properties

		public Color MainColor
		{
			set
			{
				// Nearly transparent colors restore the default greens instead of applying the
				// value.
				if (value.A < 8)
				{
					m_oColorLetterNormal = new ColorOGL(255, 0, 255, 0);
					m_oColorLetterHilight = new ColorOGL(255, 255, 255, 128);
					m_oColorLetterDark = new ColorOGL(255, 128, 255, 128);

					m_oColorSurface = new ColorOGL(255, 0, 255, 0);
					m_oColorRain = new ColorOGL(255, 0, 255, 0);
				}
				else
				{
					m_oColorLetterNormal.Set(value);
					m_oColorLetterHilight.Set(255, 255, 255, 128);
					// Squares each normalised channel, so 200 gives 40000 / 65025, about 0.615,
					// which darkens mid tones more than bright ones.
					m_oColorLetterDark = new ColorOGL(value.A, value.R * value.R / 65025f, value.G * value.G / 65025f, value.B * value.B / 65025f);

					m_oColorSurface = new ColorOGL(value);
					m_oColorRain = new ColorOGL(value);
				}
			}
		}

		#endregion

		#region Constructors

		public ViewMatrix()
		{
			m_oViewModel = new ViewCamera();
			Camera.Eye.Set(0, 0, 1000);
			Camera.Center.Set(0, 0, 0);
			Camera.Normal.Set(0, 1, 0);
			Camera.Far = 10000;
			Camera.Near = 1;
			Camera.Fov = 45;

			// Rewrites every font pixel so its alpha and RGB all equal its red channel, turning
			// dark glyph background transparent; this texture becomes index 0 used by RenderRain.
			Bitmap oFont = Properties.Resources.MatrixFont;
			for (int y = 0; y < oFont.Height; y++)
			{
				for (int x = 0; x < oFont.Width; x++)
				{
					Color oColor = oFont.GetPixel(x, y);
					oFont.SetPixel(x, y, Color.FromArgb(oColor.R, oColor.R, oColor.R, oColor.R));
				}
			}
			m_oTextureManager.Add(oFont, PixelFormat.Format32bppArgb, false);

			m_oTimer.Interval = 10;
			m_oTimer.Tick += new EventHandler(Timer_Tick);
			m_oTimer.Enabled = true;
		}

		#endregion

		#region Methods

		/// <summary>
		/// The camera and strip state are updated before drawing so each frame renders the state it
		/// just computed.
		/// </summary>
		protected override bool OnPaint3D()
		{
			UpdateCamera();
			UpdateScene();
			base.OnPaint3D();
			RenderScene();
			return true;
		}

		#endregion

		#region Methods :Events

		/// <summary>
		/// Each tick only requests a repaint; all animation work happens in OnPaint3D, so the step
		/// size per frame is fixed, not time based.
		/// </summary>
		private void Timer_Tick(object sender, EventArgs e)
		{
			if (!IsValid)
				return;
			Invalidate();
		}

		#endregion

		#region Methods :Scene

		bool IsPresetRain()
		{
			if (m_ePreset == Presets.Rain || m_ePreset == Presets.RotateXY || m_ePreset == Presets.RotateYZ || m_ePreset == Presets.SlowMotion)
				return true;
			return false;
		}

		void UpdateCamera()
		{
			// Advances 0.1 per frame; the rotating presets read it as degrees, so a full RotateYZ
			// orbit takes 3600 frames.
			m_fAnimation += 0.1f;

			if (m_ePreset == Presets.SlowMotion)
			{
				Camera.Eye.Set(0, -200, 900);
				Camera.Center.Set(0, 0, 0);
				Camera.Fov = 60;
				m_fStripsSpeedZ = 2;
			}
			else if (m_ePreset == Presets.RotateYZ)
			{
				double dAngle = Math.PI * m_fAnimation / 180;
				Camera.Eye.X = 0;
				// Eye circles with radius 300 around (0, 0, 1000) in the YZ plane; at 90 units of
				// animation it sits at Y 300, Z 1000.
				Camera.Eye.Z = (float)(1000 - 300 * Math.Cos(dAngle));
				Camera.Eye.Y = (float)(300 * Math.Sin(dAngle));
				Camera.Center.Set(0, 0, 0);
				Camera.Fov = 45;
				m_fStripsSpeedZ = 3;
			}
			else if (m_ePreset == Presets.RotateXY)
			{
				double dAngle = Math.PI * (1 * m_fAnimation) / 180;
				Camera.Eye.X = (float)(300 * Math.Cos(2 * dAngle));
				Camera.Eye.Y = (float)(100 * Math.Sin(dAngle));
				Camera.Eye.Z = 1000;
				Camera.Center.Set(0, 0, 0);
				Camera.Fov = 45;
				m_fStripsSpeedZ = 2;
			}
			else if (m_ePreset == Presets.Rain)
			{
				Camera.Eye.Set(0, -200, 700);
				Camera.Center.Set(0, 100, 0);
				Camera.Fov = 120;
				m_fStripsSpeedZ = 2;
			}

			// Surface only fixes the target and field of view here; its eye and up vector are
			// moved at the end of RenderSurface and its speed is set by UpdateSurfaceRain.
			if (m_ePreset == Presets.Surface)
			{
				Camera.Center.Set(0, 0, 0);
				Camera.Fov = 60;
			}
		}

		void UpdateScene()
		{
			UpdateStripsRemove();
			// When the list is already full no new strips are created, and in Surface mode the
			// rain particles are not advanced on such a frame either.
			if (m_arStrips.Count >= m_nStripsCount)
				return;

			if (IsPresetRain())
				UpdateRain();
			else
			{
				UpdateSurface();
				UpdateSurfaceRain();
			}
		}

		void UpdateStripsRemove()
		{
			float fZ = Camera.Eye.Z;
			// Runs backwards so RemoveAt does not skip the element after a removed one.
			for (int i = m_arStrips.Count - 1; i >= 0; i--)
			{
				m_arStrips[i].Z += m_fStripsSpeedZ;
				m_arStrips[i].ItemCurrent += m_fStripsSpeedY;
				m_arStrips[i].ItemHilight -= m_fStripsSpeedHilightY;

				int nHilightItem = (int)m_arStrips[i].ItemHilight;
				// The highlight wraps from below zero back to the last item, so it keeps cycling
				// over the strip.
				if (nHilightItem < 0)
					m_arStrips[i].ItemHilight = m_arStrips[i].Count - 1;

				int nCurrentItem = (int)m_arStrips[i].ItemCurrent;
				// A strip is dropped once its head has passed the end by ItemsVisible items, so
				// its whole tail has scrolled off, or once it has moved past the eye.
				if (nCurrentItem >= m_arStrips[i].Count + m_arStrips[i].ItemsVisible || m_arStrips[i].Z > fZ)
					m_arStrips.RemoveAt(i);
			}
		}

		void UpdateRain()
		{
			float fZLast = Camera.Eye.Z;
			int nStripsCountMissing = m_nStripsCount - m_arStrips.Count;
			if (m_arStrips.Count > 0)
				fZLast = m_arStrips[m_arStrips.Count - 1].Z;
			// Spreads the missing strips evenly in depth behind the farthest one; with an empty
			// list, eye Z 900 and 500 missing, the step is 1.8. The divisor is positive because
			// UpdateScene only calls this when strips are missing.
			float fZStep = (fZLast / nStripsCountMissing);

			while (nStripsCountMissing > 0)
			{
				Strip oStrip = new Strip();
				// Truncation gives 15 to 24 visible items with the default limits.
				oStrip.ItemsVisible = (int)(m_nStripSizeMin + (m_nStripSizeMax - m_nStripSizeMin) * m_oRandom.NextDouble());
				oStrip.ItemCurrent = 0;
				// The strip holds between half and one and a half times its visible length of
				// random glyph values.
				int nItems = (int)(oStrip.ItemsVisible * (0.5 + m_oRandom.NextDouble()));
				for (int i = 0; i < nItems; i++)
				{
					oStrip.Add(m_oRandom.Next());
				}
				oStrip.ItemHilight = (float)(m_oRandom.NextDouble() * oStrip.Count);
				oStrip.X = (float)(m_oViewRect.Left + m_oViewRect.Width * m_oRandom.NextDouble());
				// Head Y lies between Bottom and Top plus the strip's drawn height, so a column
				// drawn downward from the head stays inside the view rectangle.
				oStrip.Y = (float)(m_oViewRect.Bottom - (m_oViewRect.Height - oStrip.ItemsVisible * m_fParticleSize) * m_oRandom.NextDouble());

				// Each strip gets a random depth within its own step-sized slot, so depths keep
				// decreasing along the list.
				oStrip.Z = (float)(fZLast - m_oRandom.NextDouble() * fZStep);
				oStrip.Brightness = 1;
				oStrip.Alpha = 1;
				m_arStrips.Add(oStrip);

				nStripsCountMissing--;
				fZLast -= fZStep;
			}
		}

		void UpdateSurface()
		{
			float fZLast = Camera.Eye.Z;
			int nStripsCountMissing = m_nStripsCount - m_arStrips.Count;
			if (m_arStrips.Count > 0)
				fZLast = m_arStrips[m_arStrips.Count - 1].Z;

			float fZStep = m_fSurfaceSize;
			// 2000 / 15 truncates to 133, giving 134 columns, one vertex every 15 units across the
			// view width.
			int nX = 1 + (int)(m_oViewRect.Width / m_fSurfaceSize);
			// Appends rows 15 units apart from the farthest row down toward Z 15, so the grid
			// keeps refilling behind itself as rows move forward.
			while (fZLast > fZStep)
			{
				fZLast -= fZStep;
				Strip oStrip = new Strip();
				for (int i = 0; i < nX; i++)
				{
					double dY = 0;

					// m_nStripTotalDone is the row counter, so consecutive rows continue the same
					// wave pattern while the m_fAnimation terms change it over time.
					dY += 50 * Math.Sin(Math.PI * i / nX) * Math.Cos(0.05 * m_nStripTotalDone);
					dY += (10 + 10 * Math.Cos(m_fAnimation)) * Math.Sin(0.077 * m_nStripTotalDone + 9.738937226128359 * i / nX);
					dY += 10 * Math.Sin(m_fAnimation) * Math.Cos(0.4 * m_nStripTotalDone + 60.004419683565054 * i / nX);
					dY += 30 * Math.Cos(0.103 * m_nStripTotalDone - 17.907078125461823 * i / nX);
					dY += 10 * Math.Cos(0.26 * m_nStripTotalDone);
					dY += 5 * Math.Sin(0.1 * m_nStripTotalDone - 78.53981633974483 * i / nX);
					dY += 5 * Math.Cos(0.2 * m_nStripTotalDone + 47.12388980384689 * i / nX);

					// Values between -20 and 0 are flattened to 0 and deeper values are folded
					// upward: -50 becomes 0.6 × 30 = 18, so every stored height is zero or
					// positive.
					if (dY >= 0)
					{ }
					else if (dY > -20)
						dY = 0;
					else
						dY = 0.6 * Math.Abs((int)(dY + 20));

					oStrip.Add(Math.Abs((int)dY));
				}
				oStrip.ItemHilight = (float)(m_oRandom.NextDouble() * oStrip.Count);
				oStrip.Z = fZLast;
				oStrip.Brightness = 1;
				oStrip.Alpha = 1;
				m_arStrips.Add(oStrip);
				m_nStripTotalDone++;
			}
		}

		void UpdateSurfaceRain()
		{
			if (!m_bShowSurfaceRain)
				return;

			int i;
			for (i = m_arSurfaceRain.Count - 1; i >= 0; i--)
			{
				// Particles move toward the eye and fall by their own speed S, and vanish once
				// below height 0.
				m_arSurfaceRain[i].Z += m_fStripsSpeedZ;
				m_arSurfaceRain[i].Y -= m_arSurfaceRain[i].S;

				if (m_arSurfaceRain[i].Y < 0)
					m_arSurfaceRain.RemoveAt(i);
			}

			// Target count swings between 1000 and 6000 with a period of about 12566 frames; while
			// the sine is negative it drops below 1000 and no particles are added.
			int nRainCount = (int)(m_nSurfaceRainMin + (m_nSurfaceRainMax - m_nSurfaceRainMin) * Math.Sin(0.005 * m_fAnimation));
			// Fewer particles means faster forward motion: 6000 gives speed 1, 1000 gives about
			// 6.83; this value also moves the surface strips on the next frame.
			m_fStripsSpeedZ = 1f + 7f * (m_nSurfaceRainMax - nRainCount) / m_nSurfaceRainMax;

			while (m_arSurfaceRain.Count < nRainCount)
			{
				m_arSurfaceRain.Add(new Particle(
					(float)(m_oViewRect.Left + m_oViewRect.Width * m_oRandom.NextDouble()),
					(float)(m_oViewRect.Bottom - 0.5 * m_oViewRect.Height * m_oRandom.NextDouble()),
					(float)(Camera.Eye.Z * m_oRandom.NextDouble()),
					(float)(10 + 20 * m_oRandom.NextDouble())
					));
			}
		}

		void RenderScene()
		{
			if (IsPresetRain())
				RenderRain();
			else
			{
				RenderSurface();
				RenderSurfaceRain();
			}
		}
		void RenderRain()
		{
			Imports.glBindTexture(GL.GL_TEXTURE_2D, (uint)m_oTextureManager[0].ID);
			Imports.glBegin(GL.GL_QUADS);

			// Strips are stored nearest first, so walking backwards draws the farthest ones first.
			for (int nIndex = m_arStrips.Count - 1; nIndex >= 0; nIndex--)
			{
				Strip oStrip = m_arStrips[nIndex];
				int nHeadPosition = (int)m_arStrips[nIndex].ItemCurrent;
				int nIndexBegin = nHeadPosition;
				// Draws from the head back through ItemsVisible + 1 positions, each one particle
				// size lower on screen.
				int nIndexEnd = nHeadPosition - oStrip.ItemsVisible - 1;
				float fY = oStrip.Y;
				float fX = oStrip.X - m_fParticleSize * 0.5f;

				// Strips at Z 0 get half alpha and strips at the eye's depth full alpha.
				float fAlpha = oStrip.Alpha * (0.5f + 0.5f * oStrip.Z / Camera.Eye.Z);

				for (int nItem = nIndexBegin; nItem >= nIndexEnd; nItem--)
				{
					// Positions outside the strip are not drawn but Y still steps, so the visible
					// glyphs keep their place in the column.
					if (nItem < 0 || nItem >= oStrip.Count)
					{
					}
					else
					{
						float fBrightness = 1;
						// Brightness 2 selects the highlight color for the head and first item; 3
						// selects m_oColorLetterDark for the item at ItemHilight, which takes
						// precedence.
						if (nItem == nIndexBegin || nItem == 0)
							fBrightness = 2;
						if (nItem == (int)m_arStrips[nIndex].ItemHilight)
							fBrightness = 3;

						// Fades items toward the start of the strip; item 0 gets zero opacity.
						float fBrightnessOpacity = (float)nItem / oStrip.Count;
						RenderRainQuad(oStrip[nItem], fX, fY, oStrip.Z, fBrightness, fAlpha * fBrightnessOpacity);
					}
					fY -= m_fParticleSize;
				}
			}
			Imports.glEnd();
		}

		/// <summary>
		/// Maps a glyph value to one of 64 cells of an 8 × 8 atlas and emits one quad; callers must
		/// be inside glBegin(GL_QUADS).
		/// </summary>
		void RenderRainQuad(int nType, float fX, float fY, float fZ, float fBrightness, float fAlpha)
		{
			float fTextureSize = 281;
			float fOne = 1 / fTextureSize;
			// Each cell is 281 / 8 = 35.125 texels; coordinates are inset 2 texels on every side
			// to avoid bleeding from neighbouring cells.
			float fCellSize = fTextureSize / 8;

			// For value 19, column is 3 and row is 2, so the left texture edge is (2 + 3 × 35.125)
			// / 281.
			int nX = (nType) % 8;
			int nY = (nType / 8) % 8;
			float fTextureX1 = 2 * fOne + nX * fCellSize * fOne;
			float fTextureY1 = 2 * fOne + nY * fCellSize * fOne;
			float fTextureX2 = fTextureX1 + fCellSize * fOne - 4 * fOne;
			float fTextureY2 = fTextureY1 + fCellSize * fOne - 4 * fOne;

			if (fBrightness > 2)
				Imports.glColor4f(m_oColorLetterDark.R, m_oColorLetterDark.G, m_oColorLetterDark.B, Math.Min(1, 2.5f * fAlpha));
			else if (fBrightness > 1)
				Imports.glColor4f(m_oColorLetterHilight.R, m_oColorLetterHilight.G, m_oColorLetterHilight.B, Math.Min(1, 1.3f * fAlpha));
			else
				Imports.glColor4f(m_oColorLetterNormal.R * fBrightness, m_oColorLetterNormal.G * fBrightness, m_oColorLetterNormal.B * fBrightness, fAlpha);

			Imports.glTexCoord2f(fTextureX1, fTextureY1);
			Imports.glVertex3f(fX, fY, fZ);
			Imports.glTexCoord2f(fTextureX2, fTextureY1);
			Imports.glVertex3f(fX + m_fParticleSize, fY, fZ);
			Imports.glTexCoord2f(fTextureX2, fTextureY2);
			Imports.glVertex3f(fX + m_fParticleSize, fY + m_fParticleSize, fZ);
			Imports.glTexCoord2f(fTextureX1, fTextureY2);
			Imports.glVertex3f(fX, fY + m_fParticleSize, fZ);
		}

		void RenderSurface()
		{
			// Linear fog from 100 to 1000 in black with full alpha darkens distant rows; it stays
			// enabled for RenderSurfaceRain.
			Imports.glFogf(GL.GL_FOG_START, 100f);
			Imports.glFogf(GL.GL_FOG_END, 1000f);
			Imports.glFogf(GL.GL_FOG_MODE, GL.GL_LINEAR);
			float[] fogColor = new float[4];

			fogColor[3] = 1;
			Imports.glFogfv(GL.GL_FOG_COLOR, fogColor);
			Imports.glEnable(GL.GL_FOG);

			Imports.glColor4f(m_oColorSurface.R, m_oColorSurface.G, m_oColorSurface.B, m_oColorSurface.A);
			// First pass draws each row as a line across X, using the stored heights as Y.
			for (int i = 0; i < m_arStrips.Count; i++)
			{
				Strip oStrip = m_arStrips[i];
				Imports.glBegin(GL.GL_LINE_STRIP);
				for (int x = 0; x < oStrip.Count; x++)
				{
					Imports.glVertex3f(m_oViewRect.Left + m_fSurfaceSize * x, oStrip[x], oStrip.Z);
				}
				Imports.glEnd();
			}

			// Second pass joins the same column index across all rows, closing the wire grid.
			for (int x = 0; x < m_arStrips[0].Count; x++)
			{
				float fX = m_oViewRect.Left + m_fSurfaceSize * x;
				Imports.glBegin(GL.GL_LINE_STRIP);
				for (int i = 0; i < m_arStrips.Count; i++)
					Imports.glVertex3f(fX, m_arStrips[i][x], m_arStrips[i].Z);
				Imports.glEnd();
			}
			// Eye position and tilt are changed after drawing, slowly swaying with the animation
			// clock.
			Camera.Eye.X = (float)(200 * Math.Sin(m_fAnimation * 0.1));
			Camera.Eye.Y = (float)(160 + 40 * Math.Sin(m_fAnimation * 0.1));

			// The up vector's angle swings between 60 and 120 degrees; its Y part is scaled by 10,
			// so the roll stays small.
			double dAngle = 90 + 30 * Math.Sin(m_fAnimation * 0.1);
			Camera.Normal.Set(
				(float)Math.Cos(Math.PI * dAngle / 180),
				(float)(10 * Math.Sin(Math.PI * dAngle / 180)),
				0);
		}

		void RenderSurfaceRain()
		{
			if (!m_bShowSurfaceRain)
				return;

			// Slow sway offset applied only to the top of each streak, so streaks lean as the
			// clock advances.
			float fX = 100 * (float)Math.Sin(m_fAnimation * 0.0015);
			float fY = 50 * (float)Math.Cos(m_fAnimation * 0.002);
			float fOpacity = 0.5f;
			Imports.glFogf(GL.GL_FOG_START, 500f);
			Imports.glFogf(GL.GL_FOG_END, 1000f);

			Imports.glBegin(GL.GL_LINES);
			for (int i = 0; i < m_arSurfaceRain.Count; i++)
			{
				// Each streak is 100 units long with the default view height, fading from
				// transparent at the top to the rain color at the particle.
				float fTop = m_arSurfaceRain[i].Y + 0.1f * m_oViewRect.Height;
				float fBottom = m_arSurfaceRain[i].Y;

				Imports.glColor4f(0, 0, 0, 0);
				Imports.glVertex3f(m_arSurfaceRain[i].X + fX, fTop, m_arSurfaceRain[i].Z + fY);
				Imports.glColor4f(m_oColorRain.R, m_oColorRain.G, m_oColorRain.B, fOpacity);
				Imports.glVertex3f(m_arSurfaceRain[i].X, fBottom, m_arSurfaceRain[i].Z);
			}
			Imports.glEnd();
		}

		#endregion
	}
}
