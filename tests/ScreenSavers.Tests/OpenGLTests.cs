/*
 * Tests that the 3D flip clock, opened windowed with default Options, gets a GL context and draws
 * bright tiles over a dark, cleared background.
 */
using System.Drawing;
using MELSALIO.Classes;
using MELSALIO.Classes.OpenGL;
using Xunit;
using FlipForm = MELSALIO.ScreenSavers.Clocks.Flip3D.FormMain;

namespace MELSALIO.Tests
{
	public class OpenGLTests
	{
		[Fact]
		public void FlipClockDrawsItsTilesThroughOpenGL()
		{
			FlipForm oForm = new FlipForm();
			oForm.FullScreen = false;
			oForm.FromOptions(new Options());
			oForm.Show();
			Ui.Pump(1000);
			// Control resolves through the MELSALIO usings, since System.Windows.Forms is not
			// imported, and that type is the one asserted to be valid.
			Control oView = (Control)oForm.Controls["view1"];
			Assert.True(oView.IsValid, "a GL context on the control's window");
			using (Bitmap oShot = Ui.Capture(oView))
			{
				int nAll = Ui.Count(oShot, c => true);
				// The tiles carry the white placeholder digits on the cleared black background.
				int nTiles = Ui.Count(oShot, c => c.GetBrightness() > 0.5f);
				int nBlack = Ui.Count(oShot, c => c.GetBrightness() < 0.1f);
				// Each share only needs to pass one twentieth, that is 5%, of all pixels.
				Assert.True(nTiles > nAll / 20, "tiles drawn: " + nTiles + " of " + nAll);
				Assert.True(nBlack > nAll / 20, "background cleared: " + nBlack + " of " + nAll);
			}
			oForm.Close();
		}
	}
}
