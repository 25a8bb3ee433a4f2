/*
 * Hosts one full-window ViewClockFlip3D. Mouse and key events go to the BaseForm handlers that
 * close the screen saver.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MELSALIO.ScreenSavers.Forms;

namespace MELSALIO.ScreenSavers.Clocks.Flip3D
{
	/// <summary>
	/// The flip clock in 3D. It has no options and no settings panel, so FromOptions reads nothing.
	/// </summary>
	public class FormMain : BaseForm
	{
		public FormMain()
		{
			this.InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The focus lets key presses reach the view's KeyDown, which forwards them to
			// OnKeyDown.
			this.view1.Focus();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.view1 = new ViewClockFlip3D();
			base.SuspendLayout();
			this.view1.Dock = DockStyle.Fill;
			this.view1.Location = new Point(0, 0);
			this.view1.Name = "view1";
			this.view1.Size = new Size(776, 480);
			this.view1.TabIndex = 0;
			this.view1.Text = "view1";
			this.view1.MouseDown += new MouseEventHandler(this.OnMouseDown);
			this.view1.KeyDown += new KeyEventHandler(this.OnKeyDown);
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(776, 480);
			base.Controls.Add(this.view1);
			base.FormBorderStyle = FormBorderStyle.None;
			base.MinimumSize = new Size(270, 180);
			base.Name = "FormMain";
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "MELSALIO-ScreenSavers-Clock";
			base.ResumeLayout(false);
		}

		private IContainer components = null;

		private ViewClockFlip3D view1;
	}
}
