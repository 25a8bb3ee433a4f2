/*
 * Chooses the clock-calendar colors and font from a list of preset ColorSettings and saves the
 * choice into the nested "Clock" then "ClockCalendar" options. Item 0, "[Current settings]", is
 * shared state. FromOptions loads the stored values into it, the Advanced button copies edited
 * values into it, and ToOptions writes out whichever item is selected. FromOptions should run
 * before the control is used, so that item 0 holds the stored settings rather than a default
 * ColorSettings. The other items are fixed presets that are never modified.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MELSALIO.Classes;
using MELSALIO.ScreenSavers.Clocks.ClockCalendar.Classes;
using MELSALIO.ScreenSavers.Forms;


namespace MELSALIO.ScreenSavers.Clocks.ClockCalendar.Config
{
	public class ConfigClockCalendar : BaseConfig
	{
		public ConfigClockCalendar()
		{
			this.InitializeComponent();
			// This item must stay at index 0, because FromOptions and buttonAdvanced_Click reach
			// it through Items[0]. Inserting another item ahead of it would make them load into,
			// and overwrite, a named preset instead. It starts as a default ColorSettings until
			// FromOptions fills it.
			this.comboBoxPreset.Items.Add(new ConfigClockCalendar.ComboBoxItem("[Current settings]", new ColorSettings()));
			// These three presets are built from Color values and a font name through
			// ColorSettings constructor overloads, not from XML text.
			this.comboBoxPreset.Items.Add(new ConfigClockCalendar.ComboBoxItem("Black", new ColorSettings(Color.Black, Color.White, "Microsoft Sans Serif")));
			this.comboBoxPreset.Items.Add(new ConfigClockCalendar.ComboBoxItem("White", new ColorSettings(Color.White, Color.Black, "Microsoft Sans Serif")));
			this.comboBoxPreset.Items.Add(new ConfigClockCalendar.ComboBoxItem("Sea Blue", new ColorSettings(Color.FromArgb(0, 0, 64), Color.Black, Color.White, "Microsoft Sans Serif")));
			// This preset and the ones after it are passed as XML text to the string constructor
			// of ColorSettings. Each has a font name, color elements holding signed integers, and
			// a BackGradient value. To keep them loadable, edit them with the same element names.
			this.comboBoxPreset.Items.Add(new ConfigClockCalendar.ComboBoxItem("Light Green", new ColorSettings("<ClockCalendar>\r\n                  <FontName>Microsoft Sans Serif</FontName>\r\n                  <ColorBack1>-1</ColorBack1>\r\n                  <ColorBack2>-3866744</ColorBack2>\r\n                  <BackGradient>1</BackGradient>\r\n                  <ColorClockTicks>-16777216</ColorClockTicks>\r\n                  <ColorClockArrowHour>-15456256</ColorClockArrowHour>\r\n                  <ColorClockArrowMinute>-15456256</ColorClockArrowMinute>\r\n                  <ColorClockArrowSecond>-32768</ColorClockArrowSecond>\r\n                  <ColorDateTime>-15456256</ColorDateTime>\r\n                  <ColorCalendarDays>-15456256</ColorCalendarDays>\r\n                  <ColorCalendarNumbers>-10172416</ColorCalendarNumbers>\r\n                  <ColorClockDigits>-15456256</ColorClockDigits>\r\n                  <ColorCalendarCurrent>-32768</ColorCalendarCurrent>\r\n                </ClockCalendar>")));
			this.comboBoxPreset.Items.Add(new ConfigClockCalendar.ComboBoxItem("Rose Yellow", new ColorSettings("<ClockCalendar>\r\n                  <FontName>Microsoft Sans Serif</FontName>\r\n                  <ColorBack1>-128</ColorBack1>\r\n                  <ColorBack2>-32640</ColorBack2>\r\n                  <BackGradient>0</BackGradient>\r\n                  <ColorClockTicks>-16777216</ColorClockTicks>\r\n                  <ColorClockArrowHour>-2147483648</ColorClockArrowHour>\r\n                  <ColorClockArrowMinute>-2147483648</ColorClockArrowMinute>\r\n                  <ColorClockArrowSecond>-16777216</ColorClockArrowSecond>\r\n                  <ColorDateTime>-16777216</ColorDateTime>\r\n                  <ColorCalendarDays>-16777216</ColorCalendarDays>\r\n                  <ColorCalendarNumbers>-1</ColorCalendarNumbers>\r\n                  <ColorClockDigits>-65408</ColorClockDigits>\r\n                  <ColorCalendarCurrent>-65408</ColorCalendarCurrent>\r\n                </ClockCalendar>")));
			this.comboBoxPreset.Items.Add(new ConfigClockCalendar.ComboBoxItem("Silver", new ColorSettings("<ClockCalendar>\r\n                  <FontName>Microsoft Sans Serif</FontName>\r\n                  <ColorBack1>-2829100</ColorBack1>\r\n                  <ColorBack2>-9737365</ColorBack2>\r\n                  <BackGradient>2</BackGradient>\r\n                  <ColorClockTicks>-16777216</ColorClockTicks>\r\n                  <ColorClockArrowHour>-2147483648</ColorClockArrowHour>\r\n                  <ColorClockArrowMinute>-2147483648</ColorClockArrowMinute>\r\n                  <ColorClockArrowSecond>-16777216</ColorClockArrowSecond>\r\n                  <ColorDateTime>-13421773</ColorDateTime>\r\n                  <ColorCalendarDays>-10921639</ColorCalendarDays>\r\n                  <ColorCalendarNumbers>-2039584</ColorCalendarNumbers>\r\n                  <ColorClockDigits>-2039584</ColorClockDigits>\r\n                  <ColorCalendarCurrent>-16777216</ColorCalendarCurrent>\r\n                </ClockCalendar>")));
			this.comboBoxPreset.Items.Add(new ConfigClockCalendar.ComboBoxItem("Orange Gray", new ColorSettings("<ClockCalendar>\r\n                  <FontName>Microsoft Sans Serif</FontName>\r\n                  <ColorBack1>-32704</ColorBack1>\r\n                  <ColorBack2>-8355712</ColorBack2>\r\n                  <BackGradient>3</BackGradient>\r\n                  <ColorClockTicks>-16777216</ColorClockTicks>\r\n                  <ColorClockArrowHour>-2147483648</ColorClockArrowHour>\r\n                  <ColorClockArrowMinute>-2147483648</ColorClockArrowMinute>\r\n                  <ColorClockArrowSecond>-16777216</ColorClockArrowSecond>\r\n                  <ColorDateTime>-11327232</ColorDateTime>\r\n                  <ColorCalendarDays>-11327232</ColorCalendarDays>\r\n                  <ColorCalendarNumbers>1978718143</ColorCalendarNumbers>\r\n                  <ColorClockDigits>-2039584</ColorClockDigits>\r\n                  <ColorCalendarCurrent>-1</ColorCalendarCurrent>\r\n                </ClockCalendar>")));
			this.comboBoxPreset.Items.Add(new ConfigClockCalendar.ComboBoxItem("Forest Green", new ColorSettings("<ClockCalendar>\r\n                  <FontName>Verdana</FontName>\r\n                  <ColorBack1>-16760832</ColorBack1>\r\n                  <ColorBack2>-16777216</ColorBack2>\r\n                  <BackGradient>1</BackGradient>\r\n                  <ColorClockTicks>-12550144</ColorClockTicks>\r\n                  <ColorClockArrowHour>-2139078656</ColorClockArrowHour>\r\n                  <ColorClockArrowMinute>-2139078656</ColorClockArrowMinute>\r\n                  <ColorClockArrowSecond>-2139078656</ColorClockArrowSecond>\r\n                  <ColorDateTime>-11327232</ColorDateTime>\r\n                  <ColorCalendarDays>-2131759946</ColorCalendarDays>\r\n                  <ColorCalendarNumbers>1967161344</ColorCalendarNumbers>\r\n                  <ColorClockDigits>-2131759946</ColorClockDigits>\r\n                  <ColorCalendarCurrent>-1125126986</ColorCalendarCurrent>\r\n                </ClockCalendar>")));
			this.comboBoxPreset.Items.Add(new ConfigClockCalendar.ComboBoxItem("Slate Blue", new ColorSettings("<ClockCalendar>\r\n                  <FontName>Verdana</FontName>\r\n                  <ColorBack1>-12550016</ColorBack1>\r\n                  <ColorBack2>-16777216</ColorBack2>\r\n                  <BackGradient>0</BackGradient>\r\n                  <ColorClockTicks>-16777216</ColorClockTicks>\r\n                  <ColorClockArrowHour>-2130706433</ColorClockArrowHour>\r\n                  <ColorClockArrowMinute>-2130706433</ColorClockArrowMinute>\r\n                  <ColorClockArrowSecond>-2130706433</ColorClockArrowSecond>\r\n                  <ColorDateTime>-1</ColorDateTime>\r\n                  <ColorCalendarDays>-2030043137</ColorCalendarDays>\r\n                  <ColorCalendarNumbers>671088639</ColorCalendarNumbers>\r\n                  <ColorClockDigits>-2130706433</ColorClockDigits>\r\n                  <ColorCalendarCurrent>-1</ColorCalendarCurrent>\r\n                </ClockCalendar>")));
			this.comboBoxPreset.Items.Add(new ConfigClockCalendar.ComboBoxItem("Psychedelic", new ColorSettings("<ClockCalendar>\r\n                  <FontName>Georgia</FontName>\r\n                  <ColorBack1>-256</ColorBack1>\r\n                  <ColorBack2>-65536</ColorBack2>\r\n                  <BackGradient>2</BackGradient>\r\n                  <ColorClockTicks>-1</ColorClockTicks>\r\n                  <ColorClockArrowHour>-1065287808</ColorClockArrowHour>\r\n                  <ColorClockArrowMinute>-1065287681</ColorClockArrowMinute>\r\n                  <ColorClockArrowSecond>-44205</ColorClockArrowSecond>\r\n                  <ColorDateTime>-1</ColorDateTime>\r\n                  <ColorCalendarDays>-1</ColorCalendarDays>\r\n                  <ColorCalendarNumbers>-2139029632</ColorCalendarNumbers>\r\n                  <ColorClockDigits>16777215</ColorClockDigits>\r\n                  <ColorCalendarCurrent>-8323073</ColorCalendarCurrent>\r\n                </ClockCalendar>")));
			this.comboBoxPreset.Items.Add(new ConfigClockCalendar.ComboBoxItem("Violet Blue", new ColorSettings("<ClockCalendar>\r\n                  <FontName>Lucida Console</FontName>\r\n                  <ColorBack1>-1962999680</ColorBack1>\r\n                  <ColorBack2>-1677688577</ColorBack2>\r\n                  <BackGradient>1</BackGradient>\r\n                  <ColorClockTicks>-16777216</ColorClockTicks>\r\n                  <ColorClockArrowHour>-2147483648</ColorClockArrowHour>\r\n                  <ColorClockArrowMinute>-2147483648</ColorClockArrowMinute>\r\n                  <ColorClockArrowSecond>-16777216</ColorClockArrowSecond>\r\n                  <ColorDateTime>-1</ColorDateTime>\r\n                  <ColorCalendarDays>-1</ColorCalendarDays>\r\n                  <ColorCalendarNumbers>-2147483648</ColorCalendarNumbers>\r\n                  <ColorClockDigits>-2147483648</ColorClockDigits>\r\n                  <ColorCalendarCurrent>-16777216</ColorCalendarCurrent>\r\n                </ClockCalendar>")));
			this.comboBoxPreset.Items.Add(new ConfigClockCalendar.ComboBoxItem("Turquose Gray", new ColorSettings("<ClockCalendar>\r\n                  <FontName>MV Boli</FontName>\r\n                  <ColorBack1>1870725119</ColorBack1>\r\n                  <ColorBack2>-4144960</ColorBack2>\r\n                  <BackGradient>0</BackGradient>\r\n                  <ColorClockTicks>-16777216</ColorClockTicks>\r\n                  <ColorClockArrowHour>-2147483648</ColorClockArrowHour>\r\n                  <ColorClockArrowMinute>-2147483648</ColorClockArrowMinute>\r\n                  <ColorClockArrowSecond>-16777216</ColorClockArrowSecond>\r\n                  <ColorDateTime>-16777216</ColorDateTime>\r\n                  <ColorCalendarDays>-16777216</ColorCalendarDays>\r\n                  <ColorCalendarNumbers>-2147483648</ColorCalendarNumbers>\r\n                  <ColorClockDigits>-2147483648</ColorClockDigits>\r\n                  <ColorCalendarCurrent>-16777216</ColorCalendarCurrent>\r\n                </ClockCalendar>")));
			this.comboBoxPreset.Items.Add(new ConfigClockCalendar.ComboBoxItem("Beige", new ColorSettings("<ClockCalendar>\r\n                  <FontName>Segoe UI</FontName>\r\n                  <ColorBack1>-198421</ColorBack1>\r\n                  <ColorBack2>-1062513</ColorBack2>\r\n                  <BackGradient>1</BackGradient>\r\n                  <ColorClockTicks>-12582912</ColorClockTicks>\r\n                  <ColorClockArrowHour>-2147483648</ColorClockArrowHour>\r\n                  <ColorClockArrowMinute>-2147483648</ColorClockArrowMinute>\r\n                  <ColorClockArrowSecond>-2147483648</ColorClockArrowSecond>\r\n                  <ColorDateTime>-12582912</ColorDateTime>\r\n                  <ColorCalendarDays>-12582912</ColorCalendarDays>\r\n                  <ColorCalendarNumbers>1967128576</ColorCalendarNumbers>\r\n                  <ColorClockDigits>-2143289344</ColorClockDigits>\r\n                  <ColorCalendarCurrent>-12582912</ColorCalendarCurrent>\r\n                </ClockCalendar>")));
			this.comboBoxPreset.Items.Add(new ConfigClockCalendar.ComboBoxItem("Green Brown", new ColorSettings("<ClockCalendar>\r\n                  <FontName>Tunga</FontName>\r\n                  <ColorBack1>-261737728</ColorBack1>\r\n                  <ColorBack2>-14331644</ColorBack2>\r\n                  <BackGradient>0</BackGradient>\r\n                  <ColorClockTicks>-16777216</ColorClockTicks>\r\n                  <ColorClockArrowHour>-1</ColorClockArrowHour>\r\n                  <ColorClockArrowMinute>-4144960</ColorClockArrowMinute>\r\n                  <ColorClockArrowSecond>-1</ColorClockArrowSecond>\r\n                  <ColorDateTime>-1</ColorDateTime>\r\n                  <ColorCalendarDays>-1</ColorCalendarDays>\r\n                  <ColorCalendarNumbers>-2147483648</ColorCalendarNumbers>\r\n                  <ColorClockDigits>-2147483648</ColorClockDigits>\r\n                  <ColorCalendarCurrent>-1</ColorCalendarCurrent>\r\n                </ClockCalendar>")));
			this.comboBoxPreset.Items.Add(new ConfigClockCalendar.ComboBoxItem("Swamp Brown", new ColorSettings("<ClockCalendar>\r\n                  <FontName>MS PGothic</FontName>\r\n                  <ColorBack1>-6378413</ColorBack1>\r\n                  <ColorBack2>-8372224</ColorBack2>\r\n                  <BackGradient>1</BackGradient>\r\n                  <ColorClockTicks>-16777216</ColorClockTicks>\r\n                  <ColorClockArrowHour>-2147483648</ColorClockArrowHour>\r\n                  <ColorClockArrowMinute>-2147483648</ColorClockArrowMinute>\r\n                  <ColorClockArrowSecond>-16777216</ColorClockArrowSecond>\r\n                  <ColorDateTime>-1</ColorDateTime>\r\n                  <ColorCalendarDays>-1</ColorCalendarDays>\r\n                  <ColorCalendarNumbers>-2147483648</ColorCalendarNumbers>\r\n                  <ColorClockDigits>-1</ColorClockDigits>\r\n                  <ColorCalendarCurrent>-16777216</ColorCalendarCurrent>\r\n                </ClockCalendar>")));
			// Selects "[Current settings]", so nothing changes if the user saves without picking
			// another preset.
			this.comboBoxPreset.SelectedIndex = 0;
		}

		/// <summary>
		/// Writes the selected preset into the "Clock"/"ClockCalendar" options node. It returns
		/// false only when oOptions is null. Any exception raised while writing is swallowed and
		/// true is still returned.
		/// </summary>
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
					// This path must match the one FromOptions reads at its own GetOptions calls.
					// Otherwise the saved values would not be loaded back.
					Options oClock = oOptions.GetOptions("Clock");
					Options oClockCalendar = oClock.GetOptions("ClockCalendar");
					ConfigClockCalendar.ComboBoxItem comboBoxItem = this.comboBoxPreset.SelectedItem as ConfigClockCalendar.ComboBoxItem;
					// Choosing a named preset, for example "White", writes that preset's values
					// over the stored ones. Item 0 is not updated here.
					comboBoxItem.Preset.ToOptions(oClockCalendar);
				}
			}
			catch
			{
			}
			return true;
		}

		/// <summary>
		/// Loads the stored settings into item 0 and selects it, whatever item was chosen before.
		/// Any exception is swallowed and true is returned. Only a null oOptions returns false.
		/// </summary>
		public override bool FromOptions(Options oOptions)
		{
			if (oOptions == null)
			{
				return false;
			}
			try
			{
				Options oClock = oOptions.GetOptions("Clock");
				Options oClockCalendar = oClock.GetOptions("ClockCalendar");
				// Preset returns the same ColorSettings instance held by item 0, so FromOptions
				// fills that item in place rather than replacing it.
				ColorSettings oPreset = ((ConfigClockCalendar.ComboBoxItem)this.comboBoxPreset.Items[0]).Preset;
				oPreset.FromOptions(oClockCalendar);
				// Reselecting item 0 makes a later ToOptions write back the values just loaded,
				// unless the user picks another preset.
				this.comboBoxPreset.SelectedIndex = 0;
			}
			catch
			{
			}
			return true;
		}

		/// <summary>
		/// Opens the advanced color dialog, seeded from the selected preset, and afterwards stores
		/// the dialog's preset in item 0. Any exception is swallowed, which leaves the list and
		/// selection as they were.
		/// </summary>
		private void buttonAdvanced_Click(object sender, EventArgs e)
		{
			try
			{
				ConfigClockCalendarColors configClockCalendarColors = new ConfigClockCalendarColors();
				configClockCalendarColors.StartPosition = FormStartPosition.Manual;
				// Places the dialog 32 pixels right of and below the parent form. If ParentForm is
				// null, this line throws, the catch block runs, and no dialog opens.
				configClockCalendarColors.Left = this.ParentForm.Left + 32;
				configClockCalendarColors.Top = this.ParentForm.Top + 32;
				if (this.comboBoxPreset.SelectedItem != null)
				{
					// Copies the values into the dialog's own preset instead of sharing the item's
					// object. As a result, the named presets are not changed by edits in the
					// dialog.
					configClockCalendarColors.Preset.FromSettings((this.comboBoxPreset.SelectedItem as ConfigClockCalendar.ComboBoxItem).Preset);
				}
				else
				{
					configClockCalendarColors.Preset.FromSettings((this.comboBoxPreset.Items[0] as ConfigClockCalendar.ComboBoxItem).Preset);
				}
				// After the modal dialog returns, its preset is copied into item 0. Edits
				// therefore always land in "[Current settings]", even when a named preset was used
				// as the starting point.
				configClockCalendarColors.ShowDialog();
				(this.comboBoxPreset.Items[0] as ConfigClockCalendar.ComboBoxItem).Preset.FromSettings(configClockCalendarColors.Preset);
				// The dialog is disposed only after its Preset has been read, because a form shown
				// with ShowDialog is not disposed when it closes.
				configClockCalendarColors.Dispose();
				// Selecting item 0 makes ToOptions save the edited values.
				this.comboBoxPreset.SelectedIndex = 0;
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
			this.buttonAdvanced = new System.Windows.Forms.Button();
			this.comboBoxPreset = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			this.buttonAdvanced.Anchor = (AnchorStyles.Right | AnchorStyles.Top);
			this.buttonAdvanced.Location = new System.Drawing.Point(149, 25);
			this.buttonAdvanced.Name = "buttonAdvanced";
			this.buttonAdvanced.Size = new System.Drawing.Size(75, 23);
			this.buttonAdvanced.TabIndex = 2;
			this.buttonAdvanced.Text = "Advanced...";
			this.buttonAdvanced.UseVisualStyleBackColor = true;
			this.buttonAdvanced.Click += new System.EventHandler(this.buttonAdvanced_Click);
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
			base.Controls.Add(this.buttonAdvanced);
			base.Name = "ConfigClockCalendar";
			base.Size = new System.Drawing.Size(224, 54);
			this.ResumeLayout(false);
		}

		private IContainer components = null;

		private Button buttonAdvanced;

		private ComboBox comboBoxPreset;

		/// <summary>
		/// Pairs a display label with a ColorSettings preset. Preset hands out the stored instance
		/// itself, which lets FromOptions and the Advanced handler update item 0 in place.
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

			public string Text
			{
				get
				{
					return this.m_sText;
				}
			}

			public ComboBoxItem(string sText, ColorSettings oPreset)
			{
				this.m_oPreset = oPreset;
				this.m_sText = sText;
			}

			/// <summary>
			/// The ComboBox shows each item's ToString, so this label is the visible text.
			/// </summary>
			public override string ToString()
			{
				return this.m_sText;
			}

			/// <summary>
			/// This default is replaced by the constructor argument.
			/// </summary>
			private ColorSettings m_oPreset = new ColorSettings();

			private string m_sText = "";
		}
	}
}
