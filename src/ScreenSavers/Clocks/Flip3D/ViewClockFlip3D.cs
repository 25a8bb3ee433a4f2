using System;
using MELSALIO.Classes.OpenGL;
using MELSALIO.Classes.OpenGL.Utility;
using System.Windows.Forms;
using MELSALIO.ScreenSavers.Properties;

namespace MELSALIO.ScreenSavers.Clocks.Flip3D
{
    public class ViewClockFlip3D : MELSALIO.Classes.OpenGL.Control
    {
        /// <summary>
        /// Texture manager.
        /// </summary>
        private TextureManager m_oTextureManager = new TextureManager();

        /// <summary>
        /// Gets the texture manager.
        /// </summary>
        /// <value>The texture manager.</value>
        public TextureManager TextureManager
        {
            get { return m_oTextureManager; }
        }

        /// <summary>
        /// Gets the view camera.
        /// </summary>
        /// <value>The view camera.</value>
        public ViewCamera Camera
        {
            get { return (ViewModel as ViewCamera); }
        }

        /// <summary>
        /// Timer.
        /// </summary>
        private Timer m_oTimer = new Timer();

        /// <summary>
        /// Flag if to show seconds or not.
        /// </summary>
        private Boolean m_bShowSeconds = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewClockFlip3D"/> class.
        /// </summary>
        public ViewClockFlip3D()
        {
            m_oViewModel = new ViewCamera();
            
            // The eye is at the origin looking down -z with y up. OnPaint3D moves the digits back
            // along -z, so +z points toward the viewer.
            Camera.Eye.Set(0.0f, 0.0f, 0.0f);
            Camera.Center.Set(0.0f, 0.0f, -1.0f);
            Camera.Normal.Set(0.0f, 1.0f, 0.0f);

            // A repaint about every 10 ms gives the 300 ms flip many frames; the digits themselves
            // change at most once a second.
            m_oTimer.Interval = 10;
            m_oTimer.Tick += new EventHandler(Timer_Tick);
            m_oTimer.Enabled = true;
        }

        /// <summary>
        /// Stops the timer, which would otherwise keep ticking for the disposed control.
        /// </summary>
        /// <param name="disposing"><c>true</c> when called from Dispose.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_oTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Handles the timer tick.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Timer_Tick(object sender, EventArgs e)
        {
            // No repaint is requested while IsValid is false.
            if (!IsValid)
            { 
                return;
            }
            
            Invalidate();
        }

        /// <summary>
        /// Refreshes scene in three dimensions. 
        /// This function is called when window needs to redraw scene in 3D ogpl. 
        /// </summary>
        /// <returns><c>true</c> if all went ok; <c>false</c> otherwise.</returns>
        protected override bool OnPaint3D()
        {
            base.OnPaint3D();

            PrepareTextures();

            int nHours;
            int nHour1;
            int nHour2;
            int nRange1;
            nHours = DateTime.Now.Hour;
            nHour1 = nHours / 10;
            nHour2 = nHours % 10;
            // This is the count of values for the hour units digit, used to find the next digit.
            // It is 10 while the tens digit is 0 or 1 and 4 when it is 2, so 23 flips to 0 by (3 +
            // 1) % 4.
            nRange1 = (nHour1 < 2) ? 10 : 4;

            int nMinutes;
            int nMinute1;
            int nMinute2;
            nMinutes = DateTime.Now.Minute;
            nMinute1 = nMinutes / 10;
            nMinute2 = nMinutes % 10;

            int nSeconds;
            int nSecond1;
            int nSecond2;
            nSeconds = DateTime.Now.Second;
            nSecond1 = nSeconds / 10;
            nSecond2 = nSeconds % 10;

            // Set variables.
            double dHeight      = 1.34;
            // dWidth is the tile width. dHeight is the tile height and goes to RenderQuad as its
            // dSize. dDistanceY is the gap inside a digit pair and dDistanceX sets the gap between
            // pairs.
            double dWidth       = 1.00;
            double dDistanceX   = 0.10;
            double dDistanceY   = 0.02;

            // Set x-axis animation time levels.
            DateTime oDateTimeDigit1    = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, nHour1 * 10 + 0, 0, 0);
            // Each oDateTimeDigitN is the moment digit N next changes, and its flip ends then. At
            // 14:37 the ten-hour block starts at 10:00, and adding 10 hours gives 20:00. The block
            // from 20:00 lasts 4 hours, so at 23:59 the change is at midnight.
            oDateTimeDigit1            = oDateTimeDigit1.AddHours(nRange1);

