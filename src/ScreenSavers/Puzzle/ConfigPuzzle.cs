using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using MELSALIO.Classes;
using MELSALIO.ScreenSavers.Forms;

namespace MELSALIO.ScreenSavers.Puzzle
{
	/// <summary>
	/// Settings panel with a single style list. The choice is stored under "Puzzle-Style" as 0
	/// (Fall), 1 (Mosaic) or 2 (Swap pairs), which FormMain reads.
	/// </summary>
	public class ConfigPuzzle : MELSALIO.ScreenSavers.Forms.BaseConfig
	{
		public ConfigPuzzle()
		{
			this.InitializeComponent();
			// Index 0 is selected here and is also the fallback that FromOptions uses.
			this.comboBoxStyle.Items.Add(new ConfigPuzzle.ComboBoxItem("Fall", 0));
			this.comboBoxStyle.Items.Add(new ConfigPuzzle.ComboBoxItem("Mosaic", 1));
			this.comboBoxStyle.Items.Add(new ConfigPuzzle.ComboBoxItem("Swap pairs", 2));
			this.comboBoxStyle.SelectedIndex = 0;
		}

		public override bool ToOptions(Options oOptions)
		{
			if (oOptions == null)
			{
				return false;
			}
			if (this.comboBoxStyle.SelectedItem != null)
			{
				ConfigPuzzle.ComboBoxItem comboBoxItem = this.comboBoxStyle.SelectedItem as ConfigPuzzle.ComboBoxItem;
				oOptions.SetValue("Puzzle-Style", comboBoxItem.Style.ToString(NumberFormatInfo.InvariantInfo));
			}
			return true;
		}

		public override bool FromOptions(Options oOptions)
		{
			if (oOptions == null)
			{
				return false;
			}
			int nStyle = 0;
			// A missing key and unparsable text both end up as style 0.
			if (!int.TryParse(oOptions.GetValue("Puzzle-Style", "0"), NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out nStyle))
			{
				nStyle = 0;
			}
			// The item whose Style equals the stored value is selected. If none matches, the
			// current selection stays.
			for (int i = 0; i < this.comboBoxStyle.Items.Count; i++)
			{
				if ((this.comboBoxStyle.Items[i] as ConfigPuzzle.ComboBoxItem).Style == nStyle)
				{
					this.comboBoxStyle.SelectedIndex = i;
					break;
				}
			}
			// Guarantees a selection so ToOptions always has an item to write.
			if (this.comboBoxStyle.SelectedIndex < 0)
			{
				this.comboBoxStyle.SelectedIndex = 0;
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
			this.comboBoxStyle = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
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
			base.Name = "ConfigPuzzle";
			base.Size = new System.Drawing.Size(224, 54);
			this.ResumeLayout(false);
		}

		private IContainer components = null;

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
