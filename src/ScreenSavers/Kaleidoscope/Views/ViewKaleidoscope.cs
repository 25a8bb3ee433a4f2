/*
 * Renders a kaleidoscope as an OpenGL control. The view draws a plane of equilateral triangles
 * whose texture coordinates are chosen per vertex, so each triangle shows the same texture
 * triangle, mirrored across every edge. A 20 ms timer requests repaints. Each OnPaint3D call
 * advances a frame counter, and that counter drives sine-based drift, zoom and spin of the camera,
 * as well as the motion of the texture triangle. Every 60 seconds the timer makes the queued
 * random texture current. While DoubleSurfaces is on, a second surface in front fades the next
 * texture in over the current one.
 */
using System;
using System.Windows.Forms;


using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Resources;

using MELSALIO.Classes;
using MELSALIO.Classes.OpenGL;
using MELSALIO.Classes.OpenGL.Utility;
using MELSALIO.ScreenSavers.Kaleidoscope.Classes;

namespace MELSALIO.ScreenSavers.Kaleidoscope.Views
{
    public class ViewKaleidoscope : MELSALIO.Classes.OpenGL.Control
    {
        private System.Windows.Forms.Timer m_oTimer     = new System.Windows.Forms.Timer();
        private TextureManager        m_oTextureManager = new TextureManager();

        /// <summary>
        /// Both values index m_oTextureManager. Drawing checks them against Count, so an index out
        /// of range binds nothing new.
        /// </summary>
        private Int32                 m_nCurrentTexture     = 0;
        private Int32                 m_nCurrentTextureNext = 1;
        private Random                m_oRandom             = new Random();

        /// <summary>
        /// The counter goes up once per painted frame, not per second, so animation speed follows
        /// the frame rate.
        /// </summary>
        private double                m_dTime;
        private double                m_dZoom           = 0;
        private double                m_dZoomSpeed      = 0.1;
        private double                m_dRotateAll      = 0;
        private double                m_dRotateAllSpeed = 0.1;
        /// <summary>
        /// There is one row per texture corner, each holding (u, v). Row 0 drifts, and rows 1 and 2
        /// are placed relative to it on every frame.
        /// </summary>
        private double[,]             m_dTexturedCoordinates = new double[,] { {0.0, 0.0 }, {1.0, 0.0 }, {0.5, 1.0} };

        private double                m_dTextureRotate       = 0;
        private double                m_dTextureScale        = 1.0;

        private DateTime              m_oTextureChangeTime     = DateTime.Now;
        /// <summary>
        /// The interval is in seconds. It times both the texture switch and the length of the
        /// cross-fade.
        /// </summary>
        private double                m_dTextureChangeInterval = 60.0;
        private bool                  m_bTextureChangeEnabled  = true;

        private bool                  m_bDoubleSurfaces = true;
        private ColorSettings         m_oPreset         = new ColorSettings();

        public TextureManager TextureManager   
        {
            get { return m_oTextureManager; }
        }

        /// <summary>
        /// The value can be set from outside. It is not range-checked here, because drawing ignores
        /// indices at or above Count.
        /// </summary>
        public Int32 CurrentTextureNext   
        {
            get { return m_nCurrentTextureNext; }
            set { m_nCurrentTextureNext = value; }
        }

        public bool DoubleSurfaces   
        {
            get { return m_bDoubleSurfaces; }
            set { m_bDoubleSurfaces = value; }
        }

        public ViewCamera Camera
        {
            get { return this.ViewModel as ViewCamera; }
        }

        public ColorSettings Preset
        {
            get { return m_oPreset; }
        }

        public ViewKaleidoscope()
        {
            // The view model must be assigned before Camera is used, since Camera casts ViewModel
            // with "as" and would return null for any other type.
            m_oViewModel = new ViewCamera();

            // The eye sits at the origin looking down −Z with Y up. The surface is drawn between z
            // = −40 and −5, in front of the eye.
            Camera.Eye.Set(0f, 0f, 0);
            Camera.Center.Set(0, 0, -1f);
            Camera.Normal.Set(0f, 1f, 0);

            m_oTimer.Interval = 20;
            m_oTimer.Tick += new EventHandler(Timer_Tick);
            m_oTimer.Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is released only on an explicit Dispose, not from a finalizer.
            if(disposing)
                m_oTimer.Dispose();
            base.Dispose(disposing);
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // While IsValid is false, the view neither switches textures nor repaints.
            if(!IsValid)
                return;

            if(m_bTextureChangeEnabled)
            {
                TimeSpan oTime = new TimeSpan(DateTime.Now.Ticks - m_oTextureChangeTime.Ticks);
                if(oTime.TotalSeconds > m_dTextureChangeInterval)
                {
                    m_oTextureChangeTime = DateTime.Now;
                    // The texture that was fading in becomes the fully shown one. The elapsed time
                    // restarts, so the fade fraction drops back to 0.
                    m_nCurrentTexture     = m_nCurrentTextureNext;
                    // The next index is random and may repeat the current one; with no
                    // textures it is 0.
                    m_nCurrentTextureNext = m_oRandom.Next(m_oTextureManager.Count);
                }
            }
            this.Invalidate();   
        }


