/*
 * Shows a drop-down of named clock color and font presets and saves the chosen one under the
 * Clock/DigitalSimple options branch. Item 0 is a working slot: FromOptions loads the stored
 * settings into it, and the Advanced dialog copies its edited values into it. Both then select
 * item 0, so a later ToOptions writes those values back rather than a built-in preset. Every list
 * entry is a ComboBoxItem, which is what lets the handlers cast items without checks.
 */
using System;
using System.Windows.Forms;
using MELSALIO.ScreenSavers.Clocks.DigitalSimple.Classes;

namespace MELSALIO.ScreenSavers.Clocks.DigitalSimple.Config {
	public partial class ConfigClockDigitalSimple : MELSALIO.ScreenSavers.Forms.BaseConfig {
		/// <summary>
		/// InitializeComponent must run first because it creates comboBoxPreset, which every
		/// following line fills. Item 0 starts from a default ColorSettings and only holds real
		/// values once FromOptions or the Advanced dialog has filled it.
		/// </summary>
		public ConfigClockDigitalSimple() {
			InitializeComponent();

			// Add a couple presets
			this.comboBoxPreset.Items.Add(new ComboBoxItem("[Current settings]",
				new ColorSettings()));

			// The list order is the display order. Index 0 must stay the working slot because
			// FromOptions and buttonAdvanced_Click address Items[0] directly. Each preset passes
			// two colors and a gradient mode twice, then a font family name.
			this.comboBoxPreset.Items.Add(new ComboBoxItem("Black-White",
				new ColorSettings(System.Drawing.Color.FromArgb(255, 0, 0, 0),
					System.Drawing.Color.FromArgb(255, 0, 0, 0),
					System.Drawing.Drawing2D.LinearGradientMode.Vertical,
					System.Drawing.Color.FromArgb(255, 255, 255, 255),
					System.Drawing.Color.FromArgb(255, 225, 225, 225),
					System.Drawing.Drawing2D.LinearGradientMode.Vertical,
					"Microsoft Sans Serif")));
			this.comboBoxPreset.Items.Add(new ComboBoxItem("Digital",
				new ColorSettings(System.Drawing.Color.FromArgb(255, 64, 64, 64),
					System.Drawing.Color.FromArgb(255, 0, 0, 0),
					System.Drawing.Drawing2D.LinearGradientMode.Vertical,
					System.Drawing.Color.FromArgb(255, 0, 255, 0),
					System.Drawing.Color.FromArgb(255, 255, 255, 255),
					System.Drawing.Drawing2D.LinearGradientMode.Vertical,
					"Crystal")));
			// FromArgb takes alpha first, so an alpha of 192 here, as in several presets below,
			// gives partly see-through colors.
			this.comboBoxPreset.Items.Add(new ComboBoxItem("Grayscale",
				new ColorSettings(System.Drawing.Color.FromArgb(192, 255, 255, 255),
					System.Drawing.Color.FromArgb(192, 0, 0, 0),
					System.Drawing.Drawing2D.LinearGradientMode.Vertical,
					System.Drawing.Color.FromArgb(255, 0, 0, 0),
					System.Drawing.Color.FromArgb(255, 225, 225, 225),
					System.Drawing.Drawing2D.LinearGradientMode.Vertical,
					"Microsoft Sans Serif")));
			this.comboBoxPreset.Items.Add(new ComboBoxItem("Alice Wonderland",
				new ColorSettings(System.Drawing.Color.FromArgb(255, 217, 0, 0),
					System.Drawing.Color.FromArgb(255, 255, 255, 0),
					System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal,
					System.Drawing.Color.FromArgb(255, 128, 255, 0),
					System.Drawing.Color.FromArgb(255, 128, 255, 255),
					System.Drawing.Drawing2D.LinearGradientMode.Vertical,
					"Curlz MT")));
			this.comboBoxPreset.Items.Add(new ComboBoxItem("Sea Blue",
				new ColorSettings(System.Drawing.Color.FromArgb(200, 128, 255, 128),
					System.Drawing.Color.FromArgb(200, 128, 128, 255),
					System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal,
					System.Drawing.Color.FromArgb(200, 0, 0, 255),
					System.Drawing.Color.FromArgb(200, 0, 0, 0),
					System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal,
					"Microsoft Sans Serif")));
			this.comboBoxPreset.Items.Add(new ComboBoxItem("Turquoise",
				new ColorSettings(System.Drawing.Color.FromArgb(164, 0, 128, 128),
					System.Drawing.Color.FromArgb(220, 0, 62, 62),
					System.Drawing.Drawing2D.LinearGradientMode.Vertical,
					System.Drawing.Color.FromArgb(255, 255, 255, 255),
					System.Drawing.Color.FromArgb(192, 128, 225, 225),
					System.Drawing.Drawing2D.LinearGradientMode.Vertical,
					"Arial Black")));
			this.comboBoxPreset.Items.Add(new ComboBoxItem("Transparent Dark",
				new ColorSettings(System.Drawing.Color.FromArgb(164, 16, 16, 16),
					System.Drawing.Color.FromArgb(220, 0, 0, 0),
					System.Drawing.Drawing2D.LinearGradientMode.Vertical,
					System.Drawing.Color.FromArgb(255, 255, 255, 255),
					System.Drawing.Color.FromArgb(192, 225, 225, 225),
					System.Drawing.Drawing2D.LinearGradientMode.Vertical,
					"Microsoft Sans Serif")));
			this.comboBoxPreset.Items.Add(new ComboBoxItem("Moonlight",
				new ColorSettings(System.Drawing.Color.FromArgb(250, 0, 0, 38),
					System.Drawing.Color.FromArgb(250, 0, 0, 48),
					System.Drawing.Drawing2D.LinearGradientMode.Vertical,
					System.Drawing.Color.FromArgb(250, 255, 255, 210),
					System.Drawing.Color.FromArgb(240, 255, 255, 128),
					System.Drawing.Drawing2D.LinearGradientMode.Vertical,
					"Kristen ITC")));
			this.comboBoxPreset.Items.Add(new ComboBoxItem("White Georgia",
				new ColorSettings(System.Drawing.Color.FromArgb(200, 225, 225, 225),
					System.Drawing.Color.FromArgb(255, 255, 255, 255),
					System.Drawing.Drawing2D.LinearGradientMode.Vertical,
					System.Drawing.Color.FromArgb(255, 128, 128, 128),
					System.Drawing.Color.FromArgb(255, 0, 0, 0),
					System.Drawing.Drawing2D.LinearGradientMode.Vertical,
					"Georgia")));

			// Unlike the other presets, this one uses Horizontal for both gradients.
			this.comboBoxPreset.Items.Add(new ComboBoxItem("Techno",
				new ColorSettings(System.Drawing.Color.FromArgb(255, 0, 0, 64),
					System.Drawing.Color.FromArgb(255, 0, 0, 0),
					System.Drawing.Drawing2D.LinearGradientMode.Horizontal,
					System.Drawing.Color.FromArgb(255, 255, 255, 128),
					System.Drawing.Color.FromArgb(255, 255, 255, 255),
					System.Drawing.Drawing2D.LinearGradientMode.Horizontal,
					"Techno")));
			this.comboBoxPreset.Items.Add(new ComboBoxItem("Hobbit",
				new ColorSettings(System.Drawing.Color.FromArgb(250, 0, 128, 64),
					System.Drawing.Color.FromArgb(250, 128, 255, 128),
					System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal,
					System.Drawing.Color.FromArgb(255, 0, 64, 0),
					System.Drawing.Color.FromArgb(255, 0, 192, 0),
					System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal,
					"Jokerman")));

			// set default
			this.comboBoxPreset.SelectedIndex = 0;
		}

