/*
 * Draws an analog clock face and a month calendar side by side, refreshed twice a second. Both the
 * timer tick and OnPaint go through DrawScreen, which renders a frame into a cached bitmap sized
 * to the client area and then copies it to the control. DrawView splits the area into two squares
 * and calls DrawClock and DrawCalendar only when each square is large enough. The brushes are
 * created once in the constructor and shared by every frame, while the bitmap is rebuilt whenever
 * the client size changes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace MELSALIO.Classes.Clocks.View
{
	/// <summary>
	/// Displays a clock and a calendar
	/// </summary>
	public class View : Control
	{
		/// <summary>
		/// Off-screen frame reused between draws; DrawScreen replaces it whenever its size no
		/// longer matches the client area.
		/// </summary>
		private Bitmap m_oBitmap = null;
		private Timer m_oTimer;
		/// <summary>
		/// When true, DrawView and DrawCalendar outline every layout rectangle with a colored pen.
		/// </summary>
		private bool m_bShowLayout = false;
		private Color m_oColorBackground = Color.Black;
		#region constructors and destructors
		/// <summary>
		/// Constructor
		/// </summary>
		public View()
		{
			#region flicker handling
			// These styles make the control paint everything in OnPaint, double buffer it and
			// repaint on resize, so the layout is recomputed at each new size without flicker.
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			#endregion
			#region brushes
			// Alpha 128 draws the clock, weekday names, today's number and the date text half
			// transparent; the other day numbers use alpha 32, so they stay faint next to today.
			m_oBrushClock = new SolidBrush(Color.FromArgb(128, 255, 255, 255));
			m_oBrushCalendarDays = new SolidBrush(Color.FromArgb(128, 255, 255, 255));
			m_oBrushCalendarNumbers = new SolidBrush(Color.FromArgb(32, 255, 255, 255));
			m_oBrushCalendarTime = new SolidBrush(Color.FromArgb(128, 255, 255, 255));
			#endregion
			#region timer
			// A 500 ms interval gives two redraws per second, so the second hand never skips a
			// visible second.
			m_oTimer = new Timer();
			m_oTimer.Interval = 500;
			m_oTimer.Tick += new EventHandler(Timer_Tick);
			m_oTimer.Enabled = true;
			#endregion
		}

		/// <summary>
		/// Stops the timer, which would otherwise keep drawing for the disposed control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_oTimer.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region events
		private void Timer_Tick(object sender, EventArgs e)
		{
			// Passing null makes DrawScreen create and dispose its own Graphics for the control,
			// since no paint event supplies one here.
			DrawScreen(null);
		}

		/// <summary>
		/// See base for details
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			DrawScreen(e.Graphics);
		}
		#endregion

		/// <summary>
		/// Skips drawing when either client dimension is below 2 pixels; any exception while
		/// drawing is swallowed, so a failed frame never reaches the timer or paint caller.
		/// </summary>
		private void DrawScreen(Graphics oGraphics)
		{
			try
			{
				if ((ClientRectangle.Width < 2) ||
					(ClientRectangle.Height < 2))
				{
					return;
				}
				if (m_oBitmap != null)
				{
					// A resize, for example from 776x480 to 800x600, disposes the old bitmap so
					// that the next step allocates one at the new size.
					if ((ClientRectangle.Width != m_oBitmap.Width) ||
						(ClientRectangle.Height != m_oBitmap.Height))
					{
						m_oBitmap.Dispose();
						GC.SuppressFinalize(m_oBitmap);
						m_oBitmap = null;
					}
				}
				if (m_oBitmap == null)
				{
					m_oBitmap = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
				}
				if (m_oBitmap == null)
				{
					return;
				}
				//draw
				using (Graphics oGraphicsMem = Graphics.FromImage(m_oBitmap))
				{
					// The bitmap is reused between frames, so it must be cleared; otherwise the
					// semi-transparent brushes would build up over the previous frame.
					oGraphicsMem.Clear(m_oColorBackground);
					DrawView(oGraphicsMem, ClientRectangle);
				}
				//display, releasing a Graphics created here once the frame is copied
				Graphics oGraphicsControl = null;
				if (oGraphics == null)
				{
					// Both variables are assigned so that only a Graphics created here is
					// disposed; the one from PaintEventArgs belongs to the paint event.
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

		private void DrawView(Graphics oGraphics, Rectangle oRectangle)
		{
			oGraphics.SmoothingMode = SmoothingMode.AntiAlias;
			oGraphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
			oGraphics.PixelOffsetMode = PixelOffsetMode.Half;
			oGraphics.InterpolationMode = InterpolationMode.Bicubic;
			//define drawing areas
			Rectangle oRectangleView = oRectangle;
			// Worked example for an 800x600 client: the view becomes 760x560 and nMinimal is
			// min(380, 560) = 380. The clock square becomes (40,130,340,340) after its own inset,
			// and the calendar square becomes (420,130,340,340).
			oRectangleView.Inflate(-20, -20);
			int nMinimal = Math.Min(oRectangleView.Width / 2, oRectangleView.Height);
			Rectangle oRectangleClock = new Rectangle(
				oRectangleView.Left + oRectangleView.Width / 2 - nMinimal, 
				oRectangleView.Top + oRectangleView.Height / 2 - nMinimal / 2, 
				nMinimal, nMinimal);
			oRectangleClock.Inflate(-20, -20);
			Rectangle oRectangleCalendar = new Rectangle(
				oRectangleView.Left + oRectangleView.Width / 2, 
				oRectangleView.Top + oRectangleView.Height / 2 -nMinimal / 2, 
				nMinimal, nMinimal);
			oRectangleCalendar.Inflate(-20, -20);

			//display areas if layout is displayed
			if (m_bShowLayout)
			{
				oGraphics.DrawRectangle(Pens.Red, oRectangleClock);
				oGraphics.DrawRectangle(Pens.Green, oRectangleCalendar);
			}

			//depending on aviable space, display a clock face, a calendar or nothing
			if ((oRectangleClock.Width > 40) &&
				(oRectangleClock.Height > 40))
			{
				DrawClock(oGraphics, oRectangleClock);
			}
			if ((oRectangleCalendar.Width > 40) &&
				(oRectangleCalendar.Height > 40))
			{
				DrawCalendar(oGraphics, oRectangleCalendar);
			}

			//display some details
			using (Font oFontDetails = new Font(Font.FontFamily, 12, FontStyle.Regular, GraphicsUnit.Pixel))
			{
				// Placed 18 pixels above the bottom edge so the 12-pixel text fits inside the
				// control.
				oGraphics.DrawString("http://www.fractal-clock.example", oFontDetails,
					Brushes.White, 2.0F, Height - 18);
			}
		}

		#region clock rendering
		private Brush m_oBrushClock;
		/// <summary>
		/// Worked example: a 340-pixel square gives radius 170, major dots of radius 3.4 and minor
		/// dots of max(1, 0.85) = 1. The radius then shrinks to 166.6 so the outer dots stay inside
		/// the square.
		/// </summary>
		private void DrawClock(Graphics oGraphics, Rectangle oRectangle)
		{
			//define basic values
			float fCX = 0.5F * (oRectangle.Left + oRectangle.Right);
			float fCY = 0.5F * (oRectangle.Top + oRectangle.Bottom);
			float fDX = 0.5F * (oRectangle.Right - oRectangle.Left);
			float fDY = 0.5F * (oRectangle.Bottom - oRectangle.Top);
			float fRadius = Math.Min(fDX, fDY);
			float fPlacemarkMajor = 0.02F * fRadius;
			float fPlacemarkMinor = Math.Max(1.0F, 0.25F * fPlacemarkMajor);
			//set angle 0 at 12 o clock
			float fAngle = -((float)Math.PI / 2.0F);
			//adjust radius to prevent placemark cutting
			fRadius -= fPlacemarkMajor;
			//draw placemarks
			float fPlacemarkValue = 1.0F;
			// Every fifth of the 60 positions uses the major size, which gives 12 larger hour
			// dots.
			for (int i = 0; i < 60; i++)
			{
				//define placemark size
				if ((i % 5) == 0) 
				{
					fPlacemarkValue = fPlacemarkMajor;
				}
				else
				{
					fPlacemarkValue = fPlacemarkMinor;
				}
				//find angle
				float fA = (float)(2 * Math.PI * i / 60.0);
				//determine position
				float fX = fCX + fRadius * (float)Math.Cos(fAngle + fA);
				float fY = fCY + fRadius * (float)Math.Sin(fAngle + fA);
				//display placemark
				oGraphics.FillEllipse(m_oBrushClock,
					fX - fPlacemarkValue, fY - fPlacemarkValue,
					2.0F * fPlacemarkValue, 2.0F * fPlacemarkValue);
			}
			//draw little hands
			DateTime oDateTime = DateTime.Now;

			float fEllipseR = fRadius;

			//draw seconds speedometer
			float fAngleS = (float)(2 * Math.PI * oDateTime.Second / 60.0);
			// The second hand reaches the full radius in front and 0.2 of it behind the center as
			// a tail.
			float fXs = fCX - 0.2F * fEllipseR * (float)Math.Cos(fAngle + fAngleS);
			float fYs = fCY - 0.2F * fEllipseR * (float)Math.Sin(fAngle + fAngleS);
			float fXmain = fCX +  fEllipseR * (float)Math.Cos(fAngle + fAngleS);
			float fYmain = fCY +  fEllipseR * (float)Math.Sin(fAngle + fAngleS);
			// Pens are built from the shared clock brush and disposed right after their single
			// line.
			Pen oPenS = new Pen(m_oBrushClock, 1.0F);
			oGraphics.DrawLine(oPenS, fXs, fYs, fXmain, fYmain);
			oPenS.Dispose();

			//draw minutes speedometer
			float fEllipseM = 0.75F * fRadius;
			// Seconds are included so the minute hand moves smoothly; at 30 minutes 0 seconds the
			// angle is 1800/3600 of a turn, so the hand points straight down.
			float fAngleM = (float)(2 * Math.PI * (oDateTime.Minute * 60 + oDateTime.Second) / 3600.0); //60*60
			float fXm1 = fCX - 0.05F * fEllipseM * (float)Math.Cos(fAngle + fAngleM);
			float fYm1 = fCY - 0.05F * fEllipseM * (float)Math.Sin(fAngle + fAngleM);
			float fXm2 = fCX +  fEllipseM * (float)Math.Cos(fAngle + fAngleM);
			float fYm2 = fCY +  fEllipseM * (float)Math.Sin(fAngle + fAngleM);
			Pen oPenM = new Pen(m_oBrushClock, 3.0F);
			oPenM.StartCap = LineCap.Round;
			oPenM.EndCap = LineCap.Round;
			oGraphics.DrawLine(oPenM, fXm1, fYm1, fXm2, fYm2);
			oPenM.Dispose();

			//draw hours speedometer
			float fEllipseH = 0.6F * fRadius;
			// Afternoon hours give angles beyond a full turn, which cosine and sine wrap around;
			// 15:30 gives 930/720 of a turn, the same position as 3:30.
			float fAngleH = (float)(2 * Math.PI * (oDateTime.Hour * 60 + oDateTime.Minute) / 720.0); //12*60
			float fXh1 = fCX - 0.05F * fEllipseH * (float)Math.Cos(fAngle + fAngleH);
			float fYh1 = fCY - 0.05F * fEllipseH * (float)Math.Sin(fAngle + fAngleH);
			float fXh2 = fCX +  fEllipseH * (float)Math.Cos(fAngle + fAngleH);
			float fYh2 = fCY +  fEllipseH * (float)Math.Sin(fAngle + fAngleH);
			Pen oPenH = new Pen(m_oBrushClock, 5.0F);
			oPenH.StartCap = LineCap.Round;
			oPenH.EndCap = LineCap.Round;
			oGraphics.DrawLine(oPenH, fXh1, fYh1, fXh2, fYh2);
			oPenH.Dispose();
		}
		#endregion

		#region calendar rendering
		private Brush m_oBrushCalendarDays;
		private Brush m_oBrushCalendarNumbers;
		private Brush m_oBrushCalendarTime;
		/// <summary>
		/// Row height is a tenth of the area, for the weekday header and up to six week rows. A
		/// 340-pixel square gives 34-pixel rows and 25.5-pixel text, with the date text in the
		/// bottom right.
		/// </summary>
		private void DrawCalendar(Graphics oGraphics, Rectangle oRectangle)
		{
			//determine size of text
			float fRowHeight = (float)oRectangle.Height / 10;
			float fTextSize = 0.75F * fRowHeight;
			Font oFont = new Font(Font.FontFamily, fTextSize, FontStyle.Regular, GraphicsUnit.Pixel);

			//shrink area a little for time
			oRectangle.Inflate(0, -(int)fRowHeight / 2);

			//display current date
			string strShowTime = DateTime.Now.ToString("dddd\r\nd MMMM yyyy");
			StringFormat oStringFormatTime = new StringFormat();
			oStringFormatTime.Alignment = StringAlignment.Far;
			oStringFormatTime.LineAlignment = StringAlignment.Far;
			oGraphics.DrawString(strShowTime, oFont, m_oBrushCalendarTime, oRectangle, oStringFormatTime);
			oStringFormatTime.Dispose();

			//display calendar
			float fTop = 0;
			float fWidthInc = (float)oRectangle.Width / 7;
			float fHeightInc = fRowHeight;
			#region prepare data for rendering
			// nDay starts at minus the days since Monday, so weeks start on Monday.
			// A month starting on a Wednesday gives -2 and two blank cells.
			DateTime oTheMonthBegin = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
			DateTime oNow = DateTime.Now;
			int nDay = 0;
			// The chain covers all seven weekdays, so nDay always ends between 0 and -6.
			if (oTheMonthBegin.DayOfWeek == DayOfWeek.Monday)
			{
				nDay = 0;
			}
			else if (oTheMonthBegin.DayOfWeek == DayOfWeek.Tuesday)
			{
				nDay = -1;
			}
			else if (oTheMonthBegin.DayOfWeek == DayOfWeek.Wednesday)
			{
				nDay = -2;
			}
			else if (oTheMonthBegin.DayOfWeek == DayOfWeek.Thursday)
			{
				nDay = -3;
			}
			else if (oTheMonthBegin.DayOfWeek == DayOfWeek.Friday)
			{
				nDay = -4;
			}
			else if (oTheMonthBegin.DayOfWeek == DayOfWeek.Saturday)
			{
				nDay = -5;
			}
			else if (oTheMonthBegin.DayOfWeek == DayOfWeek.Sunday)
			{
				nDay = -6;
			}
			// Used as an exclusive bound because nDay is a zero-based day index and displays as
			// nDay + 1.
			int nMonthDays = DateTime.DaysInMonth(oNow.Year, oNow.Month);
			#endregion

			#region render days of week above calendar
			StringFormat oStringFormatRight = new StringFormat();
			oStringFormatRight.Alignment = StringAlignment.Far;
			oStringFormatRight.LineAlignment = StringAlignment.Center;
			for (int nColumnIndex = 0; nColumnIndex < 7; nColumnIndex++)
			{
				// 1 January of year 1 was a Monday, so columns 0 to 6 get the abbreviated names
				// from Monday to Sunday in the current culture.
				string strDay = new DateTime(1, 1, 1 + nColumnIndex).ToString("ddd");
				Rectangle oDayRectangle = new Rectangle(
					(int)(oRectangle.Left + nColumnIndex * fWidthInc), (int)(oRectangle.Top + fTop),
					(int)fWidthInc, (int)fHeightInc);
				if (m_bShowLayout)
				{
					oGraphics.DrawRectangle(Pens.Turquoise, oDayRectangle);
				}
				oGraphics.DrawString(strDay, oFont, m_oBrushCalendarDays, oDayRectangle, oStringFormatRight);
			}
			#endregion

			#region render calendar rows
			//display all days that starts from 1st of month (all days before,
			//nDay, that does not belong to the past month
			//are not displayed). all days beyond current month, nMonthDays,
			//that does not belong to the next month are not displayed.
			for (int nRowIndex = 0; nRowIndex < 6; nRowIndex++)
			{
				for (int nColumnIndex = 0; nColumnIndex < 7; nColumnIndex++)
				{
					//display day
					if (nDay >= 0)
					{
						// This break only leaves the column loop; the check after the row then
						// ends the method.
						if (nDay >= nMonthDays)
						{
							break;
						}
						string strDay = (nDay + 1).ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
						Rectangle oDayRectangle = new Rectangle(
							(int)(oRectangle.Left + nColumnIndex * fWidthInc),
							(int)(oRectangle.Top + fTop + (1 + nRowIndex) * fHeightInc),
							(int)fWidthInc, (int)fHeightInc);
						if (m_bShowLayout)
						{
							oGraphics.DrawRectangle(Pens.Magenta, oDayRectangle);
						}
						// Today's number uses the brighter weekday brush, and all other days use
						// the faint brush.
						if (nDay + 1 != oNow.Day)
						{
							oGraphics.DrawString(strDay, oFont, m_oBrushCalendarNumbers, oDayRectangle, oStringFormatRight);
						}
						else
						{
							oGraphics.DrawString(strDay, oFont, m_oBrushCalendarDays, oDayRectangle, oStringFormatRight);
						}
					}
					// nDay also advances on leading blank cells, so the negative offset is used up
					// by exactly that many cells.
					nDay++;
				}
				//stop if no days to show remaining
				if (nDay >= nMonthDays)
				{
					// The font and string format are released on this path, and it is always
					// reached because six rows hold every month.
					oFont.Dispose();
					oStringFormatRight.Dispose();
					return;
				}
			}
			#endregion
		}
		#endregion
	}
}
