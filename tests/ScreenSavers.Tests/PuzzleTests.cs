/*
 * Tests each puzzle style. A red form covering the screen is shown behind the saver so it has a
 * known picture to start from. The saver is then checked to pick the view class for its style, to
 * start from that red picture, and to change it over time. A second test goes from the settings
 * panel through Options to a full-screen saver that a click ends.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using MELSALIO.Classes;
using MELSALIO.ScreenSavers.Puzzle;
using MELSALIO.ScreenSavers.Puzzle.Views;
using Xunit;
using PuzzleForm = MELSALIO.ScreenSavers.Puzzle.FormMain;

namespace MELSALIO.Tests
{
	public class PuzzleTests
	{
		[Theory]
		[InlineData("0", typeof(ViewPuzzleFall))]
		[InlineData("1", typeof(ViewPuzzleMosaic))]
		[InlineData("2", typeof(ViewPuzzleSwapPair))]
		public void EachStylePlaysOnTheScreensPicture(string sStyle, Type oViewType)
		{
			// A red screen for the view to take its picture of.
			Form oBehind = new Form { FormBorderStyle = FormBorderStyle.None, BackColor = Color.Red, StartPosition = FormStartPosition.Manual, Bounds = Screen.PrimaryScreen.Bounds };
			oBehind.Show();
			Ui.Pump(300);

			// The saver as App runs it.
			Options oOptions = new Options();
			oOptions.SetValue("Puzzle-Style", sStyle);
			PuzzleForm oForm = new PuzzleForm();
			oForm.FullScreen = false;
			oForm.FromOptions(oOptions);
			oForm.Show();
			Control oView = oForm.Controls["view1"];
			Assert.IsType(oViewType, oView);
			Ui.Pump(300);
			using (Bitmap oFirst = Ui.Capture(oView))
			{
				Ui.Pump(2700);
				using (Bitmap oLater = Ui.Capture(oView))
				{
					int nAll = Ui.Count(oFirst, c => true, 8);
					int nRed = Ui.Count(oFirst, c => c.R > 150 && c.G < 60 && c.B < 60, 8);
					int nChanged = 0;
					// Both captures are sampled on the same grid of every eighth row and column. A
					// point counts as changed when its summed R, G, B difference exceeds 40; for
					// example, (200,0,0) to (170,15,0) gives 30+15=45.
					for (int y = 0; y < oFirst.Height; y += 8)
					{
						for (int x = 0; x < oFirst.Width; x += 8)
						{
							Color c1 = oFirst.GetPixel(x, y), c2 = oLater.GetPixel(x, y);
							if (Math.Abs(c1.R - c2.R) + Math.Abs(c1.G - c2.G) + Math.Abs(c1.B - c2.B) > 40)
							{
								nChanged++;
							}
						}
					}
					Assert.True(nRed > nAll / 2, "the screen's picture: " + nRed + " of " + nAll);
					// At least a tenth of the sampled points must have changed between the two
					// captures.
					Assert.True(nChanged > nAll / 10, "it plays: " + nChanged + " of " + nAll + " changed");
				}
			}
			oForm.Close();
			oBehind.Close();
		}

		[Fact]
		public void PanelStyleReachesTheSaver()
		{
			// The panel as FormAbout uses it: a stored style is selected, the one chosen is saved.
			Options oOptions = new Options();
			oOptions.SetValue("Puzzle-Style", "1");
			ConfigPuzzle oConfig = new ConfigPuzzle();
			oConfig.FromOptions(oOptions);
			ComboBox oList = (ComboBox)oConfig.Controls["comboBoxStyle"];
			Assert.Equal("Mosaic", oList.Text);
			// The index is written as the value, so index 2 becomes style "2".
			oList.SelectedIndex = 2;
			oConfig.ToOptions(oOptions);
			Assert.Equal("2", oOptions.GetValue("Puzzle-Style", ""));

			// The saver as App runs it with /s; a click on the view ends it.
			PuzzleForm oForm = new PuzzleForm();
			// FullScreen true is what lets the click end the form, as FoundationTests checks for
			// the calendar clock.
			oForm.FullScreen = true;
			oForm.FromOptions(oOptions);
			bool bClosed = false;
			oForm.FormClosed += (s, e) => bClosed = true;
			oForm.Show();
			Ui.Pump(300);
			Control oView = oForm.Controls["view1"];
			Assert.IsType<ViewPuzzleSwapPair>(oView);
			typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(oView, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
			Ui.Pump(100);
			Assert.True(bClosed);
			oForm.Dispose();
			oConfig.Dispose();
		}
	}
}
