/*
 * Draws a full-size digital clock: hours and minutes split at the centre, a blinking colon, and
 * the date below them. Every piece of text is painted twice, first as an offset black shadow and
 * then in the preset's gradient colours. A 500 ms timer only invalidates the control, and OnPaint
 * does all the drawing through Render, RenderBack and RenderText. When either background colour is
 * translucent, the screen area under the control is captured once when its handle is created and
 * used as the backdrop.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using MELSALIO.Classes;
using MELSALIO.ScreenSavers.Clocks.DigitalSimple.Classes;

namespace MELSALIO.ScreenSavers.Clocks.DigitalSimple.Views
{
    public class ViewClockDigitalSimple : Control
    {
        // Members
        private Timer m_oTimer = new System.Windows.Forms.Timer();
        private MELSALIO.ScreenSavers.Clocks.DigitalSimple.Classes.ColorSettings m_oPreset
            = new MELSALIO.ScreenSavers.Clocks.DigitalSimple.Classes.ColorSettings();

        private bool m_bUseDesktopBackground = false;
        private Image m_oBackImage = null;

        // Properties
        public MELSALIO.ScreenSavers.Clocks.DigitalSimple.Classes.ColorSettings Preset
        {
            get
            {
                return m_oPreset;
            }
        }

        // Constructor
        public ViewClockDigitalSimple()
        {
            this.MinimumSize = new Size(32, 32);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);

            // Ticking twice a second means each change of second is repainted within half a
            // second, which the blinking colon relies on.
            m_oTimer.Interval = 500;
            m_oTimer.Tick += new EventHandler(Timer_Tick);
            m_oTimer.Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            // The timer would otherwise keep ticking for the disposed control.
            if (disposing)
                m_oTimer.Dispose();

            base.Dispose(disposing);
        }

        // Mehods
        protected override void OnHandleCreated(EventArgs e)
        {
            // Any background alpha below 255 lets whatever lies behind the gradient show through.
            // The screen area under the control is therefore copied once here, before the control
            // paints over it.
            m_bUseDesktopBackground = Preset.BackColor1.A < 255 || Preset.BackColor2.A < 255;

            if (m_bUseDesktopBackground)
                TakeBackImage();

            base.OnHandleCreated(e);
        }

        // Events
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Matches the 32 × 32 MinimumSize; smaller sizes are left unpainted.
            if (Width < 32 || Height < 32)
                return;

            Render(e.Graphics);
        }

        // Events
        private void Timer_Tick(object sender, System.EventArgs e)
        {
            Invalidate();
        }

        // Internal
        private void Render(Graphics oGraphics)
        {
            if (oGraphics == null || Width < 1 || Height < 1)
                return;

            // An empty font name is replaced in the shared Preset itself by the control's own font
            // family, so later paints keep that choice.
            if (Preset.FontName.Length < 1)
                Preset.FontName = Font.FontFamily.Name;

            oGraphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            oGraphics.CompositingQuality = CompositingQuality.HighQuality;
            oGraphics.InterpolationMode = InterpolationMode.Bilinear;
            oGraphics.SmoothingMode = SmoothingMode.AntiAlias;
            oGraphics.TextRenderingHint = TextRenderingHint.AntiAlias;

            RenderBack(oGraphics);

            System.DateTime dtTime = System.DateTime.Now;
            // Shadow pass: the text is drawn 2 px right and down in black, keeping the foreground
            // colours' alpha so the shadow is as translucent as the text.
            RenderText(oGraphics, dtTime, 2, 2, Color.FromArgb(Preset.ForeColor1.A, Color.Black), Color.FromArgb(Preset.ForeColor2.A, Color.Black), LinearGradientMode.Vertical);
            RenderText(oGraphics, dtTime, 0, 0, Preset.ForeColor1, Preset.ForeColor2, Preset.ForeMode);
        }

        private void RenderBack(Graphics oGraphics)
        {
            // Without a captured screen image the control clears to BackColor, and the gradient is
            // then layered on top in both cases.
            if (m_oBackImage != null)
                oGraphics.DrawImage(m_oBackImage, 0, 0, Width, Height);
            else
                oGraphics.Clear(BackColor);

            using (Brush oBrush = new LinearGradientBrush(ClientRectangle, Preset.BackColor1, Preset.BackColor2, Preset.BackMode))
                oGraphics.FillRectangle(oBrush, ClientRectangle);
        }

        private void RenderText(Graphics oGraphics, DateTime oDateTime, int nOffsetX, int nOffsetY, Color oColor1, Color oColor2, LinearGradientMode eMode)
        {
            // Sizes follow the height. For example, a height of 600 gives 200 px time digits, 28
            // px date text, and a centre line at y = 400.
            int nTimeSize = Height / 3;
            int nDateSize = nTimeSize / 7;

            int nCenterX = Width / 2;
            int nCenterY = (2 * Height) / 3;

            string strHour = oDateTime.Hour.ToString("00");
            string strMinute = oDateTime.Minute.ToString("00");
            string strDate = oDateTime.ToString("d MMMM yyyy, dddd");

            Brush b = new LinearGradientBrush(ClientRectangle, oColor1, oColor2, eMode);

            // The hour's 1000 px box ends at the centre point and is far-aligned, while the
            // minute's box starts there and is near-aligned. The two numbers therefore meet at the
            // horizontal centre with their bottoms on the centre line.
            Rectangle rectHour = new Rectangle(nOffsetX + nCenterX - 1000, nOffsetY + nCenterY - 1000, 1000, 1000);
            Rectangle rectMinute = new Rectangle(nOffsetX + nCenterX, nOffsetY + nCenterY - 1000, 1000, 1000);
            // The date starts a tenth of the time height above the centre line, 20 px for the
            // example above, so it sits just under the digits, centred across the full width.
            Rectangle rectDate = new Rectangle(nOffsetX, nOffsetY + nCenterY - nTimeSize / 10, Width, 1000);
            // The colon box spans from the top down to the centre line, so a centred,
            // bottom-aligned colon lands between hour and minute.
            Rectangle rectDots = new Rectangle(nOffsetX, nOffsetY, Width, nCenterY);

            Font oTimeFont = MELSALIO.Classes.EmbeddedFonts.Main.GetFont(Preset.FontName, nTimeSize, FontStyle.Bold, GraphicsUnit.Pixel);
            Font oDateFont = MELSALIO.Classes.EmbeddedFonts.Main.GetFont(Preset.FontName, nDateSize, FontStyle.Regular, GraphicsUnit.Pixel);

            StringFormat oFormatHour = new StringFormat();
            oFormatHour.Alignment = StringAlignment.Far;
            oFormatHour.LineAlignment = StringAlignment.Far;

            StringFormat oFormatMinute = new StringFormat();
            oFormatMinute.Alignment = StringAlignment.Near;
            oFormatMinute.LineAlignment = StringAlignment.Far;

            StringFormat oFormatDateCenter = new StringFormat();
            oFormatDateCenter.Alignment = StringAlignment.Center;
            oFormatDateCenter.LineAlignment = StringAlignment.Near;

            StringFormat oFormatDots = new StringFormat();
            oFormatDots.Alignment = StringAlignment.Center;
            oFormatDots.LineAlignment = StringAlignment.Far;

            oGraphics.DrawString(strHour, oTimeFont, b, rectHour, oFormatHour);
            oGraphics.DrawString(strMinute, oTimeFont, b, rectMinute, oFormatMinute);
            oGraphics.DrawString(strDate, oDateFont, b, rectDate, oFormatDateCenter);

            // The colon is drawn on even seconds only, so it blinks once per second.
            if (oDateTime.Second % 2 == 0)
                oGraphics.DrawString(":", oTimeFont, b, rectDots, oFormatDots);

            b.Dispose();
            oTimeFont.Dispose();
            oDateFont.Dispose();
            oFormatHour.Dispose();
            oFormatMinute.Dispose();
            oFormatDateCenter.Dispose();
            oFormatDots.Dispose();
        }

        private void TakeBackImage()
        {
            try
            {
                // Copies the screen area under the control into a bitmap the size of the control.
                // Any failure is swallowed and the control falls back to clearing with BackColor.
                m_oBackImage = new Bitmap(Width, Height);

                if (m_oBackImage == null)
                    return;

                Graphics oGraphics = Graphics.FromImage(m_oBackImage);

                if (oGraphics == null)
                    return;

                Point oPoint = PointToScreen(ClientRectangle.Location);
                oGraphics.CopyFromScreen(oPoint.X, oPoint.Y, 0, 0, this.Size);
            }
            catch { }
        }
    }
}
