/*
 * Tests the snowflakes saver. A preset picked in the panel must set the background with flakes
 * falling over it, and the panel must write back saved settings rather than its preset's. The
 * days-left countdown must handle a leap-day date, and snow must build a bank near the bottom over
 * time. Rows cuts horizontal bands out of captures so each check looks only where its colour is
 * expected.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using MELSALIO.Classes;
using Xunit;
using ConfigSnowflakes = MELSALIO.ScreenSavers.Snowflakes.Config.ConfigSnowflakes;
using SnowflakesForm = MELSALIO.ScreenSavers.Snowflakes.FormMain;
using SnowflakesView = MELSALIO.ScreenSavers.Snowflakes.Views.View;

namespace MELSALIO.Tests
{
	public class SnowflakesTests
	{
		private static Bitmap Rows(Bitmap oShot, int nTop, int nBottom)
		{
			// Rows takes rows from nTop up to but not including nBottom; it needs 0 <= nTop <
			// nBottom <= height, or Clone throws. For a 400-high shot, Rows(shot, 0, 100) is the
			// top quarter.
			return oShot.Clone(new Rectangle(0, nTop, oShot.Width, nBottom - nTop), oShot.PixelFormat);
		}

		[Fact]
		public void SnowFallsOverTheBackgroundOfThePresetChosenInThePanel()
		{
			ConfigSnowflakes oConfig = new ConfigSnowflakes();
			ComboBox oPresets = (ComboBox)oConfig.Controls["comboBoxPreset"];
			foreach (object oItem in oPresets.Items)
			{
				// There is no break, so the last item with this text is chosen; with none, the
				// preset stays as constructed.
				if (oItem.ToString() == "Forest night")
				{
					oPresets.SelectedItem = oItem;
				}
			}
			Options oOptions = new Options();
			Assert.True(oConfig.ToOptions(oOptions));

			SnowflakesForm oForm = new SnowflakesForm();
			oForm.FullScreen = false;
			oForm.FromOptions(oOptions);
			oForm.Show();
			Ui.Pump(1500);
			using (Bitmap oShot = Ui.Capture(oForm.Controls["view1"]))
			using (Bitmap oTop = Rows(oShot, 0, oShot.Height / 4))
			using (Bitmap oSky = Rows(oShot, 0, oShot.Height - 40))
			{
				// The preset's gradient starts dark green at the top; the clock text stays below.
				int nAll = Ui.Count(oTop, c => true);
				int nGreen = Ui.Count(oTop, c => c.G > 25 && c.R < 20 && c.B < 20);
				int nSnow = Ui.Count(oSky, c => c.R > 100 && c.G > 100 && c.B > 100, 1);
				Assert.True(nGreen > nAll / 2, "background from the panel's preset: " + nGreen + " of " + nAll);
				Assert.True(nSnow > 50, "flakes drawn over it: " + nSnow);
			}
			oForm.Close();
		}

		[Fact]
		public void PanelReopensOnTheSavedSettings()
		{
			Options oSaved = new Options();
			Options oSection = oSaved.GetOptions("Snowflakes");
			oSection.SetValue("ColorBack1", "-65536");
			oSection.SetValue("BackAutomatic", "0");
			oSection.SetValue("ParticleCount", "5");
			ConfigSnowflakes oConfig = new ConfigSnowflakes();
			((ComboBox)oConfig.Controls["comboBoxPreset"]).SelectedIndex = 1;

			// Preset 1 is selected before FromOptions, so the values read back must be the saved
			// ones rather than the preset's.
			Assert.True(oConfig.FromOptions(oSaved));
			Options oOptions = new Options();
			Assert.True(oConfig.ToOptions(oOptions));
			Options oWritten = oOptions.GetOptions("Snowflakes");
			Assert.Equal("-65536", oWritten.GetValue("ColorBack1", ""));
			Assert.Equal("0", oWritten.GetValue("BackAutomatic", ""));
			Assert.Equal("5", oWritten.GetValue("ParticleCount", ""));
		}

		[Fact]
		public void DaysLeftTo29FebruaryCountInAnyYear()
		{
			// The countdown to a preset date, as the date line shows it.
			MethodInfo oDaysLeft = typeof(SnowflakesView).GetNestedType("DateSorter", BindingFlags.NonPublic).GetMethod("GetDaysLeft");
			int nDays = (int)oDaysLeft.Invoke(null, new object[] { new DateTime(2024, 2, 29) });
			// The count must lie from 0 to 365 inclusive, whichever year the test runs in.
			Assert.InRange(nDays, 0, 365);
		}

		[Fact]
		public void SnowBankRisesWhereFlakesLand()
		{
			// Black sky, hidden text, large fast flakes: the bank is the only thing that stays.
			Options oOptions = new Options();
			Options oSection = oOptions.GetOptions("Snowflakes");
			oSection.SetValue("BackAutomatic", "0");
			oSection.SetValue("ColorBack1", "-16777216");
			oSection.SetValue("ColorBack2", "-16777216");
			oSection.SetValue("ColorText1", "0");
			oSection.SetValue("ParticleSizeMin", "7");
			oSection.SetValue("ParticleSizeMax", "7");
			// Flake sizes fixed at 7 and a high vertical speed let flakes reach the bottom within
			// the wait.
			oSection.SetValue("ParticleSpeedY", "100");
			SnowflakesForm oForm = new SnowflakesForm();
			oForm.FullScreen = false;
			oForm.FromOptions(oOptions);
			oForm.Show();
			Control oView = oForm.Controls["view1"];
			Ui.Pump(300);
			int nBefore;
			using (Bitmap oShot = Ui.Capture(oView))
			using (Bitmap oBand = Rows(oShot, oShot.Height - 100, oShot.Height - 60))
			{
				nBefore = Ui.Count(oBand, c => c.R > 120, 2);
			}
			Ui.Pump(4000);
			using (Bitmap oShot = Ui.Capture(oView))
			using (Bitmap oBand = Rows(oShot, oShot.Height - 100, oShot.Height - 60))
			{
				int nAll = Ui.Count(oBand, c => true, 2);
				int nAfter = Ui.Count(oBand, c => c.R > 120, 2);
				// Multiplying before dividing keeps the integer limits exact. If nAll is 200,
				// nBefore must be under 80 and nAfter must be over 180.
				Assert.True(nBefore < nAll * 4 / 10, "little snow low down at the start: " + nBefore + " of " + nAll);
				Assert.True(nAfter > nAll * 9 / 10, "the bank covers it later: " + nAfter + " of " + nAll);
			}
			oForm.Close();
		}
	}
}
