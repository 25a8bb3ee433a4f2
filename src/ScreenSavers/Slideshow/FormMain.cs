using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using MELSALIO.Classes;
using MELSALIO.ScreenSavers.Forms;
using MELSALIO.ScreenSavers.Slideshow.Classes;
using MELSALIO.ScreenSavers.Slideshow.Views;

namespace MELSALIO.ScreenSavers.Slideshow
{
	/// <summary>
	/// The slideshow. FromOptions creates the view that "Slideshow-Style" names and hands it the
	/// folders of "Slideshow-Paths" (joined by ';').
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
			this.view1.Focus();
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// The image loader is a foreground thread: without Stop the program would not end.
			this.m_oImages.Stop();
			base.OnFormClosed(e);
		}

		public override bool FromOptions(Options oOptions)
		{
			int nStyle = ViewSlideshow2DSimpleDrop.c_nStyleSimpleDrop;
			// A missing key and unparsable text both give the simple drop; so does any other
			// number, through the last else below.
			if (!int.TryParse(oOptions.GetValue("Slideshow-Style", "0"), NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out nStyle))
			{
				nStyle = ViewSlideshow2DSimpleDrop.c_nStyleSimpleDrop;
			}

			if (nStyle == ViewSlideshow2DSlideHorizontal.c_nStyleSlideHorizontal)
			{
				ViewSlideshow2DSlideHorizontal oView = new ViewSlideshow2DSlideHorizontal();
				this.m_oImages = oView.Images;
				this.view1 = oView;
			}
			else if (nStyle == ViewSlideshow3DAlbum.c_nStyle3DAlbum)
			{
				ViewSlideshow3DAlbum oView = new ViewSlideshow3DAlbum();
				this.m_oImages = oView.Images;
				this.view1 = oView;
			}
			else
			{
				ViewSlideshow2DSimpleDrop oView = new ViewSlideshow2DSimpleDrop();
				this.m_oImages = oView.Images;
				this.view1 = oView;
			}

			base.SuspendLayout();
			this.view1.Dock = DockStyle.Fill;
			this.view1.Location = new Point(0, 0);
			this.view1.Name = "view1";
			this.view1.Size = base.ClientSize;
			this.view1.TabIndex = 0;
			this.view1.Text = "view1";
			this.view1.MouseDown += new MouseEventHandler(this.OnMouseDown);
			this.view1.KeyDown += new KeyEventHandler(this.OnKeyDown);
			base.Controls.Add(this.view1);
			base.ResumeLayout(false);

			this.m_oImages.AddFromFolder(oOptions.GetValue("Slideshow-Paths", ""));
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
			this.BackColor = Color.Black;
			base.ClientSize = new Size(776, 480);
			base.FormBorderStyle = FormBorderStyle.None;
			base.MinimumSize = new Size(270, 180);
			base.Name = "FormMain";
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "MELSALIO-ScreenSavers-Slideshow";
			base.ResumeLayout(false);
		}

		private IContainer components = null;

		/// <summary>The view of the chosen style, created in FromOptions.</summary>
		private Control view1;

		/// <summary>The view's image manager.</summary>
		private ImageManager m_oImages;
	}
}
