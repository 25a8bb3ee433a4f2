using System;
using System.Diagnostics;
using System.Windows.Forms;
using MELSALIO.Classes.OpenGL;
using MELSALIO.Classes.OpenGL.Utility;
using MELSALIO.ScreenSavers.Amoeba.Classes;

namespace MELSALIO.ScreenSavers.Amoeba.Views.High
{
	/// <summary>
	/// Draws the amoebas of the presets manager's theme with OpenGL, one unit a pixel. The scene
	/// is built on the first frame; in Cycle mode the presets manager is asked again every frame
	/// and the scene is rebuilt when it changes the theme.
	/// </summary>
	public class ViewAmoeba : MELSALIO.Classes.OpenGL.Control
	{
		private Timer          m_oTimer          = new Timer();
		private Scene          m_oScene          = new Scene();
		private PresetsManager m_oPresetsManager = new PresetsManager();
		private Texture        m_oTexture        = new Texture();
		private bool           m_bTextureCreated = false;
		/// <summary>The one clock, in seconds, for building and rendering the scene.</summary>
		private Stopwatch      m_oClock          = Stopwatch.StartNew();
		/// <summary>When the scene was last built; never at first, so that Cycle builds at once.</summary>
		private double         m_dTimeBuilt      = double.NegativeInfinity;

		public PresetsManager PresetsManager
		{
			get { return m_oPresetsManager; }
		}

		public ViewAmoeba()
		{
			m_oViewModel = new ViewOrtho();

			// About 50 frames a second; each tick only requests a repaint.
			m_oTimer.Interval = 20;
			m_oTimer.Tick += new EventHandler(Timer_Tick);
			m_oTimer.Enabled = true;
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			if (!IsValid)
				return;

			Invalidate();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			m_oScene.SetScreenSize(ClientSize.Width, ClientSize.Height);
		}

		protected override bool OnPaint3D()
		{
			base.OnPaint3D();

			if (!m_bTextureCreated)
			{
				m_oTexture.Create();
				m_bTextureCreated = true;
			}

			double dTime = m_oClock.Elapsed.TotalSeconds;

			// Other themes are built once; Cycle says itself when its time is up.
			if (double.IsNegativeInfinity(m_dTimeBuilt) || m_oPresetsManager.Preset == Presets.Cycle)
			{
				if (m_oPresetsManager.CreateScene(m_oScene, dTime - m_dTimeBuilt))
				{
					m_oScene.Create(dTime);
					m_dTimeBuilt = dTime;
				}
			}

			// The smoke is added up in one plane, so no quad may hide another.
			Imports.glDisable(Imports.GL_DEPTH_TEST);
			m_oScene.Render(dTime, 1.0);

			return true;
		}
	}
}
