/*
 * Shows a single full-window ViewAmoeba and forwards its mouse and key events to the BaseForm
 * handlers. The only setting it reads is the theme number, which selects the view's preset.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using MELSALIO.Classes;
using MELSALIO.ScreenSavers.Amoeba.Classes;
using MELSALIO.ScreenSavers.Amoeba.Views.High;
using MELSALIO.ScreenSavers.Forms;

namespace MELSALIO.ScreenSavers.Amoeba
{
	/// <summary>
	/// The amoebas. The theme is the top-level option "Amoeba-Theme" that ConfigAmoeba writes.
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
			// The focus lets key presses reach the view's KeyDown, which is wired to OnKeyDown.
			this.view1.Focus();
		}

		public override bool FromOptions(Options oOptions)
		{
			if (oOptions == null)
			{
				// Null options leave the preset at whatever the view already holds.
				return false;
			}
			int nTheme = 1;
			// A missing key and unparsable text both give 1, Cycle, as in ConfigAmoeba.
			if (!int.TryParse(oOptions.GetValue("Amoeba-Theme", "1"), NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out nTheme))
			{
				nTheme = 1;
			}
			// The number is cast straight to Presets, so "3" selects the member whose value is 3.
			this.view1.PresetsManager.Preset = (Presets)nTheme;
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
			this.view1 = new ViewAmoeba();
			base.SuspendLayout();
			this.view1.BackColor = Color.Black;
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
			this.BackColor = Color.Black;
			base.ClientSize = new Size(776, 480);
			base.Controls.Add(this.view1);
			base.FormBorderStyle = FormBorderStyle.None;
			base.MinimumSize = new Size(270, 180);
			base.Name = "FormMain";
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "MELSALIO-ScreenSavers-Amoeba";
			base.ResumeLayout(false);
		}

		private IContainer components = null;

		private ViewAmoeba view1;
	}
}