		// Inner class to create the combo box list
		private class ComboBoxItem {
			/// <summary>
			/// FromOptions and the Advanced handler change item 0's settings through this getter.
			/// </summary>
			public ColorSettings Preset {
				get {
					return m_oPreset;
				}
			}
			public string Text {
				get {
					return m_sText;
				}
			}
			private ColorSettings m_oPreset = new ColorSettings();
			private string m_sText = "";

			public ComboBoxItem(string sText, ColorSettings oPreset) {
				this.m_oPreset = oPreset;
				this.m_sText = sText;
			}
			/// <summary>
			/// The combo box has no DisplayMember set, so it shows each item's ToString, and this
			/// text becomes the visible label.
			/// </summary>
			public override string ToString() {
				return m_sText;
			}
		}

		// Various buttons/dynamic events
		#region -= Various events =-

		/// <summary>
		/// Write current configuration to options object (configuration variable)
		/// </summary>
		/// <param name="oOptions">Options where settings are to be stored in</param>
		/// <returns>true if written successfully to options, false otherwise</returns>
		public override bool ToOptions(MELSALIO.Classes.Options oOptions) {
			// Only a null argument returns false. Once past this check the method returns true
			// even if writing throws, because the catch below swallows every error.
			if (oOptions == null) return false;

			try {
				// With no selection nothing is written, and the result is still true.
				if (this.comboBoxPreset.SelectedItem != null) {
					// Get options
					MELSALIO.Classes.Options oClock = oOptions.GetOptions("Clock");
					// This Clock then DigitalSimple path must match the one FromOptions reads, or
					// saved settings would not load back.
					MELSALIO.Classes.Options oDigitalSimple = oClock.GetOptions("DigitalSimple");

					// Get the selected preset and write it
					ComboBoxItem oBox = (this.comboBoxPreset.SelectedItem as ComboBoxItem);
					// The chosen preset serialises itself into the DigitalSimple branch.
					oBox.Preset.ToOptions(oDigitalSimple);

				}
			} catch {
			}
			return true;
		}

