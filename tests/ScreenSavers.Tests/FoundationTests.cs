/*
 * Tests shared building blocks: Options saving to and loading from an XML file, and calendar
 * colour settings read from preset XML text. It also checks that a mouse click closes a saver
 * window only in full-screen mode, that the bit-blit control keeps its previous frame, and that
 * the calendar clock draws with colours from Options.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MELSALIO.Classes;
using Xunit;
using CalendarSettings = MELSALIO.ScreenSavers.Clocks.ClockCalendar.Classes.ColorSettings;
using CalendarForm = MELSALIO.ScreenSavers.Clocks.ClockCalendar.FormMain;

namespace MELSALIO.Tests
{
	public class FoundationTests
	{
		[Fact]
		public void OptionsRoundTripThroughAFile()
		{
			// GetTempFileName creates the file empty, which the second half of the test relies on.
			string sPath = Path.GetTempFileName();
			Options oOptions = new Options();
			oOptions.SetValue("ScreenSaverType", "Clocks-Calendar");
			oOptions.GetOptions("Clock").GetOptions("ClockCalendar").SetValue("ColorBack1", "-65536");
			Assert.True(oOptions.ToXmlFile(sPath));

			Options oRead = new Options();
			Assert.True(oRead.FromXmlFile(sPath));
			Assert.Equal("Clocks-Calendar", oRead.GetValue("ScreenSaverType", ""));
			Assert.Equal("-65536", oRead.GetOptions("Clock").GetOptions("ClockCalendar").GetValue("ColorBack1", ""));
			// A missing key yields the default passed in.
			Assert.Equal("none", oRead.GetValue("Missing", "none"));

			// OptionsPath.Get leaves an empty file behind; neither it nor a missing file loads.
			File.WriteAllText(sPath, "");
			Assert.False(new Options().FromXmlFile(sPath));
			File.Delete(sPath);
			Assert.False(new Options().FromXmlFile(sPath));
		}

		[Fact]
		public void CalendarPresetTextLoadsThroughFromXmlString()
		{
			// The text keeps line breaks and indentation between elements, so whitespace there
			// must not stop the parse.
			CalendarSettings oSettings = new CalendarSettings("<ClockCalendar>\r\n                  <FontName>Verdana</FontName>\r\n                  <ColorBack1>-16760832</ColorBack1>\r\n                  <BackGradient>1</BackGradient>\r\n                </ClockCalendar>");
			Assert.Equal("Verdana", oSettings.FontName);
			Assert.Equal(-16760832, oSettings.ColorBack1.ToArgb());
			// BackGradient 1 is expected to map to the vertical gradient mode.
			Assert.Equal(System.Drawing.Drawing2D.LinearGradientMode.Vertical, oSettings.BackMode);
		}

		[Theory]
		[InlineData(true, true)]
		[InlineData(false, false)]
		public void ClickOnTheViewClosesOnlyFullScreen(bool bFullScreen, bool bClosed)
		{
			CalendarForm oForm = new CalendarForm();
			oForm.FullScreen = bFullScreen;
			bool bWasClosed = false;
			oForm.FormClosed += (s, e) => bWasClosed = true;
			oForm.Show();
			Ui.Pump(200);
			Control oView = oForm.Controls["view1"];
			// OnMouseDown is protected, so reflection is used to raise on the view the mouse-down
			// a left click at 5,5 would give.
			typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(oView, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
			Ui.Pump(100);
			Assert.Equal(bClosed, bWasClosed);
			oForm.Dispose();
		}

		private class TwoFrames : ControlBitBlit
		{
			public int Frame;
			public override bool Render(Graphics oGraphics)
			{
				// The first Render clears to black and fills red at 0 to 10. Later calls draw only
				// blue at 20 to 30 without clearing, so the red can survive only if the second
				// frame is drawn over the first one's pixels.
				if (Frame++ == 0)
				{
					oGraphics.Clear(Color.Black);
					oGraphics.FillRectangle(Brushes.Red, 0, 0, 10, 10);
				}
				else
				{
					oGraphics.FillRectangle(Brushes.Blue, 20, 0, 10, 10);
				}
				return true;
			}
		}

		[Fact]
		public void BitBlitKeepsTheLastFrame()
		{
			Form oForm = new Form { ClientSize = new Size(100, 50) };
			TwoFrames oView = new TwoFrames { Dock = DockStyle.Fill };
			oForm.Controls.Add(oView);
			oForm.Show();
			Ui.Pump(200);
			// Frame is reset because showing the form may already have rendered. The two Refresh
			// calls are meant to draw frame 0 and then frame 1.
			oView.Frame = 0;
			oView.Refresh();
			oView.Refresh();
			Ui.Pump(100);
			using (Bitmap oShot = Ui.Capture(oView))
			{
				Assert.Equal(Color.Red.ToArgb(), oShot.GetPixel(5, 5).ToArgb());
				Assert.Equal(Color.Blue.ToArgb(), oShot.GetPixel(25, 5).ToArgb());
			}
			oForm.Dispose();
		}

		[Fact]
		public void CalendarClockShowsInAWindowWithItsOptions()
		{
			Options oOptions = new Options();
			Options oSection = oOptions.GetOptions("Clock").GetOptions("ClockCalendar");
			oSection.SetValue("ColorBack1", Color.FromArgb(255, 0, 0).ToArgb().ToString());
			oSection.SetValue("ColorBack2", Color.FromArgb(255, 0, 0).ToArgb().ToString());
			CalendarForm oForm = new CalendarForm();
			oForm.FullScreen = false;
			oForm.FromOptions(oOptions);
			oForm.Show();
			Ui.Pump(1500);
			using (Bitmap oShot = Ui.Capture(oForm.Controls["view1"]))
			{
				int nAll = Ui.Count(oShot, c => true);
				int nRed = Ui.Count(oShot, c => c.R > 200 && c.G < 50 && c.B < 50);
				// The red background passes only with G under 50, so any pixel with G over 100
				// belongs to what is drawn over it.
				int nDrawn = Ui.Count(oShot, c => c.G > 100);
				Assert.True(nRed > nAll / 2, "background from the options: " + nRed + " of " + nAll);
				Assert.True(nDrawn > 0, "the clock and calendar are drawn over it");
			}
			oForm.Close();
		}
	}
}
