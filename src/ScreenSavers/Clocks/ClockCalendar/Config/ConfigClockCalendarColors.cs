/*
 * Edits the color settings of the clock/calendar preview control `viewClock`: one opaque color
 * plus a separate alpha for each element, the background gradient direction and a font name. The
 * constructor fills the font list and routes the editing controls' change events to one handler.
 * `OnShown` copies the preview's `Preset` into the controls and then reads them straight back.
 * After that, each user change rewrites the whole `Preset` from the controls, so the preview and
 * the `Preset` getter reflect the edits. `m_bBusy` is shared by the two copy methods so they never
 * run inside each other.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MELSALIO.Classes;

namespace MELSALIO.ScreenSavers.Clocks.ClockCalendar.Config
{
	public partial class ConfigClockCalendarColors : Form
	{
		/// <summary>
		/// Set while either copy method runs. Assigning control values in `UpdateToControls` raises
		/// `ValueChanged`/`SelectedColorChanged`, which calls `UpdateFromControls`; without this
		/// flag, half-loaded controls would be written into the preset and overwrite values not yet
		/// loaded.
		/// </summary>
		private bool m_bBusy;

		/// <summary>
		/// Constructor.
		/// </summary>
		public ConfigClockCalendarColors()
		{
			InitializeComponent();
			// The font list must exist before `UpdateToControls` searches it for the preset's font
			// name.
			InitializeFonts();

			// Every subscribed control uses the same handler, which rereads all controls rather
			// than only the one that changed.
			this.comboBack.SelectedIndexChanged += new EventHandler(OnValueChanged);
			this.colorBack1.SelectedColorChanged += new EventHandler(OnValueChanged);
			this.colorBack2.SelectedColorChanged += new EventHandler(OnValueChanged);
			this.numericBack1.ValueChanged += new EventHandler(OnValueChanged);
			this.numericBack2.ValueChanged += new EventHandler(OnValueChanged);

			this.colorClockTicks.SelectedColorChanged += new EventHandler(OnValueChanged);
			this.colorClockDigits.SelectedColorChanged += new EventHandler(OnValueChanged);
			this.colorClockArrowHour.SelectedColorChanged += new EventHandler(OnValueChanged);
			this.colorClockArrowMinute.SelectedColorChanged += new EventHandler(OnValueChanged);
			this.colorClockArrowSeconds.SelectedColorChanged += new EventHandler(OnValueChanged);

			this.numericClockTicks.ValueChanged += new EventHandler(OnValueChanged);
			this.numericClockDigits.ValueChanged += new EventHandler(OnValueChanged);
			this.numericClockArrowHour.ValueChanged += new EventHandler(OnValueChanged);
			this.numericClockArrowMinute.ValueChanged += new EventHandler(OnValueChanged);
			this.numericClockArrowSeconds.ValueChanged += new EventHandler(OnValueChanged);

			this.colorDateTime.SelectedColorChanged += new EventHandler(OnValueChanged);
			this.colorCalendarDays.SelectedColorChanged += new EventHandler(OnValueChanged);
			this.colorCalendarNumbers.SelectedColorChanged += new EventHandler(OnValueChanged);
			this.colorCalendarCurrent.SelectedColorChanged += new EventHandler(OnValueChanged);

			this.numericDateTime.ValueChanged += new EventHandler(OnValueChanged);
			this.numericCalendarDays.ValueChanged += new EventHandler(OnValueChanged);
			this.numericCalendarNumbers.ValueChanged += new EventHandler(OnValueChanged);
			this.numericCalendarCurrent.ValueChanged += new EventHandler(OnValueChanged);

			this.comboFont.SelectedIndexChanged += new EventHandler(OnValueChanged);

			this.buttonClose.Click += new EventHandler(buttonClose_Click);
		}

		/// <summary>
		/// Returns the preview's `Preset`, the same property `UpdateFromControls` assigns into, so
		/// a caller reading it after the form closes sees the user's edits.
		/// </summary>
		public Classes.ColorSettings Preset
		{
			get { return this.viewClock.Preset; }
		}

		/// <summary>
		/// Event handler. Called after the form has shown.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Loading first and then reading back normalizes the preset. For example, if the combo
			// never gets a selection (index -1), `BackMode` becomes `Vertical`.
			this.UpdateToControls();
			this.UpdateFromControls();
		}

		/// <summary>
		/// Event handler. Called by various controls when they change.
		/// </summary>
		private void OnValueChanged(object sender, EventArgs e)
		{
			UpdateFromControls();
		}

		/// <summary>
		/// Event Handler, called when user clicks Close button. Closes the form.
		/// </summary>
		private void buttonClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Initialize the font combo box.
		/// </summary>
		private void InitializeFonts()
		{
			// Falls back to a fixed list of common font names when `EmbeddedFonts` reports none.
			List<string> oNames = EmbeddedFonts.Main.GetFontNames();

			if (oNames.Count < 1)
			{
				oNames.Add("Arial");
				oNames.Add("Courier New");
				oNames.Add("Lucida Console");
				oNames.Add("MS Sans Serif");
				oNames.Add("Times New Roman");
				oNames.Add("Tahoma");
				oNames.Add("Verdana");
			}

			// `BeginUpdate`/`EndUpdate` suppress repainting while the items are replaced.
			comboFont.BeginUpdate();
			comboFont.Items.Clear();
			comboFont.Items.AddRange(oNames.ToArray());
			comboFont.EndUpdate();
		}

		/// <summary>
		/// Update the form controls with the latest data.
		/// </summary>
		private void UpdateToControls()
		{
			if (m_bBusy)
				return;

			m_bBusy = true;

			// Each color is split in two. The picker gets the color forced opaque and the numeric
			// box gets its alpha. For example, ARGB(128,255,0,0) shows as opaque red with 128 in
			// the transparency box.
			this.colorBack1.SelectedColor = Color.FromArgb(255, this.viewClock.Preset.ColorBack1);
			this.colorBack2.SelectedColor = Color.FromArgb(255, this.viewClock.Preset.ColorBack2);
			this.numericBack1.Value = this.viewClock.Preset.ColorBack1.A;
			this.numericBack2.Value = this.viewClock.Preset.ColorBack2.A;
			// Leaves the combo unchanged for a mode outside the four handled values.
			SetModeToCombo(this.comboBack, this.viewClock.Preset.BackMode);

			this.colorClockTicks.SelectedColor = Color.FromArgb(255, this.viewClock.Preset.ColorClockTicks);
			this.colorClockDigits.SelectedColor = Color.FromArgb(255, this.viewClock.Preset.ColorClockDigits);
			this.colorClockArrowHour.SelectedColor = Color.FromArgb(255, this.viewClock.Preset.ColorClockArrowHour);
			this.colorClockArrowMinute.SelectedColor = Color.FromArgb(255, this.viewClock.Preset.ColorClockArrowMinute);
			this.colorClockArrowSeconds.SelectedColor = Color.FromArgb(255, this.viewClock.Preset.ColorClockArrowSecond);

			this.numericClockTicks.Value = this.viewClock.Preset.ColorClockTicks.A;
			this.numericClockDigits.Value = this.viewClock.Preset.ColorClockDigits.A;
			this.numericClockArrowHour.Value = this.viewClock.Preset.ColorClockArrowHour.A;
			this.numericClockArrowMinute.Value = this.viewClock.Preset.ColorClockArrowMinute.A;
			this.numericClockArrowSeconds.Value = this.viewClock.Preset.ColorClockArrowSecond.A;

			this.colorDateTime.SelectedColor = Color.FromArgb(255, this.viewClock.Preset.ColorDateTime);
			this.colorCalendarDays.SelectedColor = Color.FromArgb(255, this.viewClock.Preset.ColorCalendarDays);
			this.colorCalendarNumbers.SelectedColor = Color.FromArgb(255, this.viewClock.Preset.ColorCalendarNumbers);
			this.colorCalendarCurrent.SelectedColor = Color.FromArgb(255, this.viewClock.Preset.ColorCalendarCurrent);

			this.numericDateTime.Value = this.viewClock.Preset.ColorDateTime.A;
			this.numericCalendarDays.Value = this.viewClock.Preset.ColorCalendarDays.A;
			this.numericCalendarNumbers.Value = this.viewClock.Preset.ColorCalendarNumbers.A;
			this.numericCalendarCurrent.Value = this.viewClock.Preset.ColorCalendarCurrent.A;

			// An empty or null font name is replaced with the preview's current font family. This
			// writes to the preset before the user changes anything.
			if ((this.viewClock.Preset.FontName == null) || (this.viewClock.Preset.FontName.Length < 1))
				this.viewClock.Preset.FontName = this.viewClock.Font.FontFamily.Name;

			// Case-insensitive search. If no item matches, the selection stays as it was, and
			// `UpdateFromControls` then keeps the preset's `FontName` because `SelectedItem` is
			// null.
			for (int nPos = 0; nPos < this.comboFont.Items.Count; nPos++)
			{
				if (String.Compare((string)this.comboFont.Items[nPos], this.viewClock.Preset.FontName, true) == 0)
				{
					this.comboFont.SelectedIndex = nPos;
					break;
				}
			}

			m_bBusy = false;
		}

		/// <summary>
		/// Update the data with the latest from the controls.
		/// </summary>
		private void UpdateFromControls()
		{
			if (m_bBusy)
				return;

			m_bBusy = true;

			// Recombines alpha and color. For example, 128 in the box with pure red picked gives
			// ARGB(128,255,0,0). The designer sets each box's maximum to 255 and leaves the
			// minimum at its default of 0, keeping alpha in the range `Color.FromArgb` accepts.
			viewClock.Preset.ColorBack1 = Color.FromArgb((int)this.numericBack1.Value, this.colorBack1.SelectedColor);
			viewClock.Preset.ColorBack2 = Color.FromArgb((int)this.numericBack2.Value, this.colorBack2.SelectedColor);
			viewClock.Preset.BackMode = GetModeFromCombo(this.comboBack);

			viewClock.Preset.ColorClockTicks = Color.FromArgb((int)this.numericClockTicks.Value, this.colorClockTicks.SelectedColor);
			viewClock.Preset.ColorClockDigits = Color.FromArgb((int)this.numericClockDigits.Value, this.colorClockDigits.SelectedColor);
			viewClock.Preset.ColorClockArrowHour = Color.FromArgb((int)this.numericClockArrowHour.Value, this.colorClockArrowHour.SelectedColor);
			viewClock.Preset.ColorClockArrowMinute = Color.FromArgb((int)this.numericClockArrowMinute.Value, this.colorClockArrowMinute.SelectedColor);
			viewClock.Preset.ColorClockArrowSecond = Color.FromArgb((int)this.numericClockArrowSeconds.Value, this.colorClockArrowSeconds.SelectedColor);

			viewClock.Preset.ColorDateTime = Color.FromArgb((int)this.numericDateTime.Value, this.colorDateTime.SelectedColor);
			viewClock.Preset.ColorCalendarDays = Color.FromArgb((int)this.numericCalendarDays.Value, this.colorCalendarDays.SelectedColor);
			viewClock.Preset.ColorCalendarNumbers = Color.FromArgb((int)this.numericCalendarNumbers.Value, this.colorCalendarNumbers.SelectedColor);
			viewClock.Preset.ColorCalendarCurrent = Color.FromArgb((int)this.numericCalendarCurrent.Value, this.colorCalendarCurrent.SelectedColor);

			// With no font selected, the preset keeps its existing `FontName`.
			if (this.comboFont.SelectedItem != null)
				viewClock.Preset.FontName = (string)this.comboFont.SelectedItem;

			m_bBusy = false;
		}

		/// <summary>
		/// Get the gradient mode from the combobox.
		/// </summary>
		/// <param name="oCombo">Combobox to use.</param>
		/// <returns>Selected gradient mode.</returns>
		private LinearGradientMode GetModeFromCombo(ComboBox oCombo)
		{
			// Indexes follow the item order of `comboBack`: Vertical, Horizontal, Diagonal 1,
			// Diagonal 2. Index 0, -1 (no selection) or any other value yields `Vertical`.
			switch (oCombo.SelectedIndex)
			{
				case 1: return LinearGradientMode.Horizontal;
				case 2: return LinearGradientMode.ForwardDiagonal;
				case 3: return LinearGradientMode.BackwardDiagonal;
				default: return LinearGradientMode.Vertical;
			}
		}

		/// <summary>
		/// Set the gradient combobox to the specified mode.
		/// </summary>
		/// <param name="oCombo">Combobox to use.</param>
		/// <param name="eMode">Gradient mode to use.</param>
		private void SetModeToCombo(ComboBox oCombo, LinearGradientMode eMode)
		{
			// The inverse of `GetModeFromCombo`, so a mode written and reread comes back
			// unchanged.
			switch (eMode)
			{
				case LinearGradientMode.Vertical: oCombo.SelectedIndex = 0; break;
				case LinearGradientMode.Horizontal: oCombo.SelectedIndex = 1; break;
				case LinearGradientMode.ForwardDiagonal: oCombo.SelectedIndex = 2; break;
				case LinearGradientMode.BackwardDiagonal: oCombo.SelectedIndex = 3; break;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// `components` is the designer's container; it is disposed only on an explicit
			// `Dispose` call, not from a finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