        override protected bool OnPaint3D()
        {
            base.OnPaint3D();

            m_dTime++;

            // Alpha is reset to 1 every frame, because the second surface leaves it lowered at the
            // end of the previous one.
            Imports.glColor4f(1.0f, 1.0f, 1f, 1f);

            // The speed swings between −0.01 and 0.01, so m_dZoom drifts back and forth.
            m_dZoomSpeed = 0.01 * Math.Sin(0.37 + 0.011 * m_dTime);
            m_dZoom += m_dZoomSpeed;

            double dMin = -40.0;
            double dMax = -5.0;

            // dZ = −22.5 + 17.5·sin(m_dZoom) stays in [−40, −5]. For example, m_dZoom = 0 gives
            // −22.5, and sin = 1 gives −5.
            double dZ = 0.5*(dMin + dMax) + 0.5*(dMax - dMin)*Math.Sin(m_dZoom);

   
            // The view circles the Z axis with radius 2, using the same phase as the zoom speed.
            double dX = 2.0*Math.Cos(0.37 + 0.011 * m_dTime);
            double dY = 2.0*Math.Sin(0.37 + 0.011 * m_dTime);
           

            Imports.glTranslatef((float)dX, (float)dY, (float)dZ);

            // Rotation speed swings within ±0.5 degrees per frame, so the spin slows, reverses and
            // speeds up again.
            m_dRotateAllSpeed = 0.5 * Math.Sin(0.75 + 0.0077 * m_dTime);
            m_dRotateAll += m_dRotateAllSpeed;
            Imports.glRotatef( (float)m_dRotateAll, 0, 0, 1);


            // Corner 0 moves on a circle whose radius pulses within [0, 1].
            double dTextureTranslate = Math.Abs(Math.Sin(0.001 * m_dTime));

            m_dTexturedCoordinates[0, 0] = dTextureTranslate * Math.Cos(0.13 + 0.0076 * m_dTime);
            m_dTexturedCoordinates[0, 1] = dTextureTranslate * Math.Sin(0.13 + 0.0076 * m_dTime);

            m_dTextureRotate = 3.14 * Math.Sin(1.12 + 0.0065 * m_dTime);
            // Scale = 1.2 + 0.5·sin(…), which stays within [0.7, 1.7].
            m_dTextureScale  = 0.2 + 1.0*(1.0+0.5 * Math.Sin(1.12 + 0.0065 * m_dTime));

            // Corners 1 and 2 lie at distance scale from corner 0, at angles 0 and about π/3 past
            // the rotation. Two equal sides with 60° between them make the texture triangle
            // equilateral.
            m_dTexturedCoordinates[1, 0] = m_dTexturedCoordinates[0, 0] + m_dTextureScale * Math.Cos(0.0 * (3.14 / 3.0) + m_dTextureRotate);
            m_dTexturedCoordinates[1, 1] = m_dTexturedCoordinates[0, 1] + m_dTextureScale * Math.Sin(0.0 * (3.14 / 3.0) + m_dTextureRotate);

            m_dTexturedCoordinates[2, 0] = m_dTexturedCoordinates[0, 0] + m_dTextureScale * Math.Cos(1.0 * (3.14 / 3.0) + m_dTextureRotate);
            m_dTexturedCoordinates[2, 1] = m_dTexturedCoordinates[0, 1] + m_dTextureScale * Math.Sin(1.0 * (3.14 / 3.0) + m_dTextureRotate);

            TimeSpan oTime = new TimeSpan(DateTime.Now.Ticks - m_oTextureChangeTime.Ticks);
            // This is the fade fraction, clamped to [0, 0.99]; for example, 30 s into a 60 s
            // interval gives 0.5.
            double dTextureTrans = Math.Max(0.0, Math.Min(0.99, oTime.TotalSeconds / m_dTextureChangeInterval));


            if (m_bDoubleSurfaces)
            {
                // The current surface sinks to −t, and the next surface is drawn at 1 − t with
                // alpha t. As t nears 0.99, the next surface reaches the plane where the current
                // one will sit right after the switch, so the handoff shows no jump.
                Imports.glTranslated(0, 0, -dTextureTrans);
            }

            if (m_nCurrentTexture < m_oTextureManager.Count)
            {
                Imports.glBindTexture(Imports.GL_TEXTURE_2D, (UInt32)m_oTextureManager[m_nCurrentTexture].ID);
            }

            RenderSurface();

            // The second pass is skipped unless both double surfaces and texture changes are
            // enabled.
            if (m_bDoubleSurfaces && m_bTextureChangeEnabled)
            {
                if (m_nCurrentTextureNext < m_oTextureManager.Count)
                {
                    Imports.glBindTexture(Imports.GL_TEXTURE_2D, (UInt32)m_oTextureManager[m_nCurrentTextureNext].ID);
                }

                Imports.glTranslated(0, 0, +1.0);
                Imports.glColor4f(1.0f, 1.0f, 1f, (float)dTextureTrans);
                RenderSurface();
            }

            return true;
        }

