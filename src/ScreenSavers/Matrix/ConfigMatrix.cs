using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using MELSALIO.Classes;
using MELSALIO.ScreenSavers.Forms;
using MELSALIO.ScreenSavers.Matrix.Controls;

namespace MELSALIO.ScreenSavers.Matrix
{
	/// <summary>
	/// Settings panel with the camera preset list and the letter colour. The preset is stored under
	/// "Matrix-Preset" as the integer value of a ViewMatrix.Presets member, the colour under
	/// "Matrix-Color" as Color.ToArgb (0 for the default colours).
	/// </summary>
	public class ConfigMatrix : MELSALIO.ScreenSavers.Forms.BaseConfig
	{
		public ConfigMatrix()
		{
			this.InitializeComponent();
			this.comboBoxPreset.Items.Add(new ConfigMatrix.ComboBoxItem("Slow motion", ViewMatrix.Presets.SlowMotion));
			this.comboBoxPreset.Items.Add(new ConfigMatrix.ComboBoxItem("Rotate up and down", ViewMatrix.Presets.RotateYZ));
			this.comboBoxPreset.Items.Add(new ConfigMatrix.ComboBoxItem("Rotate sideways", ViewMatrix.Presets.RotateXY));
			this.comboBoxPreset.Items.Add(new ConfigMatrix.ComboBoxItem("Rain", ViewMatrix.Presets.Rain));
			this.comboBoxPreset.Items.Add(new ConfigMatrix.ComboBoxItem("Surface", ViewMatrix.Presets.Surface));
			// Surface, the view's own default, is also the fallback that FromOptions uses.
			this.comboBoxPreset.SelectedIndex = 4;
		}

		public override bool ToOptions(Options oOptions)
		{
			if (oOptions == null)
			{
				return false;
			}
			try
			{
				if (this.comboBoxPreset.SelectedItem != null)
				{
					ConfigMatrix.ComboBoxItem comboBoxItem = this.comboBoxPreset.SelectedItem as ConfigMatrix.ComboBoxItem;
					oOptions.SetValue("Matrix-Preset", comboBoxItem.Preset.ToString(NumberFormatInfo.InvariantInfo));
				}
				// An unchosen colour (Color.Empty) writes 0, which keeps the default colours.
				oOptions.SetValue("Matrix-Color", this.colorPicker.SelectedColor.ToArgb().ToString(NumberFormatInfo.InvariantInfo));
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
			int nPreset = 5;
			if (!int.TryParse(oOptions.GetValue("Matrix-Preset", "5"), NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out nPreset))
			{
				nPreset = 5;
			}
			// The first item whose Preset equals the stored value is selected. If none matches, the
			// current selection stays.
			for (int i = 0; i < this.comboBoxPreset.Items.Count; i++)
			{
				if ((this.comboBoxPreset.Items[i] as ConfigMatrix.ComboBoxItem).Preset == nPreset)
				{
					this.comboBoxPreset.SelectedIndex = i;
					break;
				}
			}
			int nColor = 0;
			if (!int.TryParse(oOptions.GetValue("Matrix-Color", "0"), NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out nColor))
			{
				nColor = 0;
			}
			this.colorPicker.SelectedColor = Color.FromArgb(nColor);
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
			this.comboBoxPreset = new System.Windows.Forms.ComboBox();
			this.colorPicker = new MELSALIO.ScreenSavers.Matrix.Controls.ColorPicker();
			this.labelColor = new System.Windows.Forms.Label();
			this.SuspendLayout();
			this.comboBoxPreset.Anchor = (AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right);
			this.comboBoxPreset.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPreset.FormattingEnabled = true;
			this.comboBoxPreset.Location = new System.Drawing.Point(0, 0);
			this.comboBoxPreset.Name = "comboBoxPreset";
			this.comboBoxPreset.Size = new System.Drawing.Size(224, 21);
			this.comboBoxPreset.TabIndex = 1;
			this.colorPicker.Location = new System.Drawing.Point(0, 27);
			this.colorPicker.Name = "colorPicker";
			this.colorPicker.Size = new System.Drawing.Size(24, 24);
			this.colorPicker.TabIndex = 2;
			this.labelColor.AutoSize = true;
			this.labelColor.Location = new System.Drawing.Point(30, 32);
			this.labelColor.Name = "labelColor";
			this.labelColor.Size = new System.Drawing.Size(71, 13);
			this.labelColor.TabIndex = 3;
			this.labelColor.Text = "Letter colour";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.labelColor);
			base.Controls.Add(this.colorPicker);
			base.Controls.Add(this.comboBoxPreset);
			base.Name = "ConfigMatrix";
			base.Size = new System.Drawing.Size(224, 54);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private IContainer components = null;

		private ComboBox comboBoxPreset;

		private ColorPicker colorPicker;

		private Label labelColor;

		/// <summary>
		/// Pairs the shown text with a ViewMatrix.Presets value kept as an int. ToString gives the
		/// text the combo box displays.
		/// </summary>
		private class ComboBoxItem
		{
			public int Preset
			{
				get
				{
					return this.m_nPreset;
				}
			}

			public ComboBoxItem(string sText, ViewMatrix.Presets ePreset)
			{
				this.m_nPreset = (int)ePreset;
				this.m_sText = sText;
			}

			public override string ToString()
			{
				return this.m_sText;
			}

			private int m_nPreset = 5;

			private string m_sText = "";
		}
	}
}
