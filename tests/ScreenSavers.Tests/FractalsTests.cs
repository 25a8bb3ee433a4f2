using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using MELSALIO.Classes;
using MELSALIO.Classes.Fractals.Async;
using MELSALIO.Classes.Fractals.View;
using Xunit;
using FractalsForm = MELSALIO.ScreenSavers.Fractals.FormMain;

namespace MELSALIO.Tests
{
	public class FractalsTests
	{
		private static FractalsForm ShowForm()
		{
			FractalsForm oForm = new FractalsForm();
			oForm.FullScreen = false;
			oForm.FromOptions(new Options());
			oForm.Show();
			Ui.Pump(1500);
			return oForm;
		}

		/// <summary>Whether the render thread of the view's current zoom has left its loop.</summary>
		private static bool RenderThreadEnded(ZoomView oView)
		{
			FieldInfo oField = typeof(ZoomView).GetField("m_oAsyncInfo", BindingFlags.Instance | BindingFlags.NonPublic);
			return ((ZoomRenderer.ThreadInfo)oField.GetValue(oView)).ThreadStop;
		}

		[Fact]
		public void ZoomsInAWindowAndEndsItsRenderThreadOnClose()
		{
			FractalsForm oForm = ShowForm();
			ZoomView oView = (ZoomView)oForm.Controls["view1"];
			using (Bitmap oFirst = Ui.Capture(oView))
			{
				Ui.Pump(1000);
				using (Bitmap oSecond = Ui.Capture(oView))
				{
					int nAll = Ui.Count(oFirst, c => true);
					int nChanged = 0;
					for (int y = 0; y < oFirst.Height; y += 4)
					{
						for (int x = 0; x < oFirst.Width; x += 4)
						{
							if (oFirst.GetPixel(x, y) != oSecond.GetPixel(x, y))
							{
								nChanged++;
							}
						}
					}
					Assert.True(nChanged > nAll / 100, "new frames are drawn: " + nChanged + " of " + nAll + " pixels changed");
				}
			}
			Assert.False(RenderThreadEnded(oView));

			// The render thread is a foreground thread: were it left running, the program would
			// never end.
			oForm.Close();
			Ui.Pump(500);
			Assert.True(RenderThreadEnded(oView));
		}

		[Fact]
		public void AnEndedZoomStartsTheNext()
		{
			FractalsForm oForm = ShowForm();
			ZoomView oView = (ZoomView)oForm.Controls["view1"];
			// Ends the render thread as a zoom at its depth does, then lets the view run on: once
			// its zoom passes 1 it stops and raises ViewStopped.
			oView.Stop();
			oView.Resume();
			Ui.Pump(4000);
			Assert.True(oView.IsStarted(), "the form started the next zoom");
			Assert.False(RenderThreadEnded(oView));
			oForm.Close();
			Ui.Pump(500);
		}
	}
}
