/*
 * Draws a digital clock: the hour and the minute in large bold digits on either side of the
 * horizontal center, a date line below them, and a colon that shows only on even seconds, so it
 * blinks. A 500 ms timer invalidates the control, which makes OnPaint call Render about twice a
 * second. Render paints the whole surface on each call and creates and disposes its own fonts,
 * brush and string formats each time.
 */
namespace MELSALIO.ScreenSavers.Clocks.DigitalSimple
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Text;
	using System.Windows.Forms;

	public class ViewClockDigitalSimple : Control
	{
		private System.Windows.Forms.Timer m_oTimer = new System.Windows.Forms.Timer(); 

		public ViewClockDigitalSimple()
		{
			// The background is painted inside Render, so skipping the separate background pass
			// avoids a flash between erase and paint; ResizeRedraw repaints the whole control when
			// it is resized.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);

			// Half a second is shorter than the one-second blink period, so each change of the
			// colon shows up within 500 ms.
			m_oTimer.Interval = 500;
			m_oTimer.Tick += new EventHandler(Timer_Tick);
			m_oTimer.Enabled = true;

		}

		protected override void Dispose(bool disposing)
		{
			// The timer would otherwise keep ticking for the disposed control.
			if(disposing)
			{
				m_oTimer.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Left empty on purpose: Render clears the background or draws the background image
		/// itself.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			Render(e.Graphics);
		}

		void Timer_Tick(object sender, EventArgs e)
		{
			this.Invalidate();
		}

		private void Render(Graphics oGraphics)
		{
			// An empty control has nothing to draw, and a zero height would give zero-sized fonts.
			if(oGraphics == null || this.Width < 1 || this.Height < 1)
			{
				return;
			}

			oGraphics.InterpolationMode = InterpolationMode.Bilinear;
			oGraphics.SmoothingMode = SmoothingMode.AntiAlias;
			oGraphics.TextRenderingHint = TextRenderingHint.AntiAlias;

			if(this.BackgroundImage != null)
			{
				oGraphics.DrawImage(this.BackgroundImage, 0, 0, this.Width, this.Height); 
			}
			else
			{
				oGraphics.Clear(this.BackColor);
			}

			// Sizes follow the control. For example, at 800x600 the digits are 200 px tall, the
			// date is 28 px, the center is at x 400 and the digits' baseline is at y 400.
			int nHeightText = this.Height / 3;
			int nHeightTextDate = nHeightText / 7;
			int nWidthText = this.Width / 2;
			int nMarginBottom = 2 * this.Height / 3;

			String strHour = DateTime.Now.Hour.ToString("00");
			String strMin = DateTime.Now.Minute.ToString("00");
			String strDate = DateTime.Now.ToString("d MMMM yyyy, dddd");

			SolidBrush br = new SolidBrush(this.ForeColor);
			// The hour box ends at the center and at the baseline, and Far alignment puts the
			// hour's bottom-right corner there. The minute box starts at the center with Near
			// alignment, so the two numbers meet in the middle.
			Rectangle rcHour = new Rectangle(nWidthText - 1000, nMarginBottom - 1000, 1000, 1000);
			Rectangle rcMin = new Rectangle(nWidthText, nMarginBottom - 1000, 1000, 1000);
			// The date box begins a tenth of the digit height above the baseline and is centered
			// across the full width.
			Rectangle rcDate = new Rectangle(0, nMarginBottom - nHeightText / 10, this.Width, 1000);
			Rectangle rcDots = new Rectangle(0, 0, this.Width, nMarginBottom);
			Font oTimeFont = new Font(this.Font.FontFamily, nHeightText, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel); 
			Font oDateFont = new Font(this.Font.FontFamily, nHeightTextDate, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel); 

			StringFormat sfHour = new StringFormat();
			sfHour.Alignment = System.Drawing.StringAlignment.Far;
			sfHour.LineAlignment = System.Drawing.StringAlignment.Far;

			StringFormat sfMin = new StringFormat();
			sfMin.Alignment = System.Drawing.StringAlignment.Near;
			sfMin.LineAlignment = System.Drawing.StringAlignment.Far;

			StringFormat sfDate = new StringFormat();
			sfDate.Alignment = System.Drawing.StringAlignment.Center;
			sfDate.LineAlignment = System.Drawing.StringAlignment.Near;

			StringFormat sfDots = new StringFormat();
			sfDots.Alignment = System.Drawing.StringAlignment.Center;
			sfDots.LineAlignment = System.Drawing.StringAlignment.Far;

			oGraphics.DrawString(strHour, oTimeFont, br, rcHour, sfHour);
			oGraphics.DrawString(strMin, oTimeFont, br, rcMin, sfMin);
			oGraphics.DrawString(strDate, oDateFont, br, rcDate, sfDate);

			// The colon is drawn only on even seconds, so it is on for one second and off for the
			// next.
			if(System.DateTime.Now.Second % 2 == 0)
			{
				oGraphics.DrawString(":", oTimeFont, br, rcDots, sfDots);
			}

			br.Dispose();
			oTimeFont.Dispose();
			oDateFont.Dispose();
			sfHour.Dispose();
			sfMin.Dispose();
			sfDate.Dispose();
			sfDots.Dispose();
		}
	}
}
