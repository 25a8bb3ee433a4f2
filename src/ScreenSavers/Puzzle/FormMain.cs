using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using MELSALIO.Classes;
using MELSALIO.ScreenSavers.Forms;
using MELSALIO.ScreenSavers.Puzzle.Views;

namespace MELSALIO.ScreenSavers.Puzzle
{
	/// <summary>
	/// Main form of the puzzle saver. The view is chosen by "Puzzle-Style" and created in
	/// FromOptions, before the window opens, so it takes its picture of the screen when its handle
	/// is created with the window's.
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
			// Focuses the view so key presses reach it. Its KeyDown and MouseDown are routed to
			// the form's handlers in FromOptions.
			this.view1.Focus();
		}

		public override bool FromOptions(Options oOptions)
		{
			// 0 Fall, 1 Mosaic, 2 Swap pairs. A missing key, unparsable text and any other number
			// give Fall.
			int nStyle = 0;
			if (oOptions != null)
			{
				int.TryParse(oOptions.GetValue("Puzzle-Style", "0"), NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out nStyle);
			}
			if (nStyle == 1)
			{
				this.view1 = new ViewPuzzleMosaic();
			}
			else if (nStyle == 2)
			{
				this.view1 = new ViewPuzzleSwapPair();
			}
			else
			{
				this.view1 = new ViewPuzzleFall();
			}
			base.SuspendLayout();
			this.view1.Dock = DockStyle.Fill;
			this.view1.Location = new Point(0, 0);
			this.view1.Name = "view1";
			this.view1.Size = new Size(776, 480);
			this.view1.TabIndex = 0;
			this.view1.Text = "view1";
			this.view1.MouseDown += new MouseEventHandler(this.OnMouseDown);
			this.view1.KeyDown += new KeyEventHandler(this.OnKeyDown);
			base.Controls.Add(this.view1);
			base.ResumeLayout(false);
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
			base.SuspendLayout();
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(776, 480);
			base.FormBorderStyle = FormBorderStyle.None;
			base.MinimumSize = new Size(270, 180);
			base.Name = "FormMain";
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "SE-ScreenSavers-Puzzle";
			base.ResumeLayout(false);
		}

		private IContainer components = null;

		private ViewPuzzleBackImage view1;
	}
}
