using System;
using System.Drawing;
using System.Windows.Forms;

namespace MELSALIO.Classes
{
	/// <summary>
	/// Base of the 2D views: paints through an off-screen bitmap the size of the client area,
	/// kept from frame to frame, that Render draws on.
	/// </summary>
	public class ControlBitBlit : Control
	{
		private Bitmap m_oBuffer = null;

		public ControlBitBlit()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.Opaque, true);
		}

		public virtual bool Render(Graphics oGraphics)
		{
			return true;
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (m_oBuffer == null)
			{
				CreateBuffer();
			}
			if (m_oBuffer != null)
			{
				using (Graphics oGraphics = Graphics.FromImage(m_oBuffer))
				{
					Render(oGraphics);
				}
				e.Graphics.DrawImageUnscaled(m_oBuffer, 0, 0);
			}
			base.OnPaint(e);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			CreateBuffer();
			base.OnSizeChanged(e);
		}

		private void CreateBuffer()
		{
			if (m_oBuffer != null)
			{
				m_oBuffer.Dispose();
				m_oBuffer = null;
			}
			if (ClientSize.Width > 0 && ClientSize.Height > 0)
			{
				m_oBuffer = new Bitmap(ClientSize.Width, ClientSize.Height);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_oBuffer != null)
			{
				m_oBuffer.Dispose();
				m_oBuffer = null;
			}
			base.Dispose(disposing);
		}
	}
}
