/*
 * Tests that the simple digital clock draws in colours taken from Options. The colours are either
 * set directly, come from a preset picked in the settings panel, or come from the advanced colours
 * dialog. Each test builds an Options tree, opens the clock windowed through ShowDigitalClock,
 * captures the view and checks the share of pixels that match the expected colour. The panel tests
 * run panel, then ToOptions, then clock, so a value only counts as reaching the clock if the panel
 * has written it.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using MELSALIO.Classes;
using MELSALIO.ScreenSavers.Clocks.DigitalSimple.Config;
using MELSALIO.ScreenSavers.Matrix.Controls;
using Xunit;
using DigitalForm = MELSALIO.ScreenSavers.Clocks.DigitalSimple.FormMain;

namespace MELSALIO.Tests
{
	public class ClocksTests
	{
		/// <summary>Shows the digital clock as App does: FromOptions before the window opens.</summary>
		private static Bitmap ShowDigitalClock(Options oOptions)
		{
			// FullScreen and FromOptions are set before Show so that the first frames already use
			// the given colours. The form is closed here, and only the captured bitmap outlives
			// it.
			DigitalForm oForm = new DigitalForm();
			oForm.FullScreen = false;
			oForm.FromOptions(oOptions);
			oForm.Show();
			Ui.Pump(1500);
			Bitmap oShot = Ui.Capture(oForm.Controls["view1"]);
			oForm.Close();
			return oShot;
		}

		/// <summary>The settings panel on a shown form, as FormAbout holds it.</summary>
		private static ConfigClockDigitalSimple ShowPanel(Form oHost, string sPreset)
		{
			ConfigClockDigitalSimple oPanel = new ConfigClockDigitalSimple();
			oHost.Controls.Add(oPanel);
			oPanel.FromOptions(new Options());
			oHost.Show();
			Ui.Pump(200);
			ComboBox oCombo = (ComboBox)oPanel.Controls["comboBoxPreset"];
			// There is no break, so the last item whose text equals sPreset is selected; with no
			// match, the selection that FromOptions made stays.
			for (int nPos = 0; nPos < oCombo.Items.Count; nPos++)
			{
				if (oCombo.Items[nPos].ToString() == sPreset)
				{
					oCombo.SelectedIndex = nPos;
				}
			}
			return oPanel;
		}

		[Fact]
		public void DigitalClockShowsInAWindowWithItsOptions()
		{
			Options oOptions = new Options();
			Options oSection = oOptions.GetOptions("Clock").GetOptions("DigitalSimple");
			// Colours are stored as the signed ARGB integer in decimal text. Both gradient ends
			// get the same blue, so the whole background should be one colour.
			oSection.SetValue("BackColor1", Color.FromArgb(0, 0, 255).ToArgb().ToString());
			oSection.SetValue("BackColor2", Color.FromArgb(0, 0, 255).ToArgb().ToString());
			oSection.SetValue("TextColor1", Color.FromArgb(255, 255, 0).ToArgb().ToString());
			oSection.SetValue("TextColor2", Color.FromArgb(255, 255, 0).ToArgb().ToString());
			using (Bitmap oShot = ShowDigitalClock(oOptions))
			{
				int nAll = Ui.Count(oShot, c => true);
				int nBlue = Ui.Count(oShot, c => c.B > 200 && c.R < 50 && c.G < 50);
				int nText = Ui.Count(oShot, c => c.R > 200 && c.G > 200 && c.B < 80, 2);
				// More than half the pixels must pass the blue test, which leaves room for the
				// clock text drawn over the background.
				Assert.True(nBlue > nAll / 2, "background from the options: " + nBlue + " of " + nAll);
				Assert.True(nText > 0, "the time is drawn in the text colour");
			}
		}

		[Fact]
		public void PresetChosenInThePanelReachesTheClock()
		{
			// "Alice Wonderland": an opaque red to yellow background.
			Form oHost = new Form();
			ConfigClockDigitalSimple oPanel = ShowPanel(oHost, "Alice Wonderland");
			Options oOptions = new Options();
			Assert.True(oPanel.ToOptions(oOptions));
			oHost.Close();
			using (Bitmap oShot = ShowDigitalClock(oOptions))
			{
				int nAll = Ui.Count(oShot, c => true);
				int nWarm = Ui.Count(oShot, c => c.R > 200 && c.B < 60);
				Assert.True(nWarm > nAll / 2, "background of the preset: " + nWarm + " of " + nAll);
			}
		}

		[Fact]
		public void ColourChangedInTheAdvancedDialogReachesTheClock()
		{
			Form oHost = new Form();
			ConfigClockDigitalSimple oPanel = ShowPanel(oHost, "Black-White");
			// The dialog is modal: from inside its loop, green is picked for both back colours as
			// a confirmed ColorDialog would, and the dialog is closed.
			Form oDialog = Ui.WhenShown(() => ((Button)oPanel.Controls["buttonAdvanced"]).PerformClick(), f =>
			{
				foreach (string sName in new[] { "colorBack1", "colorBack2" })
				{
					ColorPicker oPicker = (ColorPicker)f.Controls.Find(sName, true)[0];
					oPicker.SelectedColor = Color.FromArgb(0, 255, 0);
					// SelectedColorChanged is read as the private delegate field behind the event
					// and called directly. This raises the event so the dialog reacts as it would
					// to a user's choice. The field is null unless a handler is attached.
					EventHandler fChanged = (EventHandler)typeof(ColorPicker)
						.GetField("SelectedColorChanged", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oPicker);
					fChanged(oPicker, null);
				}
				((Button)f.Controls["buttonClose"]).PerformClick();
			});
			Assert.IsType<ConfigClockDigitalSimpleColors>(oDialog);
			Options oOptions = new Options();
			oPanel.ToOptions(oOptions);
			oHost.Close();
			using (Bitmap oShot = ShowDigitalClock(oOptions))
			{
				int nAll = Ui.Count(oShot, c => true);
				int nGreen = Ui.Count(oShot, c => c.G > 200 && c.R < 50 && c.B < 50);
				Assert.True(nGreen > nAll / 2, "background from the dialog: " + nGreen + " of " + nAll);
			}
		}
	}
}
