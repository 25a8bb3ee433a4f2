/*
 * Borderless form hosting a docked clock view that fills it. The FullScreen setter switches
 * between a sizable window and a topmost window covering the first screen with the cursor hidden.
 * In full-screen mode any mouse press or key press on the view closes the form.
 */
using System;
using System.Windows.Forms;
using MELSALIO.Classes.Fractals.Core;

namespace MELSALIO.ScreenSavers.Clocks
{
	/// <summary>
	/// Main form for Clock screensaver
	/// </summary>
	public class FormMain : System.Windows.Forms.Form
	{
		#region designer
		private System.ComponentModel.IContainer components = null;
		private MELSALIO.Classes.Clocks.View.View view1;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">True if managed resources should be disposed</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
			this.view1 = new MELSALIO.Classes.Clocks.View.View();
			this.SuspendLayout();
			// 
			// view1
			// 
			this.view1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.view1.Location = new System.Drawing.Point(0, 0);
			this.view1.Name = "view1";
			this.view1.Size = new System.Drawing.Size(776, 480);
			this.view1.TabIndex = 0;
			this.view1.Text = "view1";
			this.view1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.view1_MouseDown);
			this.view1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.view1_KeyDown);
			// 
			// FormMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(776, 480);
			this.Controls.Add(this.view1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(270, 180);
			this.Name = "FormMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "MELSALIO-ScreenSavers-Clock";
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.ResumeLayout(false);
		}
		#endregion

		#region full screen
		/// <summary>
		/// Defaults to true, so the close-on-input handlers are active even if FullScreen is never
		/// set.
		/// </summary>
		private bool m_bFullScreen = true;
		/// <summary>
		/// Set to true for full screen support (screensaver),
		/// false for normal view
		/// </summary>
		public bool FullScreen
		{
			set
			{
				m_bFullScreen = value;
				if (!m_bFullScreen)
				{
					FormBorderStyle = FormBorderStyle.Sizable;
					MaximizeBox = true;
					MinimizeBox = true;
					ControlBox = true;
				}
				else
				{
					//full screen
					FormBorderStyle = FormBorderStyle.None;
					MaximizeBox = false;
					MinimizeBox = false;
					ControlBox = false;
					// TopMost keeps the window above others, and the bounds cover only the first
					// entry of Screen.AllScreens.
					TopMost = true;
					//configure cursor
					Cursor.Hide();
					//set location
					Bounds = Screen.AllScreens[0].Bounds;
				}
			}
		}
		#endregion

		#region constructors and destructors
		/// <summary>
		/// Constructor
		/// </summary>
		public FormMain()
		{
			InitializeComponent();
		}
		#endregion

		#region events
		private void FormMain_Load(object sender, System.EventArgs e)
		{
			// The view receives focus so that keystrokes reach its KeyDown handler, the only key
			// handler shown on this form.
			view1.Focus();
		}

		//Full screen mode handling
		private void view1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_bFullScreen)
			{
				Close();
			}
		}

		private void view1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (m_bFullScreen)
			{
				Close();
			}
		}
		#endregion
	}
}
