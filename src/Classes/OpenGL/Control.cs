using System;
using System.Reflection;
using System.Windows.Forms;
using MELSALIO.Classes.OpenGL.Utility;

namespace MELSALIO.Classes.OpenGL
{
	/// <summary>
	/// A control that draws with OpenGL. It makes a GLX context on the X11 window that Mono's
	/// Windows Forms gives it, sets the viewport and the view model on a resize, and on each paint
	/// makes the context current, calls OnPaint3D and swaps the buffers.
	/// </summary>
	public class Control : System.Windows.Forms.Control
	{
		/// <summary>The view model (projection and camera); the views set it in their constructors.</summary>
		protected ViewModel m_oViewModel = new ViewModel();

		private IntPtr m_pDisplay = IntPtr.Zero;
		private IntPtr m_pContext = IntPtr.Zero;

		public ViewModel ViewModel
		{
			get { return m_oViewModel; }
		}

		/// <summary>True once the OpenGL context exists.</summary>
		public bool IsValid
		{
			get { return m_pContext != IntPtr.Zero; }
		}

		public Control()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.Opaque, true);
		}

		/// <summary>
		/// Clears the colour and depth buffers, resets the modelview matrix and renders the view
		/// model. The views override it, call it first and then draw.
		/// </summary>
		protected virtual bool OnPaint3D()
		{
			Imports.glClear(Imports.GL_COLOR_BUFFER_BIT | Imports.GL_DEPTH_BUFFER_BIT);
			Imports.glMatrixMode(Imports.GL_MODELVIEW);
			Imports.glLoadIdentity();
			if (m_oViewModel != null)
			{
				m_oViewModel.Render();
			}
			return true;
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			try
			{
				// Mono's X11 driver keeps the display and the screen in static fields.
				Type oDriver = Type.GetType("System.Windows.Forms.XplatUIX11, System.Windows.Forms");
				m_pDisplay = (IntPtr)oDriver.GetField("DisplayHandle", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
				int nScreen = (int)oDriver.GetField("ScreenNo", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
				// RGBA, 1 bit or more per colour, a 16-bit depth buffer, double buffered.
				int[] arAttributes = { 4, 8, 1, 9, 1, 10, 1, 12, 16, 5, 0 };
				IntPtr pVisual = Imports.glXChooseVisual(m_pDisplay, nScreen, arAttributes);
				if (pVisual == IntPtr.Zero)
				{
					return;
				}
				m_pContext = Imports.glXCreateContext(m_pDisplay, pVisual, IntPtr.Zero, true);
				if (!MakeCurrent())
				{
					return;
				}
				Imports.glEnable(Imports.GL_TEXTURE_2D);
				Imports.glEnable(Imports.GL_BLEND);
				Imports.glBlendFunc(Imports.GL_SRC_ALPHA, Imports.GL_ONE_MINUS_SRC_ALPHA);
				Imports.glEnable(Imports.GL_DEPTH_TEST);
				UpdateSize();
			}
			catch
			{
				m_pContext = IntPtr.Zero;
			}
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			if (IsValid)
			{
				Imports.glXMakeCurrent(m_pDisplay, IntPtr.Zero, IntPtr.Zero);
				Imports.glXDestroyContext(m_pDisplay, m_pContext);
				m_pContext = IntPtr.Zero;
			}
			base.OnHandleDestroyed(e);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			if (IsValid && MakeCurrent())
			{
				UpdateSize();
			}
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (IsValid && MakeCurrent())
			{
				OnPaint3D();
				Imports.glXSwapBuffers(m_pDisplay, Handle);
			}
			base.OnPaint(e);
		}

		private bool MakeCurrent()
		{
			return m_pContext != IntPtr.Zero && Imports.glXMakeCurrent(m_pDisplay, Handle, m_pContext);
		}

		private void UpdateSize()
		{
			Imports.glViewport(0, 0, ClientSize.Width, ClientSize.Height);
			if (m_oViewModel != null)
			{
				m_oViewModel.Update(ClientSize.Width, ClientSize.Height);
			}
		}
	}
}
