using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MELSALIO.Tests
{
	/// <summary>Shows forms under the X server of DISPLAY and reads back what they drew.</summary>
	static class Ui
	{
		/// <summary>Runs the message loop for the given time.</summary>
		public static void Pump(int nMilliseconds)
		{
			DateTime oEnd = DateTime.Now.AddMilliseconds(nMilliseconds);
			while (DateTime.Now < oEnd)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		/// <summary>
		/// Runs the start, which enters a message loop (Application.Run or ShowDialog); once a
		/// form that was not open before shows, a timer in that loop hands it to the action, which
		/// closes it. Returns that form, or null when none showed.
		/// </summary>
		public static Form WhenShown(Action fStart, Action<Form> fOnShown)
		{
			List<Form> arBefore = new List<Form>();
			foreach (Form oOpen in Application.OpenForms)
			{
				arBefore.Add(oOpen);
			}
			Form oShown = null;
			System.Windows.Forms.Timer oTimer = new System.Windows.Forms.Timer { Interval = 500 };
			oTimer.Tick += (s, e) =>
			{
				foreach (Form oOpen in Application.OpenForms)
				{
					if (!arBefore.Contains(oOpen) && oShown == null)
					{
						oShown = oOpen;
						oTimer.Stop();
						try
						{
							fOnShown(oOpen);
						}
						catch
						{
							// What the action could not read shows in the test's asserts.
							oOpen.Close();
						}
						return;
					}
				}
			};
			oTimer.Start();
			fStart();
			oTimer.Dispose();
			return oShown;
		}

		/// <summary>The control's pixels as they stand on the screen.</summary>
		public static Bitmap Capture(Control oControl)
		{
			Rectangle oBounds = oControl.RectangleToScreen(oControl.ClientRectangle);
			Bitmap oBitmap = new Bitmap(oBounds.Width, oBounds.Height);
			using (Graphics oGraphics = Graphics.FromImage(oBitmap))
			{
				oGraphics.CopyFromScreen(oBounds.Location, Point.Empty, oBounds.Size);
			}
			return oBitmap;
		}

		/// <summary>How many pixels of the bitmap satisfy the test, sampled on a grid.</summary>
		public static int Count(Bitmap oBitmap, Func<Color, bool> fTest, int nStep = 4)
		{
			int nCount = 0;
			for (int y = 0; y < oBitmap.Height; y += nStep)
			{
				for (int x = 0; x < oBitmap.Width; x += nStep)
				{
					if (fTest(oBitmap.GetPixel(x, y)))
					{
						nCount++;
					}
				}
			}
			return nCount;
		}
	}
}
