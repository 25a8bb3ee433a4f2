using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MELSALIO.Classes.Fractals.View;
using MELSALIO.ScreenSavers.Forms;

namespace MELSALIO.ScreenSavers.Fractals
{
	/// <summary>
	/// Main form of the Fractals saver: zooms into one fractal after another. Bare Core names the
	/// older engine copy in this namespace, so the view's engine is named in full.
	/// </summary>
	public class FormMain : BaseForm
	{
		private Random m_oRandom = new Random();

		public FormMain()
		{
			this.InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Focuses the view so key presses reach it. Its KeyDown and MouseDown are routed to
			// the form's handlers in InitializeComponent.
			this.view1.Focus();
			this.StartZoom();
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// The render thread is a foreground thread: left running it keeps the program alive.
			this.view1.Stop();
			base.OnFormClosed(e);
		}

		/// <summary>
		/// A zoom ended: the next one starts.
		/// </summary>
		private void OnViewStopped(object sender, EventArgs e)
		{
			this.StartZoom();
		}

		/// <summary>
		/// Starts a zoom into a Mandelbrot or a Julia set, chosen at random. The Position is new
		/// each time, since the renderer halves the Size of the one it zooms.
		/// </summary>
		private void StartZoom()
		{
			MELSALIO.Classes.Fractals.Core.Renderer oRenderer = null;
			if (m_oRandom.Next(2) == 0)
			{
				oRenderer = new MELSALIO.Classes.Fractals.Core.Mandelbrot();
			}
			else
			{
				oRenderer = new MELSALIO.Classes.Fractals.Core.Julia();
			}
			MELSALIO.Classes.Fractals.Core.Position oPosition = new MELSALIO.Classes.Fractals.Core.Position();
			oRenderer.Create(oPosition);
			this.view1.Start(oRenderer, oPosition, this.GetImageSize());
		}

		/// <summary>
		/// Side of the square image. The view shows it rotated and scaled down to 0.75, so the
		/// side is the view's diagonal over 0.75; it is even, as the renderer fills 2x2 blocks,
		/// and at most 3000, the largest image Image.Create takes.
		/// </summary>
		private int GetImageSize()
		{
			double dDiagonal = Math.Sqrt((double)this.view1.Width * this.view1.Width + (double)this.view1.Height * this.view1.Height);
			int nSize = (int)Math.Ceiling(dDiagonal / 0.75);
			nSize += nSize % 2;
			return Math.Max(2, Math.Min(3000, nSize));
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
			this.view1 = new ZoomView();
			base.SuspendLayout();
			this.view1.Dock = DockStyle.Fill;
			this.view1.Location = new Point(0, 0);
			this.view1.Name = "view1";
			this.view1.Size = new Size(776, 480);
			this.view1.TabIndex = 0;
			this.view1.Text = "view1";
			this.view1.MouseDown += new MouseEventHandler(this.OnMouseDown);
			this.view1.KeyDown += new KeyEventHandler(this.OnKeyDown);
			this.view1.ViewStopped += new EventHandler(this.OnViewStopped);
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(776, 480);
			base.Controls.Add(this.view1);
			base.FormBorderStyle = FormBorderStyle.None;
			base.MinimumSize = new Size(270, 180);
			base.Name = "FormMain";
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "SE-ScreenSavers-Fractals";
			base.ResumeLayout(false);
		}

		private IContainer components = null;

		private ZoomView view1;
	}
}
