using System;
using System.Drawing;
using System.Windows.Forms;
using MELSALIO.Classes;
using MELSALIO.ScreenSavers.Trees;
using Xunit;
using TreesForm = MELSALIO.ScreenSavers.Trees.FormMain;

namespace MELSALIO.Tests
{
	public class TreesTests
	{
		[Theory]
		[InlineData(true, "1")]
		[InlineData(false, "0")]
		public void PanelChoiceShowsOrHidesTheClockUnderGrowingTrees(bool bShowClock, string sStored)
		{
			// The panel as FormAbout uses it: loaded from options without the key, then saved.
			Options oOptions = new Options();
			ConfigTrees oConfig = new ConfigTrees();
			oConfig.FromOptions(oOptions);
			CheckBox oCheck = (CheckBox)oConfig.Controls["checkBoxShowClock"];
			Assert.True(oCheck.Checked);
			oCheck.Checked = bShowClock;
			oConfig.ToOptions(oOptions);
			Assert.Equal(sStored, oOptions.GetValue("Trees-ShowClock", ""));

			// The saver as App runs it.
			TreesForm oForm = new TreesForm();
			oForm.FullScreen = false;
			oForm.FromOptions(oOptions);
			oForm.Show();
			Ui.Pump(2000);
			using (Bitmap oShot = Ui.Capture(oForm.Controls["view1"]))
			{
				// The forest is all but the bottom 100 pixels; the clock and date sit at the top of
				// that strip, above the signature in its last 18 pixels.
				int nForest = 0, nClock = 0;
				for (int y = 0; y < oShot.Height - 25; y += 2)
				{
					for (int x = 0; x < oShot.Width; x += 2)
					{
						Color c = oShot.GetPixel(x, y);
						if (y < oShot.Height - 105 && c.R + c.G + c.B > 60)
						{
							nForest++;
						}
						else if (y > oShot.Height - 95 && c.R > 100 && c.G > 100 && c.B > 100)
						{
							nClock++;
						}
					}
				}
				Assert.True(nForest > 20, "trees grown: " + nForest);
				Assert.Equal(bShowClock, nClock > 20);
			}
			oForm.Close();
			oConfig.Dispose();
		}
	}
}
