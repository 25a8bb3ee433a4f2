/*
 * Shows the snowfall view over the whole borderless form and loads its preset from the
 * "Snowflakes" options node. The view's mouse and key events are forwarded to the base form's
 * OnMouseDown and OnKeyDown handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MELSALIO.Classes;
using MELSALIO.ScreenSavers.Forms;
using MELSALIO.ScreenSavers.Snowflakes.Views;


namespace MELSALIO.ScreenSavers.Snowflakes
{
	public class FormMain : BaseForm
	{
		public FormMain()
		{
			this.InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Focus is given to the view so that key presses reach its KeyDown event, which is
			// forwarded above.
			this.view1.Focus();
			this.Label.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
			this.Label.Location = new Point(0, 0);
		}

		public override bool FromOptions(Options oOptions)
		{
			// A null oOptions makes GetOptions throw. The exception is caught here, the preset is
			// left unchanged, and true is still returned.
			try
			{
				Options oOptions2 = oOptions.GetOptions("Snowflakes");
				this.view1.Preset.FromOptions(oOptions2);
			}
			catch
			{
			}
			return true;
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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MELSALIO.ScreenSavers.Snowflakes.FormMain));
			this.view1 = new MELSALIO.ScreenSavers.Snowflakes.Views.View();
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
			this.Text = "SE-ScreenSavers-Snowfall";
			base.ResumeLayout(false);
		}

		private IContainer components = null;

		private MELSALIO.ScreenSavers.Snowflakes.Views.View view1;
	}
}