		/// <summary>
		/// Write settings from options object (configuration variable) to form
		/// </summary>
		/// <param name="oOptions">Options to read configuration from</param>
		/// <returns>true if successfully read, false otherwise</returns>
		public override bool FromOptions(MELSALIO.Classes.Options oOptions) {
			if (oOptions == null) return false;

			try {
				// Get options
				MELSALIO.Classes.Options oClock = oOptions.GetOptions("Clock");
				// If either lookup throws, the catch skips loading and item 0 keeps its previous
				// values.
				MELSALIO.Classes.Options oDigitalSimple = oClock.GetOptions("DigitalSimple");

				// Set as current
				ColorSettings oPreset = ((ConfigClockDigitalSimple.ComboBoxItem)(this.comboBoxPreset.Items[0])).Preset;
				// The loaded values go into the working slot, so no built-in preset is changed;
				// the slot is then selected so a later ToOptions saves them unchanged.
				oPreset.FromOptions(oDigitalSimple);

				// Reset
				this.comboBoxPreset.SelectedIndex = 0;
			} catch {
			}

			return true;
		}

		/// <summary>
		/// Show advanced dialog where the user can change
		/// the preset values of a specific preset.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonAdvanced_Click(object sender, EventArgs e) {
			try {
				ConfigClockDigitalSimpleColors oForm = new ConfigClockDigitalSimpleColors();
				oForm.StartPosition = FormStartPosition.Manual;
				// The dialog opens 32 pixels right of and below the hosting form. If the control
				// has no parent form, ParentForm is null, the exception is caught and no dialog
				// appears.
				oForm.Left = this.ParentForm.Left + 32;
				oForm.Top = this.ParentForm.Top + 32;

				// Assign settings to preset
				if (this.comboBoxPreset.SelectedItem != null) {
					// The dialog starts from the chosen preset, so picking a built-in entry and
					// pressing Advanced uses it as a template.
					oForm.Preset.FromSettings((this.comboBoxPreset.SelectedItem as ConfigClockDigitalSimple.ComboBoxItem).Preset);
				} else {
					// When nothing is selected, the working slot is used as the starting point
					// instead.
					oForm.Preset.FromSettings((this.comboBoxPreset.Items[0] as ConfigClockDigitalSimple.ComboBoxItem).Preset);
				}

				// The copy below runs however the modal dialog was closed.
				oForm.ShowDialog();

				// Overwrite old element [0] (set info as sample)
				(this.comboBoxPreset.Items[0] as ConfigClockDigitalSimple.ComboBoxItem).Preset.FromSettings(oForm.Preset);
				// The form is disposed only after its Preset has been copied into item 0.
				oForm.Dispose();
				// Selecting item 0 makes the edited values the ones ToOptions will save.
				this.comboBoxPreset.SelectedIndex = 0;
			} catch {
			}
		}

		#endregion
	}
}