            DateTime oDateTimeDigit2    = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, 0, 0);
            // AddHours rolls over into the next day, so at 23:xx this is 00:00 tomorrow.
            oDateTimeDigit2            = oDateTimeDigit2.AddHours(1);

            DateTime oDateTimeDigit3    = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, nMinute1 * 10 + 0, 0);
            oDateTimeDigit3            = oDateTimeDigit3.AddMinutes(10);

            DateTime oDateTimeDigit4    = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, 0);
            oDateTimeDigit4            = oDateTimeDigit4.AddMinutes(1);
            
            DateTime oDateTimeDigit5    = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, nSecond1 * 10 + 0);
            oDateTimeDigit5            = oDateTimeDigit5.AddSeconds(10);

            DateTime oDateTimeDigit6    = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            oDateTimeDigit6            = oDateTimeDigit6.AddSeconds(1);

            // Hours view or Seconds view?
            if (!m_bShowSeconds)
            {
                // Set view.
                Imports.glTranslated(0.0, 0.0, -5.0);

                // Set distances of 4 digit's y-axes.
                double dDistance1Left   = (-1.00 * dDistanceX - dDistanceY - 2.0 * dWidth);
                // Four tiles centred on x = 0, with 0.02 between the digits of a pair and 0.2
                // between hours and minutes. Left edges are -2.12, -1.1, 0.1 and 1.12, and the row
                // ends at 2.12.
                double dDistance2Left   = (-1.00 * dDistanceX - dWidth);
                double dDistance3Left   = (dDistanceX);
                double dDistance4Left   = (dDistanceX + dDistanceY + dWidth);

                // Render 4 digits.
                this.RenderQuad(nHour1,   (nHour1 + 1)   % 3, dDistance1Left, dDistance1Left + dWidth,   dHeight, oDateTimeDigit1);
                // The second argument is the digit shown after the flip; the modulus is how many
                // values that position takes before it wraps to 0.
                this.RenderQuad(nHour2,   (nHour2 + 1)   % nRange1, dDistance2Left, dDistance2Left + dWidth,   dHeight, oDateTimeDigit2);
                this.RenderQuad(nMinute1, (nMinute1 + 1) % 6, dDistance3Left, dDistance3Left + dWidth,   dHeight, oDateTimeDigit3);
                this.RenderQuad(nMinute2, (nMinute2 + 1) % 10, dDistance4Left, dDistance4Left + dWidth,   dHeight, oDateTimeDigit4);
            }
            else
            {
                // Widen the group gap for seconds view.
                dDistanceX = 0.2;

                // Set view.
                Imports.glTranslated(0.0, 0.0, -7.0);

                // Set distances of 6 digit's y-axes.
                double dDistance1Left   = (-0.6 * dDistanceY - dWidth - dDistanceX - dWidth - dDistanceY - dWidth);
                // Six tiles drawn at z = -7, centred between the two minute digits. Left edges are
                // -3.232, -2.212, -1.012, 0.012, 1.212 and 2.232, and the row ends at 3.232. The
                // minute pair has a 0.024 gap, the other pairs 0.02.
                double dDistance2Left   = (-0.6 * dDistanceY - dWidth - dDistanceX - dWidth);
                double dDistance3Left   = (-0.6 * dDistanceY - dWidth);
                double dDistance4Left   = (0.6 * dDistanceY);
                double dDistance5Left   = (0.6 * dDistanceY + dWidth + dDistanceX);
                double dDistance6Left   = (0.6 * dDistanceY + dWidth + dDistanceX + dWidth + dDistanceY);

                // Render 6 digits.
                this.RenderQuad(nHour1,   (nHour1 + 1)   % 3,    dDistance1Left, dDistance1Left + dWidth,   dHeight, oDateTimeDigit1);
                this.RenderQuad(nHour2,   (nHour2 + 1)   % nRange1, dDistance2Left, dDistance2Left + dWidth,   dHeight, oDateTimeDigit2);
                this.RenderQuad(nMinute1, (nMinute1 + 1) % 6,    dDistance3Left, dDistance3Left + dWidth,   dHeight, oDateTimeDigit3);
                this.RenderQuad(nMinute2, (nMinute2 + 1) % 10,   dDistance4Left, dDistance4Left + dWidth,   dHeight, oDateTimeDigit4);
                this.RenderQuad(nSecond1, (nSecond1 + 1) % 6,    dDistance5Left, dDistance5Left + dWidth,   dHeight, oDateTimeDigit5);
                this.RenderQuad(nSecond2, (nSecond2 + 1) % 10,   dDistance6Left, dDistance6Left + dWidth,   dHeight, oDateTimeDigit6);
            }

            return true;
        }

        /// <summary>
        /// Renders the quad.  See below.
        /// </summary>
        /// <param name="nIndex1">Index1.</param>
        /// <param name="nIndex2">Index2.</param>
        /// <param name="dLeft">The pos x left.</param>
        /// <param name="dRight">The pos x right.</param>
        /// <param name="dSize">The size.</param>
        /// <param name="oDateTimeLevel">The Date Time Level.</param>
        private void RenderQuad(int nIndex1, int nIndex2, double dLeft, double dRight, double dSize, DateTime oDateTimeLevel)
        {
            // Start the flip animation?
            TimeSpan     oTimeSpan   = new TimeSpan(oDateTimeLevel.Ticks - DateTime.Now.Ticks);
            double       dTime       = oTimeSpan.TotalMilliseconds;
            double       dEndTime    = 300.0;

            // A change time that has passed, or one more than 300 ms away, draws the digit still.
            if (dTime < 0.0)
            {
                this.RenderQuad(nIndex1, nIndex2, dLeft, dRight, dSize, 0.0);
            }
            else if (dTime < dEndTime)
            {
                // Maps the last 300 ms before the change onto 0 to 1. With 150 ms left, (300 -
                // 150) / 300 = 0.5 and the flap lies flat.
                this.RenderQuad(nIndex1, nIndex2, dLeft, dRight, dSize, (dEndTime - dTime) / dEndTime);
            }
            else
            {
                this.RenderQuad(nIndex1, nIndex2, dLeft, dRight, dSize, 0.0);
            }
        }

        /// <summary>
        /// Renders the quad. See above.
        /// </summary>
        /// <param name="nIndex1">Index1.</param>
        /// <param name="nIndex2">Index2.</param>
        /// <param name="dLeft">The pos x left.</param>
        /// <param name="dRight">The pos x right.</param>
        /// <param name="dSize">The size.</param>
        /// <param name="dAnimation">The Animation.</param>
        private void RenderQuad(int nIndex1, int nIndex2, double dLeft, double dRight, double dSize, double dAnimation)
        {
            // nIndex1 is the digit shown now and nIndex2 the one after the change; both index the
            // texture manager, whose slot n holds digit n. Below 0.001 no flip is drawn, only the
            // current digit as one quad, with texture v = 0 at its top edge.
            if (dAnimation < 0.001)
            {
                Imports.glBindTexture(Imports.GL_TEXTURE_2D, (uint)m_oTextureManager[nIndex1].ID); // set texture           			
                Imports.glBegin(Imports.GL_QUADS);
                Imports.glTexCoord2d(0.0, 0.0);
                Imports.glVertex3d(dLeft,   0.5 * dSize, 0.0);
                Imports.glTexCoord2d(1.0, 0.0);
                Imports.glVertex3d(dRight,  0.5 * dSize, 0.0);
                Imports.glTexCoord2d(1.0, 1.0);
                Imports.glVertex3d(dRight, -0.5 * dSize, 0.0);
                Imports.glTexCoord2d(0.0, 1.0);
                Imports.glVertex3d(dLeft,  -0.5 * dSize, 0.0);
                Imports.glEnd();
                return;
            }

            // Base.
            Imports.glBindTexture(Imports.GL_TEXTURE_2D, (uint)m_oTextureManager[nIndex2].ID); // set texture           			
            // The fixed top half already shows the next digit; the flap covers it until it falls
            // past horizontal.
            Imports.glBegin(Imports.GL_QUADS);
            Imports.glTexCoord2d(0.0, 0.0);
            Imports.glVertex3d(dLeft,   0.5 * dSize, 0.0);
            Imports.glTexCoord2d(1.0, 0.0);
            Imports.glVertex3d(dRight,  0.5 * dSize, 0.0);
            Imports.glTexCoord2d(1.0, 0.5);
            Imports.glVertex3d(dRight,  0.0, 0.0);
            Imports.glTexCoord2d(0.0, 0.5);
            Imports.glVertex3d(dLeft,   0.0, 0.0);
            Imports.glEnd();

            // The fixed bottom half keeps the current digit until the flap lands on it.
            Imports.glBindTexture(Imports.GL_TEXTURE_2D, (uint)m_oTextureManager[nIndex1].ID); // set texture           			
            Imports.glBegin(Imports.GL_QUADS);
            Imports.glTexCoord2d(0.0, 0.5);
            Imports.glVertex3d(dLeft,   0.0, 0.0);
            Imports.glTexCoord2d(1.0, 0.5);
            Imports.glVertex3d(dRight,  0.0, 0.0);
            Imports.glTexCoord2d(1.0, 1.0);
            Imports.glVertex3d(dRight, -0.5 * dSize, 0.0);
            Imports.glTexCoord2d(0.0, 1.0);
            Imports.glVertex3d(dLeft,  -0.5 * dSize, 0.0);
            Imports.glEnd();

            // The flap angle runs from 0 to about pi (3.14), so its free edge swings from y = +h/2
            // through z = +h/2 at 0.5 (toward the viewer) down to y = -h/2, h being dSize.
            double dSizeY = 0.5 * dSize * Math.Cos(3.14 * dAnimation);
            double dSizeZ = 0.5 * dSize * Math.Sin(3.14 * dAnimation);
            // Until the flap passes horizontal it shows the top half of the current digit; past
            // that, its back shows the bottom half of the next digit.
            if (dAnimation < 0.5)
            {
                Imports.glBindTexture(Imports.GL_TEXTURE_2D, (uint)m_oTextureManager[nIndex1].ID); // set texture           			
                Imports.glBegin(Imports.GL_QUADS);
                Imports.glTexCoord2d(0.0, 0.0);
                Imports.glVertex3d(dLeft,   dSizeY, dSizeZ);
                Imports.glTexCoord2d(1.0, 0.0);
                Imports.glVertex3d(dRight,  dSizeY, dSizeZ);
                Imports.glTexCoord2d(1.0, 0.5);
                Imports.glVertex3d(dRight,  0.0, 0.0);
                Imports.glTexCoord2d(0.0, 0.5);
                Imports.glVertex3d(dLeft,   0.0, 0.0);
                Imports.glEnd();
            }
            else
            {
                Imports.glBindTexture(Imports.GL_TEXTURE_2D, (uint)m_oTextureManager[nIndex2].ID); // set texture           			
                Imports.glBegin(Imports.GL_QUADS);
                // v runs from 1.0 at the free edge to 0.5 at the hinge, so the lower half reads
                // upright once the flap hangs below the hinge.
                Imports.glTexCoord2d(0.0, 1.0);
                Imports.glVertex3d(dLeft,   dSizeY, dSizeZ);
                Imports.glTexCoord2d(1.0, 1.0);
                Imports.glVertex3d(dRight,  dSizeY, dSizeZ);
                Imports.glTexCoord2d(1.0, 0.5);
                Imports.glVertex3d(dRight,  0.0, 0.0);
                Imports.glTexCoord2d(0.0, 0.5);
                Imports.glVertex3d(dLeft,   0.0, 0.0);
                Imports.glEnd();
            }
        }

        /// <summary>
        /// Prepares the textures.
        /// </summary>
        private void PrepareTextures()
        {
            // Textures load only on the first paint. Each texture index equals the digit value, so
            // the order must stay 0 to 9.
            if (m_oTextureManager.Count > 0)
            {
                return;
            }

            m_oTextureManager.Add(Resources._0, false);
            m_oTextureManager.Add(Resources._1, false);
            m_oTextureManager.Add(Resources._2, false);
            m_oTextureManager.Add(Resources._3, false);
            m_oTextureManager.Add(Resources._4, false);
            m_oTextureManager.Add(Resources._5, false);
            m_oTextureManager.Add(Resources._6, false);
            m_oTextureManager.Add(Resources._7, false);
            m_oTextureManager.Add(Resources._8, false);
            m_oTextureManager.Add(Resources._9, false);
        }
    }
}
