using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using MELSALIO.Classes;
using MELSALIO.ScreenSavers.Matrix;
using MELSALIO.ScreenSavers.Matrix.Controls;
using Xunit;

namespace MELSALIO.Tests
{
	public class MatrixTests
	{
		private static string Argb(Color oColor)
		{
			return oColor.ToArgb().ToString(CultureInfo.InvariantCulture);
		}

		[Fact]
		public void FormMainRainsInTheColourAndPresetOfTheOptions()
		{
			Options oOptions = new Options();
			oOptions.SetValue("Matrix-Preset", "4");
			oOptions.SetValue("Matrix-Color", Argb(Color.Blue));
			FormMain oForm = new FormMain();
			oForm.FullScreen = false;
			oForm.FromOptions(oOptions);
			oForm.Show();
			Ui.Pump(2000);
			ViewMatrix oView = (ViewMatrix)oForm.Controls["view1"];
			Assert.True(oView.IsValid, "a GL context on the view");
			Assert.Equal(ViewMatrix.Presets.Rain, oView.CameraPreset);
			using (Bitmap oShot = Ui.Capture(oView))
			{
				int nAll = Ui.Count(oShot, c => true);
				// The placeholder glyphs are solid squares tinted by the colour; the highlights
				// (R = G) and blue never make a green pixel, the default colour would.
				int nBlue = Ui.Count(oShot, c => c.B > c.R + 30 && c.B > c.G + 30);
				int nGreen = Ui.Count(oShot, c => c.G > c.R + 30 && c.G > c.B + 30);
				Assert.True(nBlue > nAll / 100, "blue letters: " + nBlue + " of " + nAll);
				Assert.Equal(0, nGreen);
			}
			oForm.Close();
			oForm.Dispose();
		}

		[Fact]
		public void PanelWritesThePresetAndTheChosenColour()
		{
			// Untouched, the panel writes the form's defaults: Surface and 0 for the default colours.
			Options oDefaults = new Options();
			new ConfigMatrix().ToOptions(oDefaults);
			Assert.Equal("5", oDefaults.GetValue("Matrix-Preset", ""));
			Assert.Equal("0", oDefaults.GetValue("Matrix-Color", ""));

			Options oOptions = new Options();
			oOptions.SetValue("Matrix-Preset", "2");
			oOptions.SetValue("Matrix-Color", Argb(Color.Red));
			ConfigMatrix oConfig = new ConfigMatrix();
			oConfig.FromOptions(oOptions);
			ColorPicker oPicker = (ColorPicker)oConfig.Controls["colorPicker"];
			Assert.Equal(Color.Red.ToArgb(), oPicker.SelectedColor.ToArgb());
			// What the colour dialog sets when the user picks blue.
			oPicker.SelectedColor = Color.Blue;

			Options oWritten = new Options();
			oConfig.ToOptions(oWritten);
			Assert.Equal("2", oWritten.GetValue("Matrix-Preset", ""));
			Assert.Equal(Argb(Color.Blue), oWritten.GetValue("Matrix-Color", ""));
		}
	}
}
