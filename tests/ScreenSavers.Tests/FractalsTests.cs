using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using MELSALIO.Classes;
using MELSALIO.Classes.Fractals.Async;
using MELSALIO.Classes.Fractals.View;
using Xunit;
using FractalsForm = MELSALIO.ScreenSavers.Fractals.FormMain;
using OlderRenderer = MELSALIO.ScreenSavers.Fractals.Async.ZoomRenderer;
using OlderImages = MELSALIO.ScreenSavers.Fractals.Async.ZoomImages;
using OlderImage = MELSALIO.ScreenSavers.Fractals.Async.ZoomImage;
using OlderCore = MELSALIO.ScreenSavers.Fractals.Core;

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

		/// <summary>Whether the test turns true within the time.</summary>
		private static bool Within(Func<bool> fTest, int nMilliseconds)
		{
			DateTime oEnd = DateTime.Now.AddMilliseconds(nMilliseconds);
			while (!fTest() && DateTime.Now < oEnd)
			{
				Thread.Sleep(20);
			}
			return fTest();
		}

		/// <summary>
		/// A stop right after the start ends the render thread, and the same info then starts it
		/// again. The new thread races the stop for its first lines, so the stop is tried fifty times.
		/// </summary>
		private static void StopsRightAfterStartAndStartsAgain(Action fStart, Action fStop, Func<bool> fEnded)
		{
			for (int i = 0; i < 50; i++)
			{
				fStart();
				fStop();
				Assert.True(Within(fEnded, 3000), "a stop right after the start ends the render thread");
			}
			fStart();
			Thread.Sleep(300);
			Assert.False(fEnded(), "the same info starts the render thread again");
			fStop();
			Assert.True(Within(fEnded, 3000), "the last stop ends it");
		}

		[Fact]
		public void BothRenderersStopRightAfterTheStartAndStartAgain()
		{
			ZoomImage oSeed = new ZoomImage { DataImage = new Classes.Fractals.Core.Image() };
			oSeed.DataImage.Create(64, 64);
			ZoomRenderer.ThreadInfo oInfo = new ZoomRenderer.ThreadInfo { Images = new ZoomImages(), Renderer = new Classes.Fractals.Core.Mandelbrot() };
			oInfo.Images.Add(oSeed);
			ZoomRenderer oRenderer = new ZoomRenderer();
			StopsRightAfterStartAndStartsAgain(() => oRenderer.Start(oInfo), oRenderer.Stop, () => oInfo.ThreadStop);

			OlderImage oOlderSeed = new OlderImage { DataImage = new OlderCore.Image() };
			oOlderSeed.DataImage.Create(64, 64);
			OlderRenderer.ThreadInfo oOlderInfo = new OlderRenderer.ThreadInfo { Images = new OlderImages(), Renderer = new OlderCore.Mandelbrot() };
			oOlderInfo.Images.Add(oOlderSeed);
			OlderRenderer oOlder = new OlderRenderer();
			StopsRightAfterStartAndStartsAgain(() => oOlder.Start(oOlderInfo), oOlder.Stop, () => oOlderInfo.ThreadStop);
		}

		[Fact]
		public void ABuildThatThrowsEndsBothRenderThreads()
		{
			// A frame without its data image: every build from it throws.
			ZoomRenderer.ThreadInfo oInfo = new ZoomRenderer.ThreadInfo { Images = new ZoomImages(), Renderer = new Classes.Fractals.Core.Mandelbrot() };
			oInfo.Images.Add(new ZoomImage());
			new ZoomRenderer().Start(oInfo);
			OlderRenderer.ThreadInfo oOlderInfo = new OlderRenderer.ThreadInfo { Images = new OlderImages(), Renderer = new OlderCore.Mandelbrot() };
			oOlderInfo.Images.Add(new OlderImage());
			new OlderRenderer().Start(oOlderInfo);
			Assert.True(Within(() => oInfo.ThreadStop && oOlderInfo.ThreadStop, 3000), "the render threads ended: " + oInfo.ThreadStop + ", " + oOlderInfo.ThreadStop);
		}

		[Fact]
		public void TheOlderImageWritesEachRowAtItsStride()
		{
			// Six pixels a row: the bitmap pads each row to eight bytes.
			OlderCore.Image oImage = new OlderCore.Image();
			oImage.Create(6, 3);
			for (int i = 0; i < 18; i++)
			{
				oImage[i] = i + 1;
			}
			Bitmap oBitmap = null;
			Assert.True(oImage.ToBitmap(ref oBitmap));
			BitmapData oData = oBitmap.LockBits(new Rectangle(0, 0, 6, 3), ImageLockMode.ReadOnly, PixelFormat.Format8bppIndexed);
			byte[] arRows = new byte[oData.Stride * 3];
			Marshal.Copy(oData.Scan0, arRows, 0, arRows.Length);
			oBitmap.UnlockBits(oData);
			oBitmap.Dispose();
			for (int i = 0; i < 18; i++)
			{
				Assert.Equal(i + 1, arRows[i / 6 * oData.Stride + i % 6]);
			}
		}
	}
}