        /// <summary>
        /// Emits a 100 × 100 strip of triangles with side 2 and row height √3. Odd rows are shifted
        /// by one unit, and the triangles alternate between pointing up (even i) and pointing down
        /// (odd i). The texture corner depends only on a vertex's absolute x, taken mod 3 through
        /// oOrients. A shared vertex therefore gets the same coordinate in every triangle, and the
        /// three corners of any triangle (x, x+1, x+2) always get distinct corners.
        /// </summary>
        private void RenderSurface()
        {

            double dSideSplit = Math.Sqrt(3.0);

            int[] oOrients = new int[3] { 0, 2, 1 };


            Imports.glBegin(Imports.GL_TRIANGLES);

            double dStart = -50.0;

            for (int nLineIndex = 0; nLineIndex < 100; nLineIndex++)
            {
                double dTranslateX = nLineIndex % 2 - 50.0;
                for (int i = 0; i < 100; i++)
                {
                    double dIndexX = i + dTranslateX;
                    double dIndexXX = i + 1 + dTranslateX;
                    double dIndexXXX = i + 2 + dTranslateX;

                    double dIndexY = dSideSplit * nLineIndex + dStart;
                    double dIndexYY = dSideSplit * (nLineIndex + 1) + dStart;

                    // Adding 100 keeps the remainder non-negative, since x is never below −50. For
                    // example, x = −50 gives 50 % 3 = 2, which maps to corner 1.
                    int nTex1 = oOrients[(100 + (Int32)dIndexX) % 3];
                    int nTex2 = oOrients[(100 + (Int32)dIndexXX) % 3];
                    int nTex3 = oOrients[(100 + (Int32)dIndexXXX) % 3];
                    if (i % 2 == 0)
                    {
                        {
                            Imports.glTexCoord2d(m_dTexturedCoordinates[nTex1, 0], m_dTexturedCoordinates[nTex1, 1]);
                            Imports.glVertex3d(dIndexX, dIndexY, 0);

                            Imports.glTexCoord2d(m_dTexturedCoordinates[nTex3, 0], m_dTexturedCoordinates[nTex3, 1]);
                            Imports.glVertex3d(dIndexXXX, dIndexY, 0);

                            Imports.glTexCoord2d(m_dTexturedCoordinates[nTex2, 0], m_dTexturedCoordinates[nTex2, 1]);
                            Imports.glVertex3d(dIndexXX, dIndexYY, 0);
                        }
                    }
                    else
                    {
                        Imports.glTexCoord2d(m_dTexturedCoordinates[nTex3, 0], m_dTexturedCoordinates[nTex3, 1]);
                        Imports.glVertex3d(dIndexXXX, dIndexYY, 0);

                        Imports.glTexCoord2d(m_dTexturedCoordinates[nTex1, 0], m_dTexturedCoordinates[nTex1, 1]);
                        Imports.glVertex3d(dIndexX, dIndexYY, 0);

                        Imports.glTexCoord2d(m_dTexturedCoordinates[nTex2, 0], m_dTexturedCoordinates[nTex2, 1]);
                        Imports.glVertex3d(dIndexXX, dIndexY, 0);
                    }
                }
            }

            Imports.glEnd();
        }
    }
}
