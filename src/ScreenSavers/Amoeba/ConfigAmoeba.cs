/*
 * Lets the user pick one Amoeba theme from a drop-down list and stores the choice as a whole
 * number under the "Amoeba-Theme" key. Each list item pairs a label with a Presets value cast to
 * int. FromOptions turns the stored number back into a selection, and ToOptions writes the
 * selected item's number out again.
 */
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using MELSALIO.Classes;
using MELSALIO.ScreenSavers.Amoeba.Classes;
using MELSALIO.ScreenSavers.Forms;

namespace MELSALIO.ScreenSavers.Amoeba
{
	public class ConfigAmoeba : MELSALIO.ScreenSavers.Forms.BaseConfig
	{
		public ConfigAmoeba()
		{
			this.InitializeComponent();
			// The loop-all entry goes in first, so the SelectedIndex of 0 set below makes it the
			// default until FromOptions picks another item.
			this.comboBoxTheme.Items.Add(new ConfigAmoeba.ComboBoxItem("[Loop all themes]", Presets.Cycle));
			this.comboBoxTheme.Items.Add(new ConfigAmoeba.ComboBoxItem("Devil Fish", Presets.DevilFish));
			this.comboBoxTheme.Items.Add(new ConfigAmoeba.ComboBoxItem("Sparkler", Presets.HotStar));
			this.comboBoxTheme.Items.Add(new ConfigAmoeba.ComboBoxItem("Under Water", Presets.UnderWater));
			this.comboBoxTheme.Items.Add(new ConfigAmoeba.ComboBoxItem("Furies", Presets.Furies));
			this.comboBoxTheme.Items.Add(new ConfigAmoeba.ComboBoxItem("Rainbow", Presets.Rainbow));
			this.comboBoxTheme.Items.Add(new ConfigAmoeba.ComboBoxItem("Binary", Presets.Binary));
			this.comboBoxTheme.Items.Add(new ConfigAmoeba.ComboBoxItem("Three Colors", Presets.ThreeColors));
			this.comboBoxTheme.Items.Add(new ConfigAmoeba.ComboBoxItem("Hole", Presets.Hole));
			this.comboBoxTheme.SelectedIndex = 0;
		}

		public override bool ToOptions(Options oOptions)
		{
			if (oOptions == null)
			{
				return false;
			}
			try
			{
				if (this.comboBoxTheme.SelectedItem != null)
				{
					ConfigAmoeba.ComboBoxItem comboBoxItem = this.comboBoxTheme.SelectedItem as ConfigAmoeba.ComboBoxItem;
					// The number is written as invariant-culture text so that FromOptions can
					// parse it back in any locale.
					oOptions.SetValue("Amoeba-Theme", comboBoxItem.Theme.ToString(NumberFormatInfo.InvariantInfo));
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
			int result = 1;
			// If the key is missing, the text defaults to "1". If the text isn't an integer, for
			// example "abc", the result is also 1.
			if (!int.TryParse(oOptions.GetValue("Amoeba-Theme", "1"), NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out result))
			{
				result = 1;
			}
			// Finds the first item whose Theme equals the stored number. If no item matches, the
			// loop changes nothing and the earlier selection stays.
			for (int i = 0; i < this.comboBoxTheme.Items.Count; i++)
			{
				if ((this.comboBoxTheme.Items[i] as ConfigAmoeba.ComboBoxItem).Theme == result)
				{
					this.comboBoxTheme.SelectedIndex = i;
					break;
				}
			}
			// Catches a selection that is still empty and falls back to the first item.
			if (this.comboBoxTheme.SelectedIndex < 0)
			{
				this.comboBoxTheme.SelectedIndex = 0;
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
			this.comboBoxTheme = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			this.comboBoxTheme.Anchor = (AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right);
			this.comboBoxTheme.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTheme.FormattingEnabled = true;
			this.comboBoxTheme.Location = new System.Drawing.Point(0, 0);
			this.comboBoxTheme.Name = "comboBoxTheme";
			this.comboBoxTheme.Size = new System.Drawing.Size(224, 21);
			this.comboBoxTheme.TabIndex = 1;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.comboBoxTheme);
			base.Name = "ConfigAmoeba";
			base.Size = new System.Drawing.Size(224, 54);
			this.ResumeLayout(false);
		}

		private IContainer components = null;

		private ComboBox comboBoxTheme;

		private class ComboBoxItem
		{
			public int Theme
			{
				get
				{
					return this.m_nTheme;
				}
			}

			public string Text
			{
				get
				{
					return this.m_sText;
				}
			}

			public ComboBoxItem(string sText, Presets ePreset)
			{
				// The enum is kept as its integer value, which is the form compared in FromOptions
				// and saved in ToOptions. The field default of 1 is always overwritten here.
				this.m_nTheme = (int)ePreset;
				this.m_sText = sText;
			}

			/// <summary>
			/// The ComboBox shows each item's ToString, so this label is the visible text.
			/// </summary>
			public override string ToString()
			{
				return this.m_sText;
			}

			private int m_nTheme = 1;

			private string m_sText = "";
		}
	}
}
