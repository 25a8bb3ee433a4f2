using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MELSALIO.Classes;
using MELSALIO.ScreenSavers.Forms;
using MELSALIO.ScreenSavers.Kaleidoscope.Classes;

namespace MELSALIO.ScreenSavers.Kaleidoscope.Config
{
	/// <summary>
	/// Settings panel with the list of picture sets and a "Folders..." dialog for the folders of
	/// the "pictures from folders" set. Both are stored in the Options section "Kaleidoscope"
	/// through ColorSettings, which FormMain reads.
	/// </summary>
	public class ConfigKaleidoscope : BaseConfig
	{
		/// <summary>
		/// Holds the stored folders between FromOptions and ToOptions; the set is taken from the
		/// list when writing.
		/// </summary>
		private ColorSettings m_oPreset = new ColorSettings();

		public ConfigKaleidoscope()
		{
			this.InitializeComponent();
			// Index 0 is the default set, selected here and used by FromOptions when the stored
			// value matches no item.
			this.comboBoxImages.Items.Add(new ConfigKaleidoscope.ComboBoxItem("Built-in pictures", ColorSettings.c_nSet1));
			this.comboBoxImages.Items.Add(new ConfigKaleidoscope.ComboBoxItem("Built-in icons", ColorSettings.c_nSet2));
			this.comboBoxImages.Items.Add(new ConfigKaleidoscope.ComboBoxItem("Pictures from folders", ColorSettings.c_nCustomImages));
			this.comboBoxImages.SelectedIndex = 0;
		}

		public override bool ToOptions(Options oOptions)
		{
			if (oOptions == null)
			{
				return false;
			}
			try
			{
				if (this.comboBoxImages.SelectedItem != null)
				{
					this.m_oPreset.ImagesSet = (this.comboBoxImages.SelectedItem as ConfigKaleidoscope.ComboBoxItem).ImagesSet;
					this.m_oPreset.ToOptions(oOptions.GetOptions("Kaleidoscope"));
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
			try
			{
				this.m_oPreset.FromOptions(oOptions.GetOptions("Kaleidoscope"));
				// The first item with the stored set is selected. If none matches, the current
				// selection stays.
				for (int i = 0; i < this.comboBoxImages.Items.Count; i++)
				{
					if ((this.comboBoxImages.Items[i] as ConfigKaleidoscope.ComboBoxItem).ImagesSet == this.m_oPreset.ImagesSet)
					{
						this.comboBoxImages.SelectedIndex = i;
						break;
					}
				}
			}
			catch
			{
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
				this.m_oPreset.PathsImages = FormFolders.Edit(this, this.m_oPreset.PathsImages);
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
			this.comboBoxImages = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			this.buttonFolders.Anchor = (AnchorStyles.Right | AnchorStyles.Top);
			this.buttonFolders.Location = new System.Drawing.Point(149, 25);
			this.buttonFolders.Name = "buttonFolders";
			this.buttonFolders.Size = new System.Drawing.Size(75, 23);
			this.buttonFolders.TabIndex = 2;
			this.buttonFolders.Text = "Folders...";
			this.buttonFolders.UseVisualStyleBackColor = true;
			this.buttonFolders.Click += new System.EventHandler(this.buttonFolders_Click);
			this.comboBoxImages.Anchor = (AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right);
			this.comboBoxImages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxImages.FormattingEnabled = true;
			this.comboBoxImages.Location = new System.Drawing.Point(0, 0);
			this.comboBoxImages.Name = "comboBoxImages";
			this.comboBoxImages.Size = new System.Drawing.Size(224, 21);
			this.comboBoxImages.TabIndex = 1;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.comboBoxImages);
			base.Controls.Add(this.buttonFolders);
			base.Name = "ConfigKaleidoscope";
			base.Size = new System.Drawing.Size(224, 54);
			this.ResumeLayout(false);
		}

		private IContainer components = null;

		private Button buttonFolders;

		private ComboBox comboBoxImages;

		/// <summary>
		/// Pairs the shown text with a ColorSettings picture set. ToString gives the text the
		/// combo box displays.
		/// </summary>
		private class ComboBoxItem
		{
			public int ImagesSet
			{
				get
				{
					return this.m_nImagesSet;
				}
			}

			public ComboBoxItem(string sText, int nImagesSet)
			{
				this.m_nImagesSet = nImagesSet;
				this.m_sText = sText;
			}

			public override string ToString()
			{
				return this.m_sText;
			}

			private int m_nImagesSet = ColorSettings.c_nSet1;

			private string m_sText = "";
		}
	}
}
