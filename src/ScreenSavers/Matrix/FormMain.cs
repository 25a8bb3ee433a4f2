using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using MELSALIO.Classes;
using MELSALIO.ScreenSavers.Forms;

namespace MELSALIO.ScreenSavers.Matrix
{
	/// <summary>
	/// The letter rain. FromOptions reads the camera preset from "Matrix-Preset" (the int of
	/// ViewMatrix.Presets) and the colour from "Matrix-Color" (Color.ToArgb; 0 keeps the default
	/// green).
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
			// Focuses the view so its KeyDown, which is wired to the form's handler, receives key
			// presses.
			this.view1.Focus();
		}

		public override bool FromOptions(Options oOptions)
		{
			if (oOptions == null)
			{
				return false;
			}
			// A missing, unparsable or unknown preset keeps the view's own (Surface).
			int nPreset;
			if (int.TryParse(oOptions.GetValue("Matrix-Preset", "5"), NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out nPreset)
				&& Enum.IsDefined(typeof(ViewMatrix.Presets), nPreset))
			{
				this.view1.CameraPreset = (ViewMatrix.Presets)nPreset;
			}
			// A missing or unparsable colour counts as 0, whose alpha below 8 keeps the default
			// colours.
			int nColor;
			if (!int.TryParse(oOptions.GetValue("Matrix-Color", "0"), NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out nColor))
			{
				nColor = 0;
			}
			this.view1.MainColor = Color.FromArgb(nColor);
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
			this.view1 = new ViewMatrix();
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
			this.Text = "MELSALIO-ScreenSavers-Matrix";
			base.ResumeLayout(false);
		}

		private IContainer components = null;

		private ViewMatrix view1;
	}
}
