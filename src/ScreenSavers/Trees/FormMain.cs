/*
 * Shows the tree view over the whole borderless form and forwards its mouse and key events to the
 * base form's handlers. FromOptions switches the view's time display according to the
 * "Trees-ShowClock" option.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using MELSALIO.ScreenSavers.Forms;
using MELSALIO.ScreenSavers.Trees;
using MELSALIO.Classes;

namespace MELSALIO.ScreenSavers.Trees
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
			// Focus is given to the view so that its KeyDown event, forwarded to the base handler,
			// receives key presses.
			this.view1.Focus();
		}

		public override bool FromOptions(Options oOptions)
		{
			if (oOptions == null)
			{
				return false;
			}
			// A missing key defaults to "1", so the time is shown. Any other text, such as "0" or
			// "true", hides it.
			this.view1.ShowTime = ("1" == oOptions.GetValue("Trees-ShowClock", "1"));
			return false;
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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MELSALIO.ScreenSavers.Trees.FormMain));
			this.view1 = new ViewTrees();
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
			this.Text = "SE-ScreenSavers-Trees";
			base.ResumeLayout(false);
		}

		private IContainer components = null;

		private ViewTrees view1;
	}
}
