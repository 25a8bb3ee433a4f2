/*
 * Draws an analog clock beside a month calendar and redraws them twice a second. Both the timer
 * tick and each paint go through DrawScreen. DrawScreen renders into an off-screen bitmap sized to
 * the client area, then copies that bitmap to the control. DrawView splits the area into a left
 * square for DrawClock and a right square for DrawCalendar. The bitmap and brushes persist across
 * frames, and the timer is disposed together with the control.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace MELSALIO.ScreenSavers.Clocks
{
  public class View : Control
  {
    public View()
    {
      // Set styles
      SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
      // A resize repaints the whole control, and the next DrawScreen then rebuilds the bitmap at
      // the new size.
      SetStyle(ControlStyles.ResizeRedraw, true);

      // Create objects
      m_oBrushClock = new SolidBrush(Color.FromArgb(128, 255, 255, 255));
      m_oBrushCalendarDays = new SolidBrush(Color.FromArgb(128, 255, 255, 255));
      // Day numbers use alpha 32, much dimmer than the alpha-128 brush that marks today and the
      // weekday titles.
      m_oBrushCalendarNumbers = new SolidBrush(Color.FromArgb(32, 255, 255, 255));
      m_oBrushCalendarTime = new SolidBrush(Color.FromArgb(128, 255, 255, 255));

      // Prepare timer
      m_oTimer = new Timer();
      // 500 ms gives two redraws per second, so the seconds hand is redrawn at least once per
      // second.
      m_oTimer.Interval = 500;
      m_oTimer.Tick += new EventHandler(Timer_Tick);
      m_oTimer.Enabled = true;
    }
    protected override void Dispose(bool disposing)
    {
      // Stop the timer, which would otherwise keep drawing for the disposed control
      if(disposing) m_oTimer.Dispose();
      base.Dispose(disposing);
    }
    /// <summary>
    /// The tick draws at once through a Graphics created on the control, instead of invalidating
    /// and waiting for a paint message.
    /// </summary>
    private void Timer_Tick(object sender, EventArgs e)
    {
      // Start redraw
      DrawScreen(null);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      // Update
      DrawScreen(e.Graphics);
    }
    /// <summary>
    /// A null argument means drawing onto a Graphics created from the control. Any exception during
    /// the frame is swallowed, so drawing errors never reach the timer or paint handler.
    /// </summary>
    private void DrawScreen(Graphics oGraphics)
    {
      // Protect
      try
      {
        // Check
        if(ClientRectangle.Width < 2 || ClientRectangle.Height < 2) return;

        // Check
        if(m_oBitmap == null ||
          ClientRectangle.Width != m_oBitmap.Width ||
          ClientRectangle.Height != m_oBitmap.Height)
        {
          // The bitmap is discarded whenever the client size changes, so it always matches the
          // area it is copied into.
          if(m_oBitmap != null)
          {
            m_oBitmap.Dispose();
            GC.SuppressFinalize(m_oBitmap);
            m_oBitmap = null;
          }
        }

        // Create if absent
        if(m_oBitmap == null) m_oBitmap = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);

        // Check
        if(m_oBitmap == null) return;

        // Prepare graphics
        using(Graphics oG = Graphics.FromImage(m_oBitmap))
        {
          // Clearing is needed because the same bitmap is reused on every tick and would otherwise
          // keep the old hands.
          oG.Clear(m_oColorBackground);

          // Draw
          DrawView(oG, ClientRectangle);
        }

        // Update; a Graphics created here is released once the frame is copied
        Graphics oGraphicsControl = null;
        // A Graphics from PaintEventArgs is left undisposed, because it belongs to the paint
        // event.
        if(oGraphics == null) oGraphics = oGraphicsControl = CreateGraphics();
        // The bitmap has the client size, so the copy is one to one with no scaling.
        oGraphics.DrawImage(m_oBitmap, ClientRectangle);
        if(oGraphicsControl != null) oGraphicsControl.Dispose();
      }
      catch
      {
      }
    }
    private void DrawView(Graphics oGraphics, Rectangle oRectangle)
    {
      // Prepare
      oGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
      oGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      oGraphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
      oGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bicubic;

      // Setup layout
      Rectangle oRectangleView = oRectangle;
      // Leaves a 20-pixel margin on every side before the two boxes are placed.
      oRectangleView.Inflate(-20, -20);

      // Each box is at most half the inner width and at most the full inner height. For a 1024x768
      // client, the inner area is 984x728, so the box is min(492, 728) = 492.
      int nBoxSize = Math.Min(oRectangleView.Width / 2, oRectangleView.Height);
      // The clock box ends at the horizontal center and is centered vertically. With the numbers
      // above, left is 20 + 492 - 492 = 20 and top is 20 + 364 - 246 = 138.
      Rectangle oRectangleClock = new Rectangle(
        oRectangleView.Left + oRectangleView.Width / 2 - nBoxSize,
        oRectangleView.Top + oRectangleView.Height / 2 - nBoxSize / 2, nBoxSize, nBoxSize);
      // A further 20-pixel inset per side leaves 452x452 for the dial.
      oRectangleClock.Inflate(-20, -20);

      // The calendar box starts at the horizontal center and sits at the same height, mirroring
      // the clock box.
      Rectangle oRectangleCalendar = new Rectangle(
        oRectangleView.Left + oRectangleView.Width / 2,
        oRectangleView.Top + oRectangleView.Height / 2 - nBoxSize / 2, nBoxSize, nBoxSize);
      oRectangleCalendar.Inflate(-20, -20);

      // Check
      if(m_bShowLayout)
      {
        // Show layout
        oGraphics.DrawRectangle(Pens.Red, oRectangleClock);
        oGraphics.DrawRectangle(Pens.Green, oRectangleCalendar);
      }

      // Draw clock and calendar
      if(oRectangleClock.Width > 40 && oRectangleClock.Height > 40)
      {
        // Draw
        DrawClock(oGraphics, oRectangleClock);
      }
      // Both boxes have the same size, so the two tests pass or fail together. A box size of 80
      // becomes 40 after the inset, and then neither part is drawn.
      if(oRectangleCalendar.Width > 40 && oRectangleCalendar.Height > 40)
      {
        // Draw
        DrawCalendar(oGraphics, oRectangleCalendar);
      }

      // Signature
      using(Font oFontSignature = new Font(this.Font.FontFamily, 12.0f, FontStyle.Regular, GraphicsUnit.Pixel))
      {
        // Placed relative to the control Height rather than the inset layout, 18 pixels above the
        // bottom edge.
        oGraphics.DrawString("http://www.example-studio.example", oFontSignature, Brushes.White,
          2.0f, Height - 18);
      }
    }
    /// <summary>
    /// Angles are measured from 12 o'clock. Because screen y grows downward, increasing angles run
    /// clockwise.
    /// </summary>
    private void DrawClock(Graphics oGraphics, Rectangle oRectangle)
    {
      // Clock size
      float fCenterX = 0.5f * (oRectangle.Left + oRectangle.Right);
      float fCenterY = 0.5f * (oRectangle.Top + oRectangle.Bottom);
      float fSizeX = 0.5f * (oRectangle.Right - oRectangle.Left);
      float fSizeY = 0.5f * (oRectangle.Bottom - oRectangle.Top);
      // Using half the smaller side keeps the dial circular when the box is not square.
      float fClockSize = Math.Min(fSizeX, fSizeY);

      // Stroke sizes
      float fSizeBig = 0.02f * fClockSize;
      // Minute dots are a quarter the size of the five-minute dots but never below 1 pixel. For a
      // radius of 226, the big dot is 4.52 and the small dot 1.13.
      float fSizeSmall = Math.Max(1.0f, 0.25f * fSizeBig);

      // Angle correction to make 0.0h always on 12 hour
      float fAngleCorrection = (float)(-Math.PI / 2.0);
      // Pulling the radius in by the big dot radius keeps the largest dots inside the box.
      fClockSize -= fSizeBig;

      // Hour marks size
      float fLength = 1.0f;
      int nI;
      for(nI = 0; nI < 60; nI++)
      {
        // Check
        if(nI % 5 == 0)
        {
          // Each 5 minute
          fLength = fSizeBig;
        }
        else
        {
          // Each minute
          fLength = fSizeSmall;
        }

        // Calc pos
        float fAngle = (float)(2.0 * Math.PI * nI / 60.0);
        // For nI = 15 the angle is pi/2, corrected to 0, which gives the 3 o'clock mark to the
        // right of the center.
        float fX = fCenterX + fClockSize * (float)Math.Cos(fAngleCorrection + fAngle);
        float fY = fCenterY + fClockSize * (float)Math.Sin(fAngleCorrection + fAngle);
        // Draw
        oGraphics.FillEllipse(m_oBrushClock, fX - fLength, fY - fLength, 2.0f *fLength, 2.0f * fLength);
      }

      // Get time
      DateTime oTimeNow = DateTime.Now;

      // Calc second pos
      float fClockSecond = fClockSize;
      // Only whole seconds are used, so this hand jumps once per second. Its tail extends 20% of
      // its length behind the center.
      float fAngleSec = (float)(2.0 * Math.PI * oTimeNow.Second / 60.0);
      float fX1Sec = fCenterX - 0.2f * fClockSecond * (float)Math.Cos(fAngleCorrection + fAngleSec);
      float fY1Sec = fCenterY - 0.2f * fClockSecond * (float)Math.Sin(fAngleCorrection + fAngleSec);
      float fX2Sec = fCenterX + fClockSecond * (float)Math.Cos(fAngleCorrection + fAngleSec);
      float fY2Sec = fCenterY + fClockSecond * (float)Math.Sin(fAngleCorrection + fAngleSec);

      // Draw
      Pen oPenSec = new Pen(m_oBrushClock, 1.0f);
      oGraphics.DrawLine(oPenSec, fX1Sec, fY1Sec, fX2Sec, fY2Sec);
      oPenSec.Dispose();

      // Calc min pos
      float fClockMin = 0.75f * fClockSize;
      // Including seconds makes the minute hand move gradually: 15 minutes 30 seconds gives
      // 930/3600 of a turn.
      float fAngleMin = (float)(2.0 * Math.PI * (oTimeNow.Minute * 60 + oTimeNow.Second) / 3600.0);
      float fX1Min = fCenterX - 0.05f * fClockMin * (float)Math.Cos(fAngleCorrection + fAngleMin);
      float fY1Min = fCenterY - 0.05f * fClockMin * (float)Math.Sin(fAngleCorrection + fAngleMin);
      float fX2Min = fCenterX + fClockMin * (float)Math.Cos(fAngleCorrection + fAngleMin);
      float fY2Min = fCenterY + fClockMin * (float)Math.Sin(fAngleCorrection + fAngleMin);

      // Draw
      Pen oPenMin = new Pen(m_oBrushClock, 3.0f);
      oPenMin.StartCap = System.Drawing.Drawing2D.LineCap.Round;
      oPenMin.EndCap = System.Drawing.Drawing2D.LineCap.Round;
      oGraphics.DrawLine(oPenMin, fX1Min, fY1Min, fX2Min, fY2Min);
      oPenMin.Dispose();

      // Calc hour pos
      float fClockHour = 0.6f * fClockSize;
      // 720 minutes is twelve hours, so 24-hour values wrap: 14:30 gives 870/720 = 1.208 turns,
      // the same position as 2:30.
      float fAngleHour = (float)(2.0 * Math.PI * (oTimeNow.Hour * 60 + oTimeNow.Minute) / 720.0);
      float fX1Hour = fCenterX - 0.05f * fClockHour * (float)Math.Cos(fAngleCorrection + fAngleHour);
      float fY1Hour = fCenterY - 0.05f * fClockHour * (float)Math.Sin(fAngleCorrection + fAngleHour);
      float fX2Hour = fCenterX + fClockHour * (float)Math.Cos(fAngleCorrection + fAngleHour);
      float fY2Hour = fCenterY + fClockHour * (float)Math.Sin(fAngleCorrection + fAngleHour);

      // Draw
      Pen oPenHour = new Pen(m_oBrushClock, 5.0f);
      oPenHour.StartCap = System.Drawing.Drawing2D.LineCap.Round;
      oPenHour.EndCap = System.Drawing.Drawing2D.LineCap.Round;
      oGraphics.DrawLine(oPenHour, fX1Hour, fY1Hour, fX2Hour, fY2Hour);
      oPenHour.Dispose();
    }
    /// <summary>
    /// Divides the box into ten equal rows: the weekday titles in the first row, up to six week
    /// rows under it, and the weekday and date text right-aligned at the bottom.
    /// </summary>
    private void DrawCalendar(Graphics oGraphics, Rectangle oRectangle)
    {
      // Rows
      float fRowSize = oRectangle.Height / 10.0f;
      // The font is three quarters of a row in pixels, so a 452-pixel box gives 45.2-pixel rows
      // and a 33.9-pixel font.
      float fFontSize = 0.75f * fRowSize;
      Font oFontCalendar = new Font(this.Font.FontFamily, fFontSize, FontStyle.Regular,
        GraphicsUnit.Pixel);

      // Shrink
      oRectangle.Inflate(0, -(int)fRowSize / 2);

      // Draw time
      string szTime = DateTime.Now.ToString("dddd\r\nd MMMM yyyy");
      // Far alignment in both directions puts the two-line date in the bottom-right corner of the
      // shrunken box.
      StringFormat oStringFormatTime = new StringFormat();
      oStringFormatTime.Alignment = StringAlignment.Far;
      oStringFormatTime.LineAlignment = StringAlignment.Far;
      oGraphics.DrawString(szTime, oFontCalendar, m_oBrushCalendarTime,
        oRectangle, oStringFormatTime);
      oStringFormatTime.Dispose();

      // Calc days
      float fTop = 0;
      float fColumnSize = oRectangle.Width / 7.0f;
      float fCellHeight = fRowSize;
      DateTime oStart = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
      DateTime oNow = DateTime.Now;
      int nDay;
      nDay = 0;
      // nDay starts at minus the number of days from Monday to the 1st, so weeks start on Monday
      // and the first row is padded. A month starting on Thursday gives -3, which leaves three
      // blank cells.
      if(oStart.DayOfWeek == DayOfWeek.Monday) nDay = 0;
      else if(oStart.DayOfWeek == DayOfWeek.Tuesday) nDay = -1;
      else if(oStart.DayOfWeek == DayOfWeek.Wednesday) nDay = -2;
      else if(oStart.DayOfWeek == DayOfWeek.Thursday) nDay = -3;
      else if(oStart.DayOfWeek == DayOfWeek.Friday) nDay = -4;
      else if(oStart.DayOfWeek == DayOfWeek.Saturday) nDay = -5;
      else if(oStart.DayOfWeek == DayOfWeek.Sunday) nDay = -6;

      int nMaxDay = DateTime.DaysInMonth(oNow.Year, oNow.Month);

      StringFormat oStringFormatRight = new StringFormat();
      oStringFormatRight.Alignment = StringAlignment.Far;
      oStringFormatRight.LineAlignment = StringAlignment.Center;

      int nI, nJ;
      string szDay;
      Rectangle oRectangleCell;

      // Titles
      for(nI = 0; nI < 7; nI++)
      {
        // Draw title
        szDay = (new DateTime(1, 1, 1 + nI)).ToString("ddd");

        // The title text uses January 1+nI of year 1, which DateTime treats as a Monday, so the
        // seven titles run Monday to Sunday in the current culture's short names.
        oRectangleCell = new Rectangle((int)(oRectangle.Left + nI * fColumnSize),
          (int)(oRectangle.Top + fTop),
          (int)fColumnSize, (int)fCellHeight);

        // Check
        if(m_bShowLayout)
        {
          oGraphics.DrawRectangle(Pens.Turquoise, oRectangleCell);
        }

        // Draw
        oGraphics.DrawString(szDay, oFontCalendar, m_oBrushCalendarDays,
          oRectangleCell, oStringFormatRight);
      }

      // Draw days
      for(nI = 0; nI < 6; nI++)
      {
        // Draw days in row
        for(nJ = 0; nJ < 7; nJ++, nDay++)
        {
          // Check
          if(nDay < 0) continue;

          // Check
          if(nDay >= nMaxDay) break;

          // Draw day
          szDay = (nDay + 1).ToString(System.Globalization.NumberFormatInfo.InvariantInfo);

          // Row nI sits one row below the titles. Padding cells still advance nDay through the
          // loop increment, which keeps the column of each day correct.
          oRectangleCell = new Rectangle(
            (int)(oRectangle.Left + nJ * fColumnSize),
            (int)(oRectangle.Top + fTop + (nI + 1) * fCellHeight),
            (int)fColumnSize, (int)fCellHeight);

          // Check
          if(m_bShowLayout)
          {
            oGraphics.DrawRectangle(Pens.Magenta, oRectangleCell);
          }

          // Only today's number uses the brighter brush.
          if(nDay + 1 != oNow.Day)
          {
            oGraphics.DrawString(szDay, oFontCalendar, m_oBrushCalendarNumbers,
              oRectangleCell, oStringFormatRight);
          }
          else
          {
            oGraphics.DrawString(szDay, oFontCalendar, m_oBrushCalendarDays,
              oRectangleCell, oStringFormatRight);
          }
        }

        // The outer loop ends once the last day is placed, so no empty rows follow. Six rows cover
        // the worst case: a 31-day month starting on Sunday needs 6 + 31 = 37 cells, which is more
        // than five rows hold.
        if(nDay >= nMaxDay) break;
      }

      // Release
      oFontCalendar.Dispose();
      oStringFormatRight.Dispose();
    }

    /// <summary>
    /// Layout
    /// </summary>
    private bool m_bShowLayout = false;

    /// <summary>
    /// Drawing colors
    /// </summary>
    private Color m_oColorBackground = Color.Black;

    /// <summary>
    /// Bitmap
    /// </summary>
    private Bitmap m_oBitmap;

    /// <summary>
    /// Drawing tools
    /// </summary>
    private Brush m_oBrushClock;
    private Brush m_oBrushCalendarDays;
    private Brush m_oBrushCalendarNumbers;
    private Brush m_oBrushCalendarTime;

    /// <summary>
    /// Timer
    /// </summary>
    private Timer m_oTimer;
	}
}
