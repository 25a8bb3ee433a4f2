using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using MELSALIO.Classes;
using MELSALIO.ScreenSavers.Forms;
using MELSALIO.ScreenSavers.Slideshow.Views;

namespace MELSALIO.ScreenSavers.Slideshow
{
	/// <summary>
	/// Settings panel with the list of slideshow styles and a "Folders..." dialog. The style is
	/// stored under "Slideshow-Style" as the view's style number, the folders under
	/// "Slideshow-Paths" joined by ';'.
	/// </summary>
	public class ConfigSlideshow : MELSALIO.ScreenSavers.Forms.BaseConfig
	{
		/// <summary>The folders, kept between FromOptions, the dialog and ToOptions.</summary>
		private string m_sPaths = "";

		public ConfigSlideshow()
		{
			this.InitializeComponent();
			// Index 0 is the default style, selected here and used by FromOptions when the stored
			// value matches no item.
			this.comboBoxStyle.Items.Add(new ConfigSlideshow.ComboBoxItem("Pictures dropped on a table", ViewSlideshow2DSimpleDrop.c_nStyleSimpleDrop));
			this.comboBoxStyle.Items.Add(new ConfigSlideshow.ComboBoxItem("Pictures sliding along a strip", ViewSlideshow2DSlideHorizontal.c_nStyleSlideHorizontal));
			this.comboBoxStyle.Items.Add(new ConfigSlideshow.ComboBoxItem("3D photo album", ViewSlideshow3DAlbum.c_nStyle3DAlbum));
			this.comboBoxStyle.SelectedIndex = 0;
		}

		public override bool ToOptions(Options oOptions)
		{
			if (oOptions == null)
			{
				return false;
			}
			try
			{
				oOptions.SetValue("Slideshow-Paths", this.m_sPaths);
				if (this.comboBoxStyle.SelectedItem != null)
				{
					ConfigSlideshow.ComboBoxItem comboBoxItem = this.comboBoxStyle.SelectedItem as ConfigSlideshow.ComboBoxItem;
					oOptions.SetValue("Slideshow-Style", comboBoxItem.Style.ToString(NumberFormatInfo.InvariantInfo));
				}
			}
			catch
			{
			}
			return true;
		}

		public override bool FromOptions(Options oOptions)
		{
			if (oOptions == null)
			{
				return false;
			}
			this.m_sPaths = oOptions.GetValue("Slideshow-Paths", "");
			int result = ViewSlideshow2DSimpleDrop.c_nStyleSimpleDrop;
			if (!int.TryParse(oOptions.GetValue("Slideshow-Style", "0"), NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out result))
			{
				result = ViewSlideshow2DSimpleDrop.c_nStyleSimpleDrop;
			}
			// The first item with the stored style is selected. If none matches, the current
			// selection stays.
			for (int i = 0; i < this.comboBoxStyle.Items.Count; i++)
			{
				if ((this.comboBoxStyle.Items[i] as ConfigSlideshow.ComboBoxItem).Style == result)
				{
					this.comboBoxStyle.SelectedIndex = i;
					break;
				}
			}
			return true;
		}

		/// <summary>
		/// Opens the folders dialog on the stored folders; they take the dialog's list however it
		/// is closed.
		/// </summary>
		private void buttonFolders_Click(object sender, EventArgs e)
		{
			try
			{
				this.m_sPaths = FormFolders.Edit(this, this.m_sPaths);
			}
			catch
			{
			}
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
			this.buttonFolders = new System.Windows.Forms.Button();
			this.comboBoxStyle = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			this.buttonFolders.Anchor = (AnchorStyles.Right | AnchorStyles.Top);
			this.buttonFolders.Location = new System.Drawing.Point(149, 25);
			this.buttonFolders.Name = "buttonFolders";
			this.buttonFolders.Size = new System.Drawing.Size(75, 23);
			this.buttonFolders.TabIndex = 2;
			this.buttonFolders.Text = "Folders...";
			this.buttonFolders.UseVisualStyleBackColor = true;
			this.buttonFolders.Click += new System.EventHandler(this.buttonFolders_Click);
			this.comboBoxStyle.Anchor = (AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right);
			this.comboBoxStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxStyle.FormattingEnabled = true;
			this.comboBoxStyle.Location = new System.Drawing.Point(0, 0);
			this.comboBoxStyle.Name = "comboBoxStyle";
			this.comboBoxStyle.Size = new System.Drawing.Size(224, 21);
			this.comboBoxStyle.TabIndex = 1;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.comboBoxStyle);
			base.Controls.Add(this.buttonFolders);
			base.Name = "ConfigSlideshow";
			base.Size = new System.Drawing.Size(224, 54);
			this.ResumeLayout(false);
		}

		private IContainer components = null;

		private Button buttonFolders;

		private ComboBox comboBoxStyle;

		/// <summary>
		/// Pairs the shown text with a style number. ToString gives the text the combo box
		/// displays.
		/// </summary>
		private class ComboBoxItem
		{
			public int Style
			{
				get
				{
					return this.m_nStyle;
				}
			}

			public ComboBoxItem(string sText, int nStyle)
			{
				this.m_nStyle = nStyle;
				this.m_sText = sText;
			}

			public override string ToString()
			{
				return this.m_sText;
			}

			private int m_nStyle = 0;

			private string m_sText = "";
		}
	}
}
