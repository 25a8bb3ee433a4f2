using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MELSALIO.Classes;
using MELSALIO.ScreenSavers.Forms;
using MELSALIO.ScreenSavers.Snowflakes.Classes;


namespace MELSALIO.ScreenSavers.Snowflakes.Config
{
	/// <summary>
	/// Settings panel for the snowfall: a list of named presets. The chosen preset is stored in
	/// the Options section "Snowflakes", which Snowflakes.FormMain reads.
	/// </summary>
	public class ConfigSnowflakes : BaseConfig
	{
		public ConfigSnowflakes()
		{
			this.InitializeComponent();
			// Item 0 is the "current settings" slot that FromOptions loads the saved values into.
			// The other items are fixed presets that are only read, so new presets must go after
			// it.
			this.comboBoxPreset.Items.Add(new ConfigSnowflakes.ComboBoxItem("[Current settings]", new ColorSettings()));
			this.comboBoxPreset.Items.Add(new ConfigSnowflakes.ComboBoxItem("Night", new ColorSettings(Color.Black, Color.FromArgb(192, Color.White), "Microsoft Sans Serif")));
			this.comboBoxPreset.Items.Add(new ConfigSnowflakes.ComboBoxItem("Winter sky", new ColorSettings(Color.Black, Color.FromArgb(0, 72, 145), Color.FromArgb(192, Color.White), "Microsoft Sans Serif")));
			this.comboBoxPreset.Items.Add(new ConfigSnowflakes.ComboBoxItem("Midnight blue", new ColorSettings(Color.FromArgb(0, 0, 64), Color.FromArgb(192, Color.White), "Verdana")));
			this.comboBoxPreset.Items.Add(new ConfigSnowflakes.ComboBoxItem("Evening", new ColorSettings(Color.FromArgb(0, 0, 64), Color.FromArgb(128, 48, 0), Color.FromArgb(192, Color.White), "Georgia")));
			this.comboBoxPreset.Items.Add(new ConfigSnowflakes.ComboBoxItem("Forest night", new ColorSettings(Color.FromArgb(0, 48, 0), Color.Black, Color.FromArgb(192, Color.White), "Verdana")));
			// Starts on slot 0, which holds the parameterless ColorSettings until FromOptions
			// runs.
			this.comboBoxPreset.SelectedIndex = 0;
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
					// FromOptions and Snowflakes.FormMain read the same section.
					Options oSnowflakes = oOptions.GetOptions("Snowflakes");
					ConfigSnowflakes.ComboBoxItem comboBoxItem = this.comboBoxPreset.SelectedItem as ConfigSnowflakes.ComboBoxItem;
					// Writes whichever preset is selected, fixed or slot 0, into the stored
					// section. Exceptions are swallowed, and true is still returned.
					comboBoxItem.Preset.ToOptions(oSnowflakes);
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
				Options oSnowflakes = oOptions.GetOptions("Snowflakes");
				// Saved values are loaded into slot 0, not matched against the named presets, so
				// the list always reopens on "[Current settings]".
				ColorSettings oPreset = ((ConfigSnowflakes.ComboBoxItem)this.comboBoxPreset.Items[0]).Preset;
				oPreset.FromOptions(oSnowflakes);
				this.comboBoxPreset.SelectedIndex = 0;
			}
			catch
			{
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
			this.comboBoxPreset = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			this.comboBoxPreset.Anchor = (AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right);
			this.comboBoxPreset.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPreset.FormattingEnabled = true;
			this.comboBoxPreset.Location = new System.Drawing.Point(0, 0);
			this.comboBoxPreset.Name = "comboBoxPreset";
			this.comboBoxPreset.Size = new System.Drawing.Size(224, 21);
			this.comboBoxPreset.TabIndex = 1;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.comboBoxPreset);
			base.Name = "ConfigSnowflakes";
			base.Size = new System.Drawing.Size(224, 54);
			this.ResumeLayout(false);
		}

		private IContainer components = null;

		private ComboBox comboBoxPreset;

		/// <summary>
		/// Pairs the shown text with a ColorSettings. ToString gives the text the combo box
		/// displays.
		/// </summary>
		private class ComboBoxItem
		{
			public ColorSettings Preset
			{
				get
				{
					return this.m_oPreset;
				}
			}

			public ComboBoxItem(string sText, ColorSettings oPreset)
			{
				this.m_oPreset = oPreset;
				this.m_sText = sText;
			}

			public override string ToString()
			{
				return this.m_sText;
			}

			private ColorSettings m_oPreset = new ColorSettings();

			private string m_sText = "";
		}
	}
}
