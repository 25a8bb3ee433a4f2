/*
 * A Windows Forms control that draws an analog clock beside a month calendar and repaints from
 * both OnPaint and a 500 ms timer. Every frame goes through DrawScreen. PrepareBrushes first
 * captures the client rectangle and rebuilds all brushes from the Preset colors. The frame is then
 * rendered into a reusable off-screen bitmap through DrawView, which splits the area into a clock
 * square and a calendar square, and the bitmap is copied to the screen. Timer frames draw through
 * a Graphics created for the control, while paint frames use the one Windows Forms supplies.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Globalization;

using MELSALIO.ScreenSavers.Clocks.ClockCalendar.Classes;

namespace MELSALIO.ScreenSavers.Clocks.ClockCalendar.Views
{
    public class ViewClockCalendar : Control
    {
        /// <summary>
        /// Off-screen frame buffer that is kept between frames and recreated only when the client
        /// size changes.
        /// </summary>
        private Bitmap m_oBitmap = null;
        /// <summary>
        /// Client area captured by PrepareBrushes at the start of each frame; it sizes both the
        /// bitmap and the background gradient.
        /// </summary>
        private Rectangle m_oRectangle = Rectangle.Empty;

        /// <summary>
        /// Colors and the font name are read on every frame, so changes made through Preset show on
        /// the next timer tick.
        /// </summary>
        private ColorSettings m_oPreset = new ColorSettings();

        private Brush m_oBrushBackground = null;
        private Brush m_oBrushClockTicks = null;
        private Brush m_oBrushClockDigits = null;
        private Brush m_oBrushClockArrowHour = null;
        private Brush m_oBrushClockArrowMinute = null;
        private Brush m_oBrushClockArrowSecond = null;
        private Brush m_oBrushDateTime = null;
        private Brush m_oBrushCalendarDays = null;
        private Brush m_oBrushCalendarNumbers = null;
        private Brush m_oBrushCalendarCurrent = null;

        private Timer m_oTimer = null;
        /// <summary>
        /// When true, the layout rectangles and calendar cells are outlined in red, green,
        /// turquoise and magenta.
        /// </summary>
        private bool m_bShowLayout = false;



        #region Properties ..........
        public ColorSettings Preset
        {
            get
            {
                return m_oPreset;
            }
        }
        #endregion


        #region Constructor - Destructor ..........
        /// <summary>
        /// Double buffering with all painting in WM_PAINT reduces flicker, and ResizeRedraw makes a
        /// resize repaint the whole control. The timer ticks twice per second, so a new second
        /// shows at most about half a second late.
        /// </summary>
        public ViewClockCalendar()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);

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
        #endregion


        #region Events ..........
        private void Timer_Tick(object sender, EventArgs e)
        {
            DrawScreen(null);
        }
        #endregion


        #region Functions ..........
        protected override void OnPaint(PaintEventArgs e)
        {
            DrawScreen(e.Graphics);
        }

        /// <summary>
        /// Renders one frame into m_oBitmap and copies it to oGraphics, or to a newly created
        /// control Graphics when oGraphics is null. PrepareBrushes must run first because it sets
        /// m_oRectangle, which the size check and the bitmap depend on. Any exception ends the
        /// frame silently through the empty catch.
        /// </summary>
        private void DrawScreen(Graphics oGraphics)
        {
            try
            {
                PrepareBrushes();

                // An area narrower or shorter than 2 pixels draws nothing.
                if ((m_oRectangle.Width < 2) || (m_oRectangle.Height < 2))
                {
                    return;
                }

                // A bitmap of the wrong size is released and replaced, while one of matching size
                // is reused.
                if (m_oBitmap != null)
                {
                    if ((m_oRectangle.Width != m_oBitmap.Width) || (m_oRectangle.Height != m_oBitmap.Height))
                    {
                        m_oBitmap.Dispose();
                        GC.SuppressFinalize(m_oBitmap);
                        m_oBitmap = null;
                    }
                }

                if (m_oBitmap == null)
                {
                    m_oBitmap = new Bitmap(m_oRectangle.Width, m_oRectangle.Height);
                }

                if (m_oBitmap == null)
                {
                    return;
                }

                using (Graphics oGraphicsT = Graphics.FromImage(m_oBitmap))
                {
                    // Clearing to white first means a semi-transparent background gradient blends
                    // over white rather than over the previous frame.
                    oGraphicsT.Clear(Color.White);
                    oGraphicsT.FillRectangle(m_oBrushBackground, m_oRectangle);

                    DrawView(oGraphicsT, m_oRectangle);
                }

                // A Graphics created here for the control is released once the frame is copied.
                Graphics oGraphicsControl = null;

                if (oGraphics == null)
                {
                    oGraphics = oGraphicsControl = CreateGraphics();
                }

                oGraphics.DrawImage(m_oBitmap, m_oRectangle);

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
        /// Sets the quality modes, then lays out two equal squares side by side. Each is nSize
        /// wide, where nSize is the smaller of half the inset width and the inset height. For a
        /// 1000x600 client, the 20-pixel inset gives 960x560 at (20,20), and nSize = min(480, 560)
        /// = 480. The clock square starts at (20,60) and the calendar square at (500,60), and each
        /// then shrinks to 440x440 at (40,80) and (520,80).
        /// </summary>
        private void DrawView(Graphics oGraphics, Rectangle oRectangle)
        {
            oGraphics.SmoothingMode = SmoothingMode.AntiAlias;
            oGraphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            oGraphics.PixelOffsetMode = PixelOffsetMode.Half;
            oGraphics.InterpolationMode = InterpolationMode.Bicubic;

            Rectangle oRectangleT = oRectangle;

            oRectangleT.Inflate(-20, -20);

            int nSize = Math.Min(oRectangleT.Width / 2, oRectangleT.Height);

            Rectangle oRectangleClock = new Rectangle(oRectangleT.Left + oRectangleT.Width / 2 - nSize, oRectangleT.Top + oRectangleT.Height / 2 - nSize / 2, nSize, nSize);
            oRectangleClock.Inflate(-20, -20);

            Rectangle oRectangleCalendar = new Rectangle(oRectangleT.Left + oRectangleT.Width / 2, oRectangleT.Top + oRectangleT.Height / 2 - nSize / 2, nSize, nSize);
            oRectangleCalendar.Inflate(-20, -20);

            if (m_bShowLayout == true)
            {
                oGraphics.DrawRectangle(Pens.Red, oRectangleClock);
                oGraphics.DrawRectangle(Pens.Green, oRectangleCalendar);
            }

            // Each part is drawn only when its square exceeds 40 pixels in both directions, which
            // also skips the zero or negative sizes that a small window leaves after the insets.
            if ((oRectangleClock.Width > 40) && (oRectangleClock.Height > 40))
            {
                DrawClock(oGraphics, oRectangleClock);
            }

            if ((oRectangleCalendar.Width > 40) && (oRectangleCalendar.Height > 40))
            {
                DrawCalendar(oGraphics, oRectangleCalendar);
            }
        }

        /// <summary>
        /// Draws 60 dots on a circle with a digit at every fifth one, then the second, minute and
        /// hour hands from a single DateTime.Now reading. The start angle of -π/2 puts index 0 at
        /// the top, and because screen y grows downward, increasing angles run clockwise.
        /// </summary>
        private void DrawClock(Graphics oGraphics, Rectangle oRectangle)
        {
            float xCenter = 0.5f * (oRectangle.Left + oRectangle.Right);
            float yCenter = 0.5f * (oRectangle.Top + oRectangle.Bottom);
            float fRadiusX = 0.5f * (oRectangle.Right - oRectangle.Left);
            float fRadiusY = 0.5f * (oRectangle.Bottom - oRectangle.Top);

            float fRadius = Math.Min(fRadiusX, fRadiusY);
            // The margin is 2% of the radius. It is also the dot radius at every fifth position;
            // the other dots use a quarter of it, but at least 1 pixel. For a radius of 200,
            // fOffset is 4, so the big dots have radius 4, the small dots radius 1, and the ring
            // sits at radius 196.
            float fOffset = 0.02f * fRadius;

            float fCircleSize = Math.Max(1.0f, 0.25f * fOffset);

            float fAngle0 = -0.5f * (float)Math.PI;
            fRadius = fRadius - fOffset;

            float fCircleRadius = 1.0f;
            // Digits are an eighth of the ring radius tall and are placed one font size inward
            // from the ring.
            float fFontSize = fRadius / 8.0f;
            Font oFont = new Font(m_oPreset.FontName, fFontSize, FontStyle.Regular, GraphicsUnit.Pixel);

            StringFormat oStringFormat = new StringFormat();

            oStringFormat.Alignment = StringAlignment.Center;
            oStringFormat.LineAlignment = StringAlignment.Center;
            oStringFormat.FormatFlags = StringFormatFlags.NoWrap;

            for (int nIndex = 0; nIndex < 60; nIndex++)
            {
                if ((nIndex % 5) == 0)
                {
                    fCircleRadius = fOffset;
                }
                else
                {
                    fCircleRadius = fCircleSize;
                }

                float fAngle = (float)((2 * Math.PI * nIndex) / 60.0f);

                float x = xCenter + fRadius * (float)Math.Cos(fAngle0 + fAngle);
                float y = yCenter + fRadius * (float)Math.Sin(fAngle0 + fAngle);

                oGraphics.FillEllipse(m_oBrushClockTicks, x - fCircleRadius, y - fCircleRadius, 2 * fCircleRadius, 2 * fCircleRadius);

                // Digits are skipped when their color is fully transparent. The labels are nIndex
                // / 5, so the top shows 0 and the others show 1 to 11.
                if (((nIndex % 5) == 0) && (m_oPreset.ColorClockDigits.A > 0))
                {
                    x = xCenter + (fRadius - fFontSize) * (float)Math.Cos(fAngle0 + fAngle);
                    y = yCenter + (fRadius - fFontSize) * (float)Math.Sin(fAngle0 + fAngle);

                    // A 200x200 box centered on the point, combined with centered alignment,
                    // centers the digit on that point.
                    RectangleF oRectangleText = new RectangleF(x - 100, y - 100, 200, 200);

                    oGraphics.DrawString((nIndex / 5).ToString(), oFont, m_oBrushClockDigits, oRectangleText, oStringFormat);
                }
            }

            oFont.Dispose();
            oStringFormat.Dispose();

            DateTime dtNow = DateTime.Now;


            float fRadiusHand = fRadius;
            // The second hand runs from 0.2 of the radius behind the center out to the full radius
            // and is 1 pixel wide.
            float fAngleSecond = (float)((2 * Math.PI * dtNow.Second) / 60.0f);


            float x1 = xCenter - 0.2f * fRadiusHand * (float)Math.Cos(fAngle0 + fAngleSecond);
            float y1 = yCenter - 0.2f * fRadiusHand * (float)Math.Sin(fAngle0 + fAngleSecond);

            float x2 = xCenter + 1.00f * fRadiusHand * (float)Math.Cos(fAngle0 + fAngleSecond);
            float y2 = yCenter + 1.00f * fRadiusHand * (float)Math.Sin(fAngle0 + fAngleSecond);

            Pen oPenSecond = new Pen(m_oBrushClockArrowSecond, 1);

            oGraphics.DrawLine(oPenSecond, x1, y1, x2, y2);
            oPenSecond.Dispose();

            float fRadiusHandMinutes = 0.75f * fRadius;
            // The minute angle counts seconds into the hour over 3600, so the hand moves between
            // minutes; at 15 minutes past it is 900/3600, a quarter turn, pointing right.
            float fAngleMinutes = (float)((2 * Math.PI * (60 * dtNow.Minute + dtNow.Second)) / 3600.0f);

            float x3 = xCenter - 0.05f * fRadiusHandMinutes * (float)Math.Cos(fAngle0 + fAngleMinutes);
            float y3 = yCenter - 0.05f * fRadiusHandMinutes * (float)Math.Sin(fAngle0 + fAngleMinutes);

            float x4 = xCenter + 1.00f * fRadiusHandMinutes * (float)Math.Cos(fAngle0 + fAngleMinutes);
            float y4 = yCenter + 1.00f * fRadiusHandMinutes * (float)Math.Sin(fAngle0 + fAngleMinutes);

            Pen oPenMinutes = new Pen(m_oBrushClockArrowMinute, 3);

            oPenMinutes.StartCap = LineCap.Round;
            oPenMinutes.EndCap = LineCap.Round;

            oGraphics.DrawLine(oPenMinutes, x3, y3, x4, y4);
            oPenMinutes.Dispose();

            float fRadiusHandHours = 0.6f * fRadius;
            // The hour angle counts minutes over 720 per turn. DateTime.Hour runs 0 to 23, so
            // afternoon values exceed one turn and wrap through cos and sin; 15:00 gives 900/720 =
            // 1.25 turns, the same as 3:00, pointing right.
            float fAngleHours = (float)((2 * Math.PI * (60 * dtNow.Hour + dtNow.Minute)) / 720.0f);

            float x5 = xCenter - 0.05f * fRadiusHandHours * (float)Math.Cos(fAngle0 + fAngleHours);
            float y5 = yCenter - 0.05f * fRadiusHandHours * (float)Math.Sin(fAngle0 + fAngleHours);

            float x6 = xCenter + 1.00f * fRadiusHandHours * (float)Math.Cos(fAngle0 + fAngleHours);
            float y6 = yCenter + 1.00f * fRadiusHandHours * (float)Math.Sin(fAngle0 + fAngleHours);

            Pen oPenHours = new Pen(m_oBrushClockArrowHour, 5);

            oPenHours.StartCap = LineCap.Round;
            oPenHours.EndCap = LineCap.Round;

            oGraphics.DrawLine(oPenHours, x5, y5, x6, y6);
            oPenHours.Dispose();
        }

        /// <summary>
        /// Draws the current date as two lines in the bottom-right corner, then a Monday-first grid
        /// of weekday headers and day numbers, with today in its own brush. Cells are a tenth of
        /// the square's height tall and a seventh of its width wide. The square is first shrunk by
        /// half a cell at the top and at the bottom.
        /// </summary>
        private void DrawCalendar(Graphics oGraphics, Rectangle oRectangle)
        {
            float fSizeX = oRectangle.Height / 10.0f;
            float fSizeY = oRectangle.Height / 10.0f;
            float fFontSize = 0.75f * fSizeX;

            Font oFont = new Font(m_oPreset.FontName, fFontSize, FontStyle.Regular, GraphicsUnit.Pixel);

            oRectangle.Inflate(0, -(int)fSizeX / 2);

            // The weekday name and the date go on separate lines, formatted with the current
            // culture and aligned right and bottom.
            string sText = DateTime.Now.ToString("dddd\r\nd MMMM yyyy");
            StringFormat oStringFormat = new StringFormat();

            oStringFormat.Alignment = StringAlignment.Far;
            oStringFormat.LineAlignment = StringAlignment.Far;
            oStringFormat.FormatFlags = StringFormatFlags.NoWrap;
            oGraphics.DrawString(sText, oFont, m_oBrushDateTime, oRectangle, oStringFormat);

            float fTop = 0;
            float fWidth = oRectangle.Width / 7.0f;
            float fHeight = fSizeY;
            DateTime dtNowStart = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            DateTime dtNow = DateTime.Now;

            int nStarted = 0;

            // nStarted becomes minus the number of blank cells before day 1, so Monday is always
            // the first column. A month starting on a Wednesday gets -2: two empty cells, then day
            // 1 in the third column.
            switch (dtNowStart.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    nStarted = 0;
                    break;
                case DayOfWeek.Tuesday:
                    nStarted = -1;
                    break;
                case DayOfWeek.Wednesday:
                    nStarted = -2;
                    break;
                case DayOfWeek.Thursday:
                    nStarted = -3;
                    break;
                case DayOfWeek.Friday:
                    nStarted = -4;
                    break;
                case DayOfWeek.Saturday:
                    nStarted = -5;
                    break;
                case DayOfWeek.Sunday:
                    nStarted = -6;
                    break;
            }

            int nDaysInMonth = DateTime.DaysInMonth(dtNow.Year, dtNow.Month);

            oStringFormat.Dispose();
            oStringFormat = new StringFormat();

            oStringFormat.Alignment = StringAlignment.Far;
            oStringFormat.LineAlignment = StringAlignment.Center;
            oStringFormat.FormatFlags = StringFormatFlags.NoWrap;
            for (int nIndex = 0; nIndex < 7; nIndex++)
            {
                // January 1 of year 1 is a Monday, so indexes 0 to 6 give the culture's
                // abbreviated names for Monday through Sunday, matching the grid columns.
                string sDayOfWeek = new DateTime(1, 1, 1 + nIndex).ToString("ddd");
                Rectangle oRectangleT = new Rectangle((int)(oRectangle.Left + nIndex * fWidth), (int)(oRectangle.Top + fTop), (int)fWidth, (int)fHeight);

                if (m_bShowLayout == true)
                {
                    oGraphics.DrawRectangle(Pens.Turquoise, oRectangleT);
                }

                oGraphics.DrawString(sDayOfWeek, oFont, m_oBrushCalendarDays, oRectangleT, oStringFormat);
            }

            // Six rows of seven cells below the header row hold the worst case of 6 blanks plus 31
            // days. Each blank cell raises nStarted toward 0; from then on, nStarted is the
            // zero-based day shown in the cell.
            for (int y = 0; y < 6; y++)
            {
                for (int x = 0; x < 7; x++)
                {
                    if (nStarted < 0)
                    {
                        nStarted++;

                        continue;
                    }

                    // Past the last day, the inner loop stops, and the check after it ends the
                    // outer loop, so no further empty rows are visited.
                    if (nStarted >= nDaysInMonth)
                    {
                        break;
                    }

                    string sText2 = (nStarted + 1).ToString(NumberFormatInfo.InvariantInfo);
                    Rectangle oRectangleT = new Rectangle((int)(oRectangle.Left + x * fWidth), (int)(oRectangle.Top + fTop + (y + 1) * fHeight), (int)fWidth, (int)fHeight);

                    if (m_bShowLayout == true)
                    {
                        oGraphics.DrawRectangle(Pens.Magenta, oRectangleT);
                    }

                    // Today is matched by day of the month only, and its number is drawn with the
                    // highlight brush.
                    if (nStarted + 1 != dtNow.Day)
                    {
                        oGraphics.DrawString(sText2, oFont, m_oBrushCalendarNumbers, oRectangleT, oStringFormat);
                    }
                    else
                    {
                        oGraphics.DrawString(sText2, oFont, m_oBrushCalendarCurrent, oRectangleT, oStringFormat);
                    }

                    nStarted++;
                }

                if (nStarted >= nDaysInMonth)
                {
                    break;
                }
            }

            oFont.Dispose();
            oStringFormat.Dispose();
        }

        /// <summary>
        /// Captures the client rectangle for this frame and recreates every brush from Preset, so
        /// the gradient spans the current size and preset edits apply on the next frame.
        /// </summary>
        private void PrepareBrushes()
        {
            m_oRectangle = ClientRectangle;

            // The brushes of the previous frame are released before they are replaced.
            foreach (Brush oBrush in new Brush[] { m_oBrushBackground, m_oBrushClockTicks, m_oBrushClockDigits, m_oBrushClockArrowHour, m_oBrushClockArrowMinute, m_oBrushClockArrowSecond, m_oBrushDateTime, m_oBrushCalendarDays, m_oBrushCalendarNumbers, m_oBrushCalendarCurrent })
            {
                if (oBrush != null)
                {
                    oBrush.Dispose();
                }
            }

            m_oBrushBackground = new LinearGradientBrush(m_oRectangle, m_oPreset.ColorBack1, m_oPreset.ColorBack2, m_oPreset.BackMode);
            m_oBrushClockTicks = new SolidBrush(m_oPreset.ColorClockTicks);
            m_oBrushClockDigits = new SolidBrush(m_oPreset.ColorClockDigits);
            m_oBrushClockArrowHour = new SolidBrush(m_oPreset.ColorClockArrowHour);
            m_oBrushClockArrowMinute = new SolidBrush(m_oPreset.ColorClockArrowMinute);
            m_oBrushClockArrowSecond = new SolidBrush(m_oPreset.ColorClockArrowSecond);
            m_oBrushDateTime = new SolidBrush(m_oPreset.ColorDateTime);
            m_oBrushCalendarDays = new SolidBrush(m_oPreset.ColorCalendarDays);
            m_oBrushCalendarNumbers = new SolidBrush(m_oPreset.ColorCalendarNumbers);
            m_oBrushCalendarCurrent = new SolidBrush(m_oPreset.ColorCalendarCurrent);
        }
        #endregion
    }
}
