/*
 * Draws an analog clock beside a month calendar, refreshed by a 500 ms timer and by normal paint
 * requests. Both paths go through DrawScreen, which renders the whole frame into a bitmap kept
 * between frames and then copies it to the control in one call, so a half-drawn frame is not
 * shown. DrawView splits the area into two side-by-side squares and hands them to DrawClock and
 * DrawCalendar, which each read the current time themselves. The brushes are created once and
 * shared by every frame, while pens, fonts and string formats are made and disposed within each
 * frame.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using MELSALIO.Classes;

namespace MELSALIO.ScreenSavers.Clocks.ClockCalendar
{
	public class ViewClockCalendar  : System.Windows.Forms.Control
	{
		/// <summary>
		/// Offscreen frame sized to the client area; DrawScreen reuses it while the size holds and
		/// replaces it when the size changes.
		/// </summary>
		private Bitmap m_oBitmap;

		private Color m_oColorBackground = Color.Black;

		private Brush m_oBrushClock;
		private Brush m_oBrushCalendarDays;
		private Brush m_oBrushCalendarNumbers;
		private Brush m_oBrushCalendarTime;

		private System.Windows.Forms.Timer m_oTimer;



		/// <summary>
		/// When true, DrawView and DrawCalendar outline the clock square, the calendar square and
		/// each calendar cell in colored rectangles.
		/// </summary>
		private bool m_bShowLayout;



		public ViewClockCalendar()
		{
			// These styles suppress background-erase flicker, and ResizeRedraw repaints the whole
			// control on resize so the size-dependent layout is recomputed.
			SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);

			// The day-number brush is much fainter (alpha 32) than the others (alpha 128), so
			// today's number, drawn with the day-name brush, stands out.
			m_oBrushClock = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(128, 255, 255, 255));
			m_oBrushCalendarDays = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(128, 255, 255, 255));
			m_oBrushCalendarNumbers = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(32, 255, 255, 255));
			m_oBrushCalendarTime = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(128, 255, 255, 255));

			// Half-second ticks keep the second hand within about half a second of the real time,
			// although it only moves on whole seconds.
			m_oTimer = new Timer();
			m_oTimer.Interval = 500;
			m_oTimer.Tick += new EventHandler(Timer_Tick);
			m_oTimer.Enabled = true;
		}

		protected override void Dispose(bool disposing)
		{
			// The timer would otherwise keep drawing for the disposed control.
			if (disposing)
			{
				m_oTimer.Dispose();
			}
			base.Dispose(disposing);
		}

		private void Timer_Tick(object sender, System.EventArgs e)
		{
			// A tick has no paint event, so null makes DrawScreen create its own Graphics for the
			// control.
			DrawScreen(null);
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			DrawScreen(e.Graphics);
		}

		/// <summary>
		/// Renders into m_oBitmap, then copies the result to oGraphics, or to a Graphics created
		/// for the control when oGraphics is null.
		/// </summary>
		private void DrawScreen(System.Drawing.Graphics oGraphics)
		{
			try
			{
				// Sizes under 2 px skip the frame; any exception later in the body is caught and
				// the frame is dropped.
				if (ClientRectangle.Width < 2 || ClientRectangle.Height < 2)
				{
					return;
				}

				// After a size change the old bitmap no longer fits, so it is released and a new
				// one of the current client size is created below.
				if (m_oBitmap != null && (ClientRectangle.Width != m_oBitmap.Width || ClientRectangle.Height != m_oBitmap.Height))
				{
					m_oBitmap.Dispose();
					GC.SuppressFinalize(m_oBitmap);
					m_oBitmap = null;
				}

				if (m_oBitmap == null)
				{
					m_oBitmap = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
				}

				if (m_oBitmap == null)
				{
					return;
				}

				using (Graphics oBitmapGraphics = Graphics.FromImage(m_oBitmap))
				{
					// The bitmap is reused, so without clearing it would still show the previous
					// frame's hands.
					oBitmapGraphics.Clear(m_oColorBackground);

					DrawView(oBitmapGraphics, ClientRectangle);
				}

				// A Graphics created here for the control is released once the frame is copied.
				Graphics oGraphicsControl = null;

				if (oGraphics == null)
				{
					oGraphics = oGraphicsControl = CreateGraphics();
				}

				oGraphics.DrawImage(m_oBitmap, ClientRectangle);

				if (oGraphicsControl != null)
				{
					oGraphicsControl.Dispose();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Lays out the clock on the left half and the calendar on the right as equal squares
		/// centered vertically. Example, 800x600 client: the 20 px margin leaves 760x560 at
		/// (20,20); nSize = min(380, 560) = 380; the clock square is at (20,110) and the calendar
		/// square at (400,110), each 380 wide, and both shrink to 340 after their own 20 px inset.
		/// </summary>
		private void DrawView(System.Drawing.Graphics oGraphics, System.Drawing.Rectangle oRectangle)
		{
			oGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			oGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			oGraphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
			oGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bicubic;

			Rectangle oCurrentRectangle = oRectangle;
			oCurrentRectangle.Inflate(-20, -20);

			// Half the width is used because two squares sit side by side; the height limit keeps
			// them from spilling vertically.
			int nSize = Math.Min(oCurrentRectangle.Width / 2, oCurrentRectangle.Height);
			Rectangle oRectangleClock = new Rectangle(oCurrentRectangle.Left + oCurrentRectangle.Width / 2 - nSize, oCurrentRectangle.Top + oCurrentRectangle.Height / 2 - nSize / 2, nSize, nSize);
			oRectangleClock.Inflate(-20, -20);
			Rectangle oRectangleCalendar = new Rectangle(oCurrentRectangle.Left + oCurrentRectangle.Width / 2, oCurrentRectangle.Top + oCurrentRectangle.Height / 2 - nSize / 2, nSize, nSize);
			oRectangleCalendar.Inflate(-20, -20);

			if (m_bShowLayout)
			{
				oGraphics.DrawRectangle(System.Drawing.Pens.Red, oRectangleClock);
				oGraphics.DrawRectangle(System.Drawing.Pens.Green, oRectangleCalendar);
			}

			// Each part is skipped when its inset square is 40 px or less.
			if (oRectangleClock.Width > 40 && oRectangleClock.Height > 40)
			{
				DrawClock(oGraphics, oRectangleClock);
			}

			if (oRectangleCalendar.Width > 40 && oRectangleCalendar.Height > 40)
			{
				DrawCalendar(oGraphics, oRectangleCalendar);
			}
		}

		/// <summary>
		/// Draws 60 dots on a circle, every fifth one larger, then the three hands for the current
		/// local time.
		/// </summary>
		private void DrawClock(System.Drawing.Graphics oGraphics, System.Drawing.Rectangle oRectangle)
		{
			float fCenterX = 0.5f * (oRectangle.Left + oRectangle.Right);
			float fCenterY = 0.5f * (oRectangle.Top + oRectangle.Bottom);
			float fWidth = 0.5f * (oRectangle.Right - oRectangle.Left);
			float fHeight = 0.5f * (oRectangle.Bottom - oRectangle.Top);
			float fRadius = Math.Min(fWidth, fHeight);
			// Dot radii scale with the clock: a 340 px square gives radius 170, big dots 3.4 and
			// small dots max(1, 0.85) = 1. The radius then drops to 166.6 so the big dots stay
			// inside the square.
			float fPenWidthBig = 0.02f * fRadius;
			float fPenWidthSmall = Math.Max(1, 0.25f * fPenWidthBig);
			// Angles start at the positive x axis; shifting by -π/2 puts zero at 12 o'clock, and
			// since screen y grows downward, rising angles run clockwise.
			float fRotate = -(float)Math.PI / 2;

			fRadius -= fPenWidthBig;

			float fPenWidth = 1f;
			for (int i = 0; i < 60; i++)
			{
				if (i % 5 == 0)
				{
					fPenWidth = fPenWidthBig;
				}
				else
				{
					fPenWidth = fPenWidthSmall;
				}

				float fAngle = (float)((2 * Math.PI) * i / 60);

				float fx1 = fCenterX + fRadius * (float)Math.Cos(fRotate + fAngle);
				float fy1 = fCenterY + fRadius * (float)Math.Sin(fRotate + fAngle);

				// Each dot is a filled circle of radius fPenWidth centered on the ring point.
				oGraphics.FillEllipse(m_oBrushClock, fx1 - fPenWidth, fy1 - fPenWidth, 2 * fPenWidth, 2 * fPenWidth);
			}

			System.DateTime oDateTime = System.DateTime.Now;

			float fScaleSeconds = fRadius;
			// Each hand is a line through the center with a short tail on the opposite side: 20%
			// of its length for seconds, 5% for the others.
			float fRotateSeconds = (float)((2 * Math.PI) * oDateTime.Second / 60);
			float fx1Seconds = fCenterX - (0.2f * fScaleSeconds) * (float)Math.Cos(fRotate + fRotateSeconds);
			float fy1Seconds = fCenterY - (0.2f * fScaleSeconds) * (float)Math.Sin(fRotate + fRotateSeconds);
			float fx2Seconds = fCenterX + (fScaleSeconds) * (float)Math.Cos(fRotate + fRotateSeconds);
			float fy2Seconds = fCenterY + (fScaleSeconds) * (float)Math.Sin(fRotate + fRotateSeconds);

			System.Drawing.Pen oPenSeconds = new Pen(m_oBrushClock, 1);
			oGraphics.DrawLine(oPenSeconds, fx1Seconds, fy1Seconds, fx2Seconds, fy2Seconds);
			oPenSeconds.Dispose();

			float fScaleMinutes = 0.75f * fRadius;
			// The minute angle counts seconds too, so the hand moves smoothly: 10:15:30 gives
			// 930/3600 of a turn.
			float fRotateMinutes = (float)((2 * Math.PI) * (oDateTime.Minute * 60 + oDateTime.Second) / 3600);
			float fx1Minutes = fCenterX - (0.05f * fScaleMinutes) * (float)Math.Cos(fRotate + fRotateMinutes);
			float fy1Minutes = fCenterY - (0.05f * fScaleMinutes) * (float)Math.Sin(fRotate + fRotateMinutes);
			float fx2Minutes = fCenterX + (fScaleMinutes) * (float)Math.Cos(fRotate + fRotateMinutes);
			float fy2Minutes = fCenterY + (fScaleMinutes) * (float)Math.Sin(fRotate + fRotateMinutes);

			System.Drawing.Pen oPenMinutes = new Pen(m_oBrushClock, 3);
			oPenMinutes.StartCap = LineCap.Round;
			oPenMinutes.EndCap = LineCap.Round;
			oGraphics.DrawLine(oPenMinutes, fx1Minutes, fy1Minutes, fx2Minutes, fy2Minutes);
			oPenMinutes.Dispose();

			float fScaleHours = 0.6f * fRadius;
			// Hour runs 0 to 23, so afternoon hours go past a full turn and land on the same spot:
			// 14:30 gives 870/720 of a turn, the same position as 2:30.
			float fRotateHours = (float)((2 * Math.PI) * (oDateTime.Hour * 60 + oDateTime.Minute) / 720);
			float fx1Hours = fCenterX - (0.05f * fScaleHours) * (float)Math.Cos(fRotate + fRotateHours);
			float fy1Hours = fCenterY - (0.05f * fScaleHours) * (float)Math.Sin(fRotate + fRotateHours);
			float fx2Hours = fCenterX + (fScaleHours) * (float)Math.Cos(fRotate + fRotateHours);
			float fy2Hours = fCenterY + (fScaleHours) * (float)Math.Sin(fRotate + fRotateHours);

			System.Drawing.Pen oPenHours = new Pen(m_oBrushClock, 5);
			oPenHours.StartCap = LineCap.Round;
			oPenHours.EndCap = LineCap.Round;
			oGraphics.DrawLine(oPenHours, fx1Hours, fy1Hours, fx2Hours, fy2Hours);
			oPenHours.Dispose();
		}

		/// <summary>
		/// Draws the long date in the bottom-right corner, a row of weekday names, and up to six
		/// rows of day numbers with Monday in the first column.
		/// </summary>
		private void DrawCalendar(System.Drawing.Graphics oGraphics, System.Drawing.Rectangle oRectangle)
		{
			// Each row is a tenth of the square's height and the font three quarters of that: a
			// 340 px square gives 34 px rows and a 25.5 px font.
			float fTextSizePixel = oRectangle.Height / 10f;
			float fTextSizeEm = 0.75f * fTextSizePixel;
			Font oFontDate = new System.Drawing.Font(this.Font.FontFamily, fTextSizeEm, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);

			// Trims half a row (17 px in that example) from both top and bottom; the value is cast
			// to int before it is halved.
			oRectangle.Inflate(0, -(int)fTextSizePixel / 2);

			// Day name on the first line, then day, month name and year on the second, in the
			// current culture; right and bottom alignment places it in the corner below the grid
			// rows.
			string strDateLong = System.DateTime.Now.ToString("dddd\r\nd MMMM yyyy");

			System.Drawing.StringFormat oStringFormatDate = new System.Drawing.StringFormat();
			oStringFormatDate.Alignment = System.Drawing.StringAlignment.Far;
			oStringFormatDate.LineAlignment = System.Drawing.StringAlignment.Far;

			oGraphics.DrawString(strDateLong, oFontDate, m_oBrushCalendarTime, oRectangle, oStringFormatDate);
			oStringFormatDate.Dispose();

			float fTop = 0;

			float fDayWidth = oRectangle.Width / 7f;
			float fDayHeight = fTextSizePixel;

			// First day of the current month, used only to find the weekday it falls on.
			DateTime oDateCurrent = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, 1);
			DateTime oDateGeneric = System.DateTime.Now;

			int nCurrentDay = 0;

			// nCurrentDay starts at minus the number of cells before the first: a month starting
			// on Wednesday gives -2, so two cells stay empty and day 1 lands in the third column.
			if (oDateCurrent.DayOfWeek == System.DayOfWeek.Monday)
			{
				nCurrentDay = 0;
			}
			else if (oDateCurrent.DayOfWeek == System.DayOfWeek.Tuesday)
			{
				nCurrentDay = -1;
			}
			else if (oDateCurrent.DayOfWeek == System.DayOfWeek.Wednesday)
			{
				nCurrentDay = -2;
			}
			else if (oDateCurrent.DayOfWeek == System.DayOfWeek.Thursday)
			{
				nCurrentDay = -3;
			}
			else if (oDateCurrent.DayOfWeek == System.DayOfWeek.Friday)
			{
				nCurrentDay = -4;
			}
			else if (oDateCurrent.DayOfWeek == System.DayOfWeek.Saturday)
			{
				nCurrentDay = -5;
			}
			else if (oDateCurrent.DayOfWeek == System.DayOfWeek.Sunday)
			{
				nCurrentDay = -6;
			}
			int nDaysInMonth = DateTime.DaysInMonth(oDateGeneric.Year, oDateGeneric.Month);

			System.Drawing.StringFormat oStringFormatDay = new System.Drawing.StringFormat();
			oStringFormatDay.Alignment = System.Drawing.StringAlignment.Far;
			oStringFormatDay.LineAlignment = System.Drawing.StringAlignment.Center;

			for (int x = 0; x < 7; x++)
			{
				// 1 January of year 1 is a Monday, so x = 0..6 yields Monday to Sunday names in
				// the current culture, matching the columns.
				System.DateTime oDate = new System.DateTime(1, 1, 1 + x);
				string strDay = oDate.ToString("ddd");

				Rectangle oDayRectangle = new Rectangle((int)(oRectangle.Left + x * fDayWidth), (int)(oRectangle.Top + fTop), (int)fDayWidth, (int)fDayHeight);

				if (m_bShowLayout)
				{
					oGraphics.DrawRectangle(System.Drawing.Pens.Turquoise, oDayRectangle);
				}

				oGraphics.DrawString(strDay, oFontDate, m_oBrushCalendarDays, oDayRectangle, oStringFormatDay);
			}

			// Numbers fill rows 1 to 6 below the weekday row; cells whose counter is outside 0 to
			// days-1 stay blank. The largest need is 6 leading blanks plus 31 days, 37 of the 42
			// cells.
			for (int y = 0; y < 6; y++)
			{
				for (int x = 0; x < 7; x++)
				{
					if (nCurrentDay >= 0 && nCurrentDay < nDaysInMonth)
					{
						string strDay = (nCurrentDay + 1).ToString(System.Globalization.NumberFormatInfo.InvariantInfo);

						Rectangle oDayRectangle = new Rectangle((int)(oRectangle.Left + x * fDayWidth), (int)(oRectangle.Top + fTop + (1 + y) * fDayHeight), (int)fDayWidth, (int)fDayHeight);

						if (m_bShowLayout)
						{
							oGraphics.DrawRectangle(System.Drawing.Pens.Magenta, oDayRectangle);
						}

						// Today's number uses the brighter day-name brush; every other number uses
						// the faint number brush.
						if (nCurrentDay + 1 != oDateGeneric.Day)
						{
							oGraphics.DrawString(strDay, oFontDate, m_oBrushCalendarNumbers, oDayRectangle, oStringFormatDay);
						}
						else
						{
							oGraphics.DrawString(strDay, oFontDate, m_oBrushCalendarDays, oDayRectangle, oStringFormatDay);
						}
					}

					// The counter advances for every cell, blank or not, so it stays in step with
					// the column position.
					nCurrentDay++;
				}

				// Stops after the row holding the last day, so no empty trailing rows are visited.
				if (nCurrentDay >= nDaysInMonth)
				{
					break;
				}
			}

			oFontDate.Dispose();
			oStringFormatDay.Dispose();
		}
	}
}
