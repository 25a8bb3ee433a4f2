/*
 * Covers one monitor with a borderless, topmost black window sized to that screen's bounds. The
 * window hides itself on the first mouse press or key press.
 */
using System.Drawing;
using System.Windows.Forms;
using MELSALIO.Classes;


namespace MELSALIO.ScreenSavers.Forms
{
	public class BlankForm : Form
	{
		public BlankForm(int nMonitorIndex)
		{
			this.StartPosition = FormStartPosition.Manual;
			this.WindowState = FormWindowState.Normal;
			this.FormBorderStyle = FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ControlBox = false;
			this.TopMost = true;
			this.TopLevel = true;
			this.BringToFront();
			this.ShowInTaskbar = false;
			this.BackColor = Color.Black;
			// nMonitorIndex must be a valid index into Screen.AllScreens; otherwise this line
			// throws.
			this.Bounds = Screen.AllScreens[nMonitorIndex].Bounds;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			// The form is hidden, not closed or disposed.
			this.Visible = false;
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			this.Visible = false;
		}
	}
}
