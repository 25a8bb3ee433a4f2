/*
 * Paints an optional icon beside a bold title and a message below it, with the whole group centred
 * in the control. Every paint first measures the current texts and icon into three rectangles,
 * then clears the control and draws into them. The title font is derived from the control's Font
 * on the first paint and kept afterwards.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;

namespace MELSALIO.ScreenSavers.Slideshow.Controls
{
    public class MessageLabel : Control
    {
        // Members
        private Image m_oIcon = null;
        private string m_sTitle = "";
        private string m_sMessage = "";

        private Font m_oFontTitle = null;
        private Font m_oFontMessage = null;
        private RectangleF m_oRectIcon = new RectangleF();
        private RectangleF m_oRectTitle = new RectangleF();
        private RectangleF m_oRectMessage = new RectangleF();

        // Properties
        public Image Icon
        {
            get
            {
                return m_oIcon;
            }
            set
            {
                // None of the setters repaints the control, so a caller must invalidate it to show
                // the new value.
                m_oIcon = value;
            }
        }

        public string Title
        {
            get
            {
                return m_sTitle;
            }
            set
            {
                m_sTitle = value;
            }
        }

        public string Message
        {
            get
            {
                return m_sMessage;
            }
            set
            {
                m_sMessage = value;
            }
        }

        // Constructor
        public MessageLabel()
            : base()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        // Events
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            LayoutCompute(e.Graphics);
            LayoutDraw(e.Graphics);
        }

        // Layout
        private void LayoutCompute(Graphics oGraphics)
        {
            // The bold title font is created once and the message keeps the Font it received on
            // the first paint, so later Font changes are not picked up.
            if (m_oFontTitle == null)
                m_oFontTitle = new Font(Font, FontStyle.Bold);

            if (m_oFontMessage == null)
                m_oFontMessage = Font;

            float nPadding = 4.0f;

            SizeF szTitle = oGraphics.MeasureString(m_sTitle, m_oFontTitle);
            SizeF szMessage = oGraphics.MeasureString(m_sMessage, m_oFontMessage);

            // The text block is as wide as the wider text and as tall as both texts. The icon adds
            // its width plus 4 px padding, and the taller of the icon and the text block sets the
            // height.
            float nTitleWidth = Math.Max(szTitle.Width, szMessage.Width);
            float nTitleHeight = szTitle.Height + szMessage.Height;

            float nTotalWidth = nTitleWidth;
            float nTotalHeight = nTitleHeight;

            if (m_oIcon != null)
            {
                nTotalWidth += m_oIcon.Width + nPadding;
                nTotalHeight = Math.Max(nTitleHeight, m_oIcon.Height);
            }

            // Centres the group. For example, a 200 × 30 text block with a 32 × 32 icon gives a
            // 236 × 32 group, which on a 400 × 100 control starts at (82, 34), with the text at x
            // = 118.
            float nX = (Width - nTotalWidth)*0.5f;
            float nY = (Height - nTotalHeight) * 0.5f;

            if (m_oIcon != null)
            {
                m_oRectIcon = new RectangleF(nX, nY, m_oIcon.Width, m_oIcon.Height);
                nX += nPadding + m_oIcon.Width;
            }

            // The title's rectangle reaches the control's full width and height from its start
            // point, while the message is boxed to its measured size just below the title's
            // measured height.
            m_oRectTitle = new RectangleF(nX, nY, Width, Height);
            m_oRectMessage = new RectangleF(nX, nY + szTitle.Height, szMessage.Width, szMessage.Height);
        }

        private void LayoutDraw(Graphics oGraphics)
        {
            // The whole control is cleared to BackColor on every paint before the icon and texts
            // are drawn.
            oGraphics.Clear(BackColor);

            if (m_oIcon != null)
                oGraphics.DrawImage(m_oIcon, m_oRectIcon);

            SolidBrush oBrush = new SolidBrush(ForeColor);

            StringFormat oFormat = new StringFormat();
            oFormat.Alignment = StringAlignment.Near;
            oFormat.LineAlignment = StringAlignment.Near;

            oGraphics.DrawString(m_sTitle, m_oFontTitle, oBrush, m_oRectTitle, oFormat);
            oGraphics.DrawString(m_sMessage, m_oFontMessage, oBrush, m_oRectMessage, oFormat);
        }

    }
}
