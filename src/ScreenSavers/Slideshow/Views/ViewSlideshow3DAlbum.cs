/*
 * Renders a slideshow as an open photo album in OpenGL whose right page turns over from time to
 * time to show new collage pages. A timer invalidates the control, and each repaint runs
 * RenderScene. RenderScene moves the camera along random straight segments, builds at most one
 * collage texture per frame until four exist, and advances a page-turn counter. The four textures
 * form a queue: index 0 is the left page, 1 and 2 are the front and back of the turning page, and
 * 3 is the page beneath. When a turn ends the first two are dropped, so the next pair moves down.
 * Collages are drawn with GDI+ on a bitmap from image files taken in cyclic order.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

using MELSALIO.Classes;
using MELSALIO.Classes.OpenGL;
using MELSALIO.Classes.OpenGL.Utility;

namespace MELSALIO.ScreenSavers.Slideshow.Views
{
    /// <summary>
    /// View 3D album.
    /// </summary>
    public class ViewSlideshow3DAlbum : MELSALIO.Classes.OpenGL.Control
    {
        public const int c_nStyle3DAlbum = 2;

        #region Properties

        /// <summary>
        /// Image files.
        /// </summary>
        public MELSALIO.ScreenSavers.Slideshow.Classes.ImageManager Images
        {
            get
            {
                return m_oImages;
            }
        }

        /// <summary>
        /// OpenGL camera.
        /// </summary>
        public MELSALIO.Classes.OpenGL.Utility.ViewCamera Camera
        {
            get
            {
                // The explicit cast relies on the constructor having stored a ViewCamera in the
                // base view model; until then this property has nothing valid to return.
                return (MELSALIO.Classes.OpenGL.Utility.ViewCamera) m_oViewModel;
            }
        }

        #endregion

        #region Class Members

        /// <summary>
        /// DateTime ticks at which the last page turn finished. It starts at zero, so the first
        /// wait already counts as elapsed and the first turn begins as soon as four textures exist.
        /// </summary>
        private long m_nUpdateTimeLastRender;

        /// <summary>
        /// Frames elapsed on the current camera segment, reset to 0 by CreateNextCameraPoint.
        /// Divided by m_nCameraDuration it gives the interpolation factor used in RenderScene.
        /// </summary>
        private int m_nCameraTime;

        #endregion

        #region Constructor

        public ViewSlideshow3DAlbum()
        {
            // Two calls are needed. The first moves the zero-initialised next point into prev and
            // picks a random next point. The second shifts that random point into prev, so the
            // camera starts at a random spot rather than at the origin.
            CreateNextCameraPoint();
            CreateNextCameraPoint();

            // The camera is created only after the points exist because it is seeded from the prev
            // eye, centre and FOV. It is stored in the base view model, which the Camera property
            // casts back.
            m_oViewModel = new MELSALIO.Classes.OpenGL.Utility.ViewCamera();
            Camera.Eye.Set(m_oCameraPrevEye);
            Camera.Center.Set(m_oCameraPrevCenter);
            // The album lies in the XY plane and every eye Z is drawn from 100 to 150, so with the
            // normal along +Z the pages are viewed from above.
            Camera.Normal.Set(0, 0, 1);
            // Near and far bracket the eye distance to the origin centre, which stays between
            // about 110 and 220 units given the ranges in CreateNextCameraPoint.
            Camera.Far = 400;
            Camera.Near = 10;
            Camera.Fov = m_fCameraPrevFov;

            Images.Stop();

            // Requests a repaint every 40 ms, about 25 frames per second. Camera motion and page
            // turns count frames, not time, so their speed follows the actual paint rate.
            m_oTimer.Interval = 40;
            m_oTimer.Tick += new EventHandler(timer_Tick);
            m_oTimer.Enabled = true;
        }

        #endregion

        #region Painting

        protected override bool OnPaint3D()
        {
            base.OnPaint3D();

            RenderScene();
            return true;
        }

        #endregion

        #region Events

        private void timer_Tick(object sender, EventArgs e)
        {
            // While the base control reports it is not valid, no repaint is requested, so
            // RenderScene and its texture building pause as well.
            if (!IsValid)
            {
                return;
            }

            Invalidate();
        }

        #endregion

        #region Renderer

        private void RenderScene()
        {
            // When a segment ends a new random target is chosen and the time resets to 0. dCoef
            // then drops to 0 and the eye starts from where the old segment ended, which keeps the
            // motion continuous.
            m_nCameraTime++;
            if (m_nCameraTime >= m_nCameraDuration)
            {
                CreateNextCameraPoint();
            }

            // Linear factor in [0, 1). With duration 1500, frame 750 gives 0.5, placing eye,
            // centre and FOV halfway between the prev and next points.
            double dCoef = (double) m_nCameraTime / (double) m_nCameraDuration;
            Camera.Eye.Set((float) (m_oCameraPrevEye.X + dCoef * (m_oCameraNextEye.X - m_oCameraPrevEye.X)),
                (float) (m_oCameraPrevEye.Y + dCoef * (m_oCameraNextEye.Y - m_oCameraPrevEye.Y)),
                (float) (m_oCameraPrevEye.Z + dCoef * (m_oCameraNextEye.Z - m_oCameraPrevEye.Z)));

            Camera.Center.Set((float) (m_oCameraPrevCenter.X + dCoef * (m_oCameraNextCenter.X - m_oCameraPrevCenter.X)),
                (float) (m_oCameraPrevCenter.Y + dCoef * (m_oCameraNextCenter.Y - m_oCameraPrevCenter.Y)),
                (float) (m_oCameraPrevCenter.Z + dCoef * (m_oCameraNextCenter.Z - m_oCameraPrevCenter.Z)));

            Camera.Fov = (float) (m_fCameraPrevFov + dCoef * (m_fCameraNextFov - m_fCameraPrevFov));

            // Builds at most one new texture per frame and reports whether all four are ready; a
            // turn may only begin once they are.
            bool bTexturesUpdated = TexturesUpdate();

            // A negative state means idle. A turn starts at state 0 once four textures exist and
            // more than m_dUpdateTimeWait ms have passed since the last turn ended; while turning,
            // the state rises by one per frame.
            if (m_nUpdateState < 0)
            {
                if (bTexturesUpdated)
                {
                    DateTime dtNow = DateTime.Now;
                    // Tick difference converted to milliseconds. For example, 45,000,000 ticks
                    // gives 4500 ms, which passes the 4000 ms wait.
                    double dElapsedMs = new TimeSpan(dtNow.Ticks - m_nUpdateTimeLastRender).TotalMilliseconds;
                    if (dElapsedMs > m_dUpdateTimeWait)
                    {
                        m_nUpdateState = 0;
                    }
                }
            }
            else
            {
                m_nUpdateState++;
            }
            // Keeps the state from going past the final step; the end-of-turn check below needs it
            // to equal m_nUpdateStateMax exactly.
            if (m_nUpdateState > m_nUpdateStateMax)
            {
                m_nUpdateState = m_nUpdateStateMax;
            }

            // Render.
            RenderBorder();

            // Idle: textures 0 and 1 lie as left and right pages. The left one is flipped because
            // at 180 degrees the page's own X axis points toward -X, which would otherwise mirror
            // the picture.
            if (m_nUpdateState < 0)
            {
                RenderPage(180, 0, 0, true);
                RenderPage(0, 0, 1, false);
            }
            else
            {
                // Integer arithmetic, but exact here: 180 * state / 36 moves in 5-degree steps.
                // State 18 gives 90 degrees (page upright) and state 36 gives 180.
                double dAngle = 180 * m_nUpdateState / m_nUpdateStateMax;
                // Chooses which face of the turning page the camera sees. The front shows texture
                // 1, the back shows texture 2 flipped, and texture 3 lies beneath on the right in
                // both cases.
                if (IsPageNotTurned(dAngle))
                {
                    RenderPage(180.0, 0, 0, true);
                    RenderPage(dAngle, 0, 1, false);

                    // At state 0 the turning page still lies on the right over the page beneath,
                    // so texture 3 is drawn only once the turn has started.
                    if (m_nUpdateState > 0)
                    {
                        RenderPage(0, 0, 3, false);
                    }
                }
                else
                {
                    // At the last step the turning page lies at 180 degrees over the left page, so
                    // texture 0 is no longer drawn.
                    if (m_nUpdateState < m_nUpdateStateMax)
                    {
                        RenderPage(180, 0, 0, true);
                    }
                    RenderPage(dAngle, 0, 2, true);
                    RenderPage(0, 0, 3, false);
                }
            }

            // Next update state.
            if (m_nUpdateState == m_nUpdateStateMax)
            {
                // All done!
                m_nUpdateTimeLastRender = DateTime.Now.Ticks;
                // Back to idle. Removing index 0 twice drops the old left page and the front of
                // the turning page, so the old back (2) and the page beneath (3) become the new 0
                // and 1. This matches the last frame drawn, and TexturesUpdate then refills slots
                // 2 and 3.
                m_nUpdateState = -1;
                m_oTextureManager.RemoveAt(0);
                m_oTextureManager.RemoveAt(0);
            }
        }

        /// <summary>
        /// Draws the static album: dark red covers, a darker spine strip and two light pages, each
        /// filled and then traced with the same vertex list. Arrays are in unit coordinates scaled
        /// by m_dAlbumBorderSize in X and Y only; Z is used as stored. Texturing is switched off
        /// here, and RenderPage turns it back on when a texture exists.
        /// </summary>
        private void RenderBorder()
        {
            // Background.
            Imports.glDisable(Imports.GL_TEXTURE_2D);
            Imports.glColor3f(0.5f, 0, 0);
            // The fan pivots on the first vertex at the spine's top. The cover outline is convex,
            // including its rounded outer corners, so a fan fills it exactly.
            Imports.glBegin(Imports.GL_TRIANGLE_FAN);
            RenderArray(m_arBorderLeft, m_dAlbumBorderSize, m_dAlbumBorderSize);
            Imports.glEnd();

            Imports.glBegin(Imports.GL_LINE_STRIP);
            RenderArray(m_arBorderLeft, m_dAlbumBorderSize, m_dAlbumBorderSize);
            Imports.glEnd();

            Imports.glBegin(Imports.GL_TRIANGLE_FAN);
            RenderArray(m_arBorderRight, m_dAlbumBorderSize, m_dAlbumBorderSize);
            Imports.glEnd();

            Imports.glBegin(Imports.GL_LINE_STRIP);
            RenderArray(m_arBorderRight, m_dAlbumBorderSize, m_dAlbumBorderSize);
            Imports.glEnd();

            Imports.glColor3f(0.3f, 0, 0);
            // The separator array alternates top and bottom vertices across the spine, so a
            // triangle strip turns it into a narrow trough.
            Imports.glBegin(Imports.GL_TRIANGLE_STRIP);
            RenderArray(m_arBorderSeparator, m_dAlbumBorderSize, m_dAlbumBorderSize);
            Imports.glEnd();

            // Pages.
            Imports.glColor3f(0.95f, 0.95f, 0.95f);
            // Each page array holds exactly four vertices, forming one quad.
            Imports.glBegin(Imports.GL_QUADS);
            RenderArray(m_arPageLeft, m_dAlbumBorderSize, m_dAlbumBorderSize);
            Imports.glEnd();

            Imports.glBegin(Imports.GL_LINE_STRIP);
            RenderArray(m_arPageLeft, m_dAlbumBorderSize, m_dAlbumBorderSize);
            Imports.glEnd();

            Imports.glBegin(Imports.GL_QUADS);
            RenderArray(m_arPageRight, m_dAlbumBorderSize, m_dAlbumBorderSize);
            Imports.glEnd();

            Imports.glBegin(Imports.GL_LINE_STRIP);
            RenderArray(m_arPageRight, m_dAlbumBorderSize, m_dAlbumBorderSize);
            Imports.glEnd();
        }

        /// <summary>
        /// Looks up the texture by its queue index. An index not yet built, for example while fewer
        /// than four textures exist, draws the page plain white instead of failing. The worker gets
        /// the configured tile count and curvature 1.
        /// </summary>
        private void RenderPage(double dAngle, double dOffsetZ, int nTextureIndex, bool bFlipTextureX)
        {
            int nTextureID = -1;
            if (nTextureIndex >= 0 && nTextureIndex < m_oTextureManager.Count)
            {
                nTextureID = m_oTextureManager[nTextureIndex].ID;
            }
            if (nTextureID >= 0)
            {
                Imports.glEnable(Imports.GL_TEXTURE_2D);
                Imports.glBindTexture(Imports.GL_TEXTURE_2D, (uint) nTextureID);
            }
            else
            {
                Imports.glDisable(Imports.GL_TEXTURE_2D);
            }
            RenderPage(dAngle, m_nAlbumPageTiles, 1.0, dOffsetZ, nTextureID >= 0, bFlipTextureX);
        }

        /// <summary>
        /// Draws the page as nTilesX quads from the spine at x = 0 outward, rotated about the Y
        /// axis by dAngle degrees within the XZ plane. A curl is added: each strip's angle gains
        /// dAngleKoef * (dX - 1)^2, which is largest at the spine and zero at the free edge.
        /// </summary>
        private void RenderPage(double dAngle, int nTilesX, double dCurvatureKoef, double dOffsetZ, 
            bool bRenderTexture, bool bFlipTextureX)
        {
            double[] arBreaks = new double[(nTilesX + 1) * 6];

            // Resets the colour left at light grey by RenderBorder so the page is white.
            Imports.glColor3d(1.0, 1.0, 1.0);
            Imports.glBegin(Imports.GL_QUADS);

            // The curl falls linearly from 45 degrees at rest, through 0 when the page is upright
            // at 90, to -45 at 180. The page therefore bulges upward off either side and is flat
            // when vertical.
            double dAngleKoef = dCurvatureKoef * 45 * (90.0 - dAngle) / 90.0;

            // The page is 92 units wide and 97 tall; Y spans -48.5 to 48.5.
            double dXSize = m_dAlbumPagesSize - 5;
            double dYSize = m_dAlbumPagesSize;
            for (int i = 1; i <= nTilesX; i++ )
            {
                double dX1 = (double) (i - 1) / (double) nTilesX;
                double dX2 = (double) i / (double) nTilesX;

                // Base points in the page plane.
                double dBaseX1 = dXSize * dX1;
                double dBaseX2 = dXSize * dX2;

                // Worked example: dAngle 0 and dX 0.5 give 0 + 45 * 0.25 = 11.25 degrees. The
                // point 46 units from the spine then lands at x ≈ 45.1, z ≈ 9.0.
                double dBaseXAngle1 = (dAngle + dAngleKoef * (dX1 - 1.0) * (dX1 - 1.0)) * Math.PI / 180.0;
                double dBaseXAngle2 = (dAngle + dAngleKoef * (dX2 - 1.0) * (dX2 - 1.0)) * Math.PI / 180.0;

                // Real points, include page rotation.
                double dX11 = dBaseX1 * Math.Cos(dBaseXAngle1);
                double dZ11 = dBaseX1 * Math.Sin(dBaseXAngle1) + dOffsetZ;
                double dX21 = dBaseX2 * Math.Cos(dBaseXAngle2);
                double dZ21 = dBaseX2 * Math.Sin(dBaseXAngle2) + dOffsetZ;

                // Real points, include Y sizes.
                double dY1 = -0.5 * dYSize;
                double dY2 = 0.5 * dYSize;

                // Texture.
                if (bRenderTexture)
                {
                    // Texture S follows the strip position and is mirrored when flipped; T runs
                    // from 1 at the -Y edge to 0 at the +Y edge.
                    Imports.glTexCoord2d(bFlipTextureX ? 1.0 - dX1 : dX1, 1.0);
                }
                Imports.glVertex3d(dX11, dY1, dZ11);

                if (bRenderTexture)
                {
                    Imports.glTexCoord2d(bFlipTextureX ? 1.0 - dX2 : dX2, 1.0);
                }
                Imports.glVertex3d(dX21, dY1, dZ21);
                if (bRenderTexture)
                {
                    Imports.glTexCoord2d(bFlipTextureX ? 1.0 - dX2 : dX2, 0.0);
                }
                Imports.glVertex3d(dX21, dY2, dZ21);

                if (bRenderTexture)
                {
                    Imports.glTexCoord2d(bFlipTextureX ? 1.0 - dX1 : dX1, 0.0);
                }
                Imports.glVertex3d(dX11, dY2, dZ11);

                // Collect breaks.
                int nIndex1 = 3 * (i - 1);
                int nIndex2 = 3 * (i );
                arBreaks[nIndex1] = dX11;
                arBreaks[nIndex1 + 1] = dY1;
                arBreaks[nIndex1 + 2] = dZ11;
                arBreaks[nIndex2] = dX21;
                arBreaks[nIndex2 + 1] = dY1;
                arBreaks[nIndex2 + 2] = dZ21;

                int nIndexRev1 = 6 * (nTilesX + 1) - 3 * (i - 1) - 3;
                int nIndexRev2 = 6 * (nTilesX + 1) - 3 * (i) - 3;
                arBreaks[nIndexRev1] = dX11;
                arBreaks[nIndexRev1 + 1] = dY2;
                arBreaks[nIndexRev1 + 2] = dZ11;
                arBreaks[nIndexRev2] = dX21;
                arBreaks[nIndexRev2 + 1] = dY2;
                arBreaks[nIndexRev2 + 2] = dZ21;
            }

            Imports.glEnd();
        }

        /// <summary>
        /// Emits one vertex per consecutive triple, scaling X and Y. Because i starts at 2 and
        /// steps by 3, a trailing partial triple is ignored. Must be called between glBegin and
        /// glEnd.
        /// </summary>
        private void RenderArray(double[] arCoords, double dKX, double dKY)
        {
            for (int i = 2; i < arCoords.Length; i += 3)
            {
                Imports.glVertex3d(arCoords[i - 2] * dKX, arCoords[i - 1] * dKY, arCoords[i]);
            }
        }

        #endregion

        #region Texture Manager

        /// <summary>
        /// Four textures are needed: the left page, both faces of the turning page, and the page
        /// beneath. Only one is built per call, which spreads the loading cost over several frames.
        /// </summary>
        private bool TexturesUpdate()
        {
            if (m_oTextureManager.Count == 4)
            {
                return true;
            }

            TexturesUpdateCreate();
            return m_oTextureManager.Count == 4;
        }

        /// <summary>
        /// Builds one square collage bitmap and passes it to the texture manager. Returns the new
        /// texture ID, or -1 when there are no image paths or anything throws. The Graphics and
        /// bitmap are disposed in the finally block whether or not Add succeeded, so Add must take
        /// what it needs from the bitmap before returning.
        /// </summary>
        private int TexturesUpdateCreate()
        {
            Bitmap bmpTexture = null;
            Graphics oGraphics = null;
            try
            {
                // This guard also keeps the modulo by PathsCount in the layout helpers from
                // dividing by zero.
                if (Images.PathsCount < 1)
                {
                    return -1;
                }

                // Create texture.
                bmpTexture = new Bitmap(m_nAlbumPagePixels, m_nAlbumPagePixels);
                oGraphics = Graphics.FromImage(bmpTexture);
                oGraphics.Clear(Color.White);

                // Backlight.
                Rectangle rectBacklight = new Rectangle(0, 0, bmpTexture.Width, bmpTexture.Height);
                using (LinearGradientBrush brBacklight = new LinearGradientBrush(rectBacklight,
                    Color.FromArgb(192, 192, 192), Color.White,
                    LinearGradientMode.BackwardDiagonal))
                {
                    oGraphics.FillRectangle(brBacklight, rectBacklight);
                }

                // Pictures.
                int nTypesPicturesCount = 1 + m_oRandom.Next() %
                    Math.Max(1, Math.Min(4, Images.PathsCount));
                if (1 == nTypesPicturesCount)
                {
                    // Each layout gets the area inset by m_nAlbumPageBorder on all sides: 462 by
                    // 462 pixels starting at (25, 25).
                    TexturesUpdateCreate1(oGraphics,
                        m_nAlbumPageBorder, m_nAlbumPageBorder,
                        bmpTexture.Width - 2 * m_nAlbumPageBorder,
                        bmpTexture.Height - 2 * m_nAlbumPageBorder);
                }
                else if (2 == nTypesPicturesCount)
                {
                    TexturesUpdateCreate2(oGraphics,
                        m_nAlbumPageBorder, m_nAlbumPageBorder,
                        bmpTexture.Width - 2 * m_nAlbumPageBorder,
                        bmpTexture.Height - 2 * m_nAlbumPageBorder);
                }
                else if (3 == nTypesPicturesCount)
                {
                    TexturesUpdateCreate3(oGraphics,
                        m_nAlbumPageBorder, m_nAlbumPageBorder,
                        bmpTexture.Width - 2 * m_nAlbumPageBorder,
                        bmpTexture.Height - 2 * m_nAlbumPageBorder);
                }
                else if (4 == nTypesPicturesCount)
                {
                    TexturesUpdateCreate4(oGraphics,
                        m_nAlbumPageBorder, m_nAlbumPageBorder,
                        bmpTexture.Width - 2 * m_nAlbumPageBorder,
                        bmpTexture.Height - 2 * m_nAlbumPageBorder);
                }

                // The new texture is the last one in the manager, so its ID is read at Count - 1.
                if (m_oTextureManager.Add(bmpTexture, PixelFormat.Format32bppArgb, true))
                {
                    return m_oTextureManager[m_oTextureManager.Count - 1].ID;
                }
            }
            catch
            {
            }
            finally
            {
                if (oGraphics != null)
                {
                    oGraphics.Dispose();
                }
                DestroyImage(bmpTexture);
                GC.Collect();
            }

            return -1;
        }

        /// <summary>
        /// Places one picture centred, scaled by a random 0.6 to 1.0 of its fitted size so it sits
        /// in varying white space. m_nImageIndex starts at -1, so the first file used is path 0. A
        /// file that fails to load leaves the page with just its background, and its index is still
        /// used up.
        /// </summary>
        private void TexturesUpdateCreate1(Graphics oGraphics, int nLeft,
            int nTop, int nWidth, int nHeight)
        {
            try
            {
                m_nImageIndex = (m_nImageIndex + 1) % Images.PathsCount;
                Image oImg = Image.FromFile(Images.GetPathAt(m_nImageIndex));

                TexturesUpdateRender(oGraphics, oImg,
                    nLeft, nTop, nWidth, nHeight,
                    RectAligns.CenterCenter, 0.6 + 0.4 * m_oRandom.NextDouble());

                DestroyImage(oImg);
            }
            catch
            {
            }
        }

        private void TexturesUpdateCreate2(Graphics oGraphics, int nLeft,
            int nTop, int nWidth, int nHeight)
        {
            // Both images start as null so the catch block can dispose whichever ones were loaded
            // before a failure.
            Image oImg1 = null, oImg2 = null;
            try
            {
                m_nImageIndex = (m_nImageIndex + 1) % Images.PathsCount;
                oImg1 = Image.FromFile(Images.GetPathAt(m_nImageIndex));

                m_nImageIndex = (m_nImageIndex + 1) % Images.PathsCount;
                oImg2 = Image.FromFile(Images.GetPathAt(m_nImageIndex));

                // Four two-picture layouts: 0 side by side, 1 stacked, 2 diagonal top-left and
                // bottom-right, 3 diagonal top-right and bottom-left. The split ratio, 0.3 to 0.7,
                // is shared by both axes.
                int nTypeDivision = m_oRandom.Next() % 4;
                double dDivisionKoef = 0.3 + 0.4 * m_oRandom.NextDouble();
                // With the 462-pixel area and ratio 0.5, nWidth1 = 231 and nWidth2 = 231. Each
                // cell gives up m_nAlbumPageImageBorder on the side facing the split, leaving a
                // 28-pixel gap.
                int nWidth1 = (int) (nWidth * dDivisionKoef);
                int nWidth2 = nWidth - nWidth1;
                int nHeight1 = (int) (nHeight * dDivisionKoef);
                int nHeight2 = nHeight - nHeight1;

                if (0 == nTypeDivision)
                {
                    TexturesUpdateRender(oGraphics, oImg1,
                        nLeft, nTop, nWidth1 - m_nAlbumPageImageBorder, nHeight, RectAligns.CenterCenter, 1.0);
                    TexturesUpdateRender(oGraphics, oImg2,
                        nLeft + nWidth1 + m_nAlbumPageImageBorder, nTop, nWidth2 - m_nAlbumPageImageBorder, nHeight,
                        RectAligns.CenterCenter, 1.0);
                }
                else if (1 == nTypeDivision)
                {
                    TexturesUpdateRender(oGraphics, oImg1,
                        nLeft, nTop, nWidth, nHeight1 - m_nAlbumPageImageBorder, RectAligns.CenterCenter, 1.0);
                    TexturesUpdateRender(oGraphics, oImg2,
                        nLeft, nTop + nHeight1 + m_nAlbumPageImageBorder, nWidth, nHeight2 - m_nAlbumPageImageBorder,
                        RectAligns.CenterCenter, 1.0);
                }
                else if (2 == nTypeDivision)
                {
                    // Diagonal pictures are aligned toward the split point so they meet near the
                    // middle rather than floating in their cells.
                    TexturesUpdateRender(oGraphics, oImg1,
                        nLeft, nTop, nWidth1 - m_nAlbumPageImageBorder, nHeight1 - m_nAlbumPageImageBorder,
                        RectAligns.RightBottom, 1.0);
                    TexturesUpdateRender(oGraphics, oImg2,
                        nLeft + nWidth1 + m_nAlbumPageImageBorder, nTop + nHeight1 + m_nAlbumPageImageBorder,
                        nWidth2 - m_nAlbumPageImageBorder, nHeight2 - m_nAlbumPageImageBorder,
                        RectAligns.LeftTop, 1.0);
                }
                else if (3 == nTypeDivision)
                {
                    // The top-right cell starts after nWidth2, so its width nWidth1 reaches the
                    // right edge; the bottom-left cell takes the nWidth2 column.
                    TexturesUpdateRender(oGraphics, oImg1,
                        nLeft + nWidth2 + m_nAlbumPageImageBorder, nTop, nWidth1 - m_nAlbumPageImageBorder, nHeight1 - m_nAlbumPageImageBorder,
                        RectAligns.LeftBottom, 1.0);
                    TexturesUpdateRender(oGraphics, oImg2,
                        nLeft, nTop + nHeight1 + m_nAlbumPageImageBorder, nWidth2 - m_nAlbumPageImageBorder, nHeight2 - m_nAlbumPageImageBorder,
                        RectAligns.RightTop, 1.0);
                }

                DestroyImage(oImg1);
                DestroyImage(oImg2);
            }
            catch
            {
                DestroyImage(oImg1);
                DestroyImage(oImg2);
            }
        }

        private void TexturesUpdateCreate3(Graphics oGraphics, int nLeft,
            int nTop, int nWidth, int nHeight)
        {
            Image oImg1 = null, oImg2 = null, oImg3 = null;
            try
            {
                m_nImageIndex = (m_nImageIndex + 1) % Images.PathsCount;
                oImg1 = Image.FromFile(Images.GetPathAt(m_nImageIndex));

                m_nImageIndex = (m_nImageIndex + 1) % Images.PathsCount;
                oImg2 = Image.FromFile(Images.GetPathAt(m_nImageIndex));

                m_nImageIndex = (m_nImageIndex + 1) % Images.PathsCount;
                oImg3 = Image.FromFile(Images.GetPathAt(m_nImageIndex));

                // One picture fills a half and the other half is split in two. Layout 0 is a
                // full-height left with a split right, 1 a split left with a full-height right, 2
                // a split top over a full-width bottom, and 3 a full-width top over a split
                // bottom. The half-division is reset to exactly one half, while the cross split
                // keeps the random ratio.
                int nTypeDivision = m_oRandom.Next() % 4;
                double dDivisionKoef = 0.3 + 0.4 * m_oRandom.NextDouble();
                int nWidth1 = (int)(nWidth * dDivisionKoef);
                int nWidth2 = nWidth - nWidth1;
                int nHeight1 = (int)(nHeight * dDivisionKoef);
                int nHeight2 = nHeight - nHeight1;

                if (0 == nTypeDivision)
                {
                    nWidth1 = nWidth / 2;
                    nWidth2 = nWidth - nWidth1;
                    TexturesUpdateRender(oGraphics, oImg1,
                        nLeft, nTop,
                        nWidth1 - m_nAlbumPageImageBorder,
                        nHeight, RectAligns.CenterCenter, 1.0);
                    TexturesUpdateRender(oGraphics, oImg2,
                        nLeft + nWidth1 + m_nAlbumPageImageBorder, nTop,
                        nWidth2 - m_nAlbumPageImageBorder,
                        nHeight1 - m_nAlbumPageImageBorder,
                        RectAligns.CenterCenter, 1.0);
                    TexturesUpdateRender(oGraphics, oImg3,
                        nLeft + nWidth1 + m_nAlbumPageImageBorder, nTop + nHeight1 + m_nAlbumPageImageBorder,
                        nWidth2 - m_nAlbumPageImageBorder, nHeight2 - m_nAlbumPageImageBorder,
                        RectAligns.CenterCenter, 1.0);
                }
                else if (1 == nTypeDivision)
                {
                    nWidth1 = nWidth / 2;
                    nWidth2 = nWidth - nWidth1;
                    TexturesUpdateRender(oGraphics, oImg1,
                        nLeft, nTop,
                        nWidth1 - m_nAlbumPageImageBorder,
                        nHeight1 - m_nAlbumPageImageBorder,
                        RectAligns.CenterCenter, 1.0);
                    TexturesUpdateRender(oGraphics, oImg2,
                        nLeft, nTop + nHeight1 + m_nAlbumPageImageBorder,
                        nWidth1 - m_nAlbumPageImageBorder,
                        nHeight2 - m_nAlbumPageImageBorder,
                        RectAligns.CenterCenter, 1.0);
                    TexturesUpdateRender(oGraphics, oImg3,
                        nLeft + nWidth1 + m_nAlbumPageImageBorder, nTop,
                        nWidth2 - m_nAlbumPageImageBorder, nHeight,
                        RectAligns.CenterCenter, 1.0);
                }
                else if (2 == nTypeDivision)
                {
                    nHeight1 = nHeight / 2;
                    nHeight2 = nHeight - nHeight1;
                    TexturesUpdateRender(oGraphics, oImg1,
                        nLeft, nTop,
                        nWidth1 - m_nAlbumPageImageBorder,
                        nHeight1 - m_nAlbumPageImageBorder,
                        RectAligns.CenterCenter, 1.0);
                    TexturesUpdateRender(oGraphics, oImg2,
                        nLeft + nWidth1 + m_nAlbumPageImageBorder, nTop,
                        nWidth2 - m_nAlbumPageImageBorder,
                        nHeight1 - m_nAlbumPageImageBorder,
                        RectAligns.CenterCenter, 1.0);
                    TexturesUpdateRender(oGraphics, oImg3,
                        nLeft, nTop + nHeight1 + m_nAlbumPageImageBorder,
                        nWidth, nHeight2 - m_nAlbumPageImageBorder,
                        RectAligns.CenterCenter, 1.0);
                }
                else if (3 == nTypeDivision)
                {
                    nHeight1 = nHeight / 2;
                    nHeight2 = nHeight - nHeight1;
                    TexturesUpdateRender(oGraphics, oImg1,
                        nLeft, nTop, nWidth,
                        nHeight1 - m_nAlbumPageImageBorder,
                        RectAligns.CenterCenter, 1.0);
                    TexturesUpdateRender(oGraphics, oImg2,
                        nLeft, nTop + nHeight1 + m_nAlbumPageImageBorder,
                        nWidth1 - m_nAlbumPageImageBorder,
                        nHeight2 - m_nAlbumPageImageBorder,
                        RectAligns.CenterCenter, 1.0);
                    TexturesUpdateRender(oGraphics, oImg3,
                        nLeft + nWidth1 + m_nAlbumPageImageBorder, nTop + nHeight1 + m_nAlbumPageImageBorder,
                        nWidth2 - m_nAlbumPageImageBorder, nHeight2 - m_nAlbumPageImageBorder,
                        RectAligns.CenterCenter, 1.0);
                }

                DestroyImage(oImg1);
                DestroyImage(oImg2);
                DestroyImage(oImg3);
            }
            catch
            {
                DestroyImage(oImg1);
                DestroyImage(oImg2);
                DestroyImage(oImg3);
            }
        }

        private void TexturesUpdateCreate4(Graphics oGraphics, int nLeft,
            int nTop, int nWidth, int nHeight)
        {
            Image oImg1 = null, oImg2 = null, oImg3 = null, oImg4 = null;
            try
            {
                m_nImageIndex = (m_nImageIndex + 1) % Images.PathsCount;
                oImg1 = Image.FromFile(Images.GetPathAt(m_nImageIndex));

                m_nImageIndex = (m_nImageIndex + 1) % Images.PathsCount;
                oImg2 = Image.FromFile(Images.GetPathAt(m_nImageIndex));

                m_nImageIndex = (m_nImageIndex + 1) % Images.PathsCount;
                oImg3 = Image.FromFile(Images.GetPathAt(m_nImageIndex));

                m_nImageIndex = (m_nImageIndex + 1) % Images.PathsCount;
                oImg4 = Image.FromFile(Images.GetPathAt(m_nImageIndex));

                // Two rows split at a random height, each with its own random column split, so the
                // column boundary usually differs between the rows.
                double dDivisionKoef = 0.3 + 0.4 * m_oRandom.NextDouble();
                int nHeight1 = (int)(nHeight * dDivisionKoef);
                int nHeight2 = nHeight - nHeight1;

                double dDivisionKoef1 = 0.3 + 0.4 * m_oRandom.NextDouble();
                int nWidth11 = (int)(nWidth * dDivisionKoef1);
                int nWidth12 = nWidth - nWidth11;

                double dDivisionKoef2 = 0.3 + 0.4 * m_oRandom.NextDouble();
                int nWidth21 = (int)(nWidth * dDivisionKoef2);
                int nWidth22 = nWidth - nWidth21;

                TexturesUpdateRender(oGraphics, oImg1,
                    nLeft, nTop,
                    nWidth11 - m_nAlbumPageImageBorder,
                    nHeight1 - m_nAlbumPageImageBorder,
                    RectAligns.CenterCenter, 1.0);
                TexturesUpdateRender(oGraphics, oImg2,
                    nLeft + nWidth11 + m_nAlbumPageImageBorder, nTop,
                    nWidth12 - m_nAlbumPageImageBorder,
                    nHeight1 - m_nAlbumPageImageBorder,
                    RectAligns.CenterCenter, 1.0);
                TexturesUpdateRender(oGraphics, oImg3,
                    nLeft, nTop + nHeight1 + m_nAlbumPageImageBorder,
                    nWidth21 - m_nAlbumPageImageBorder,
                    nHeight2 - m_nAlbumPageImageBorder,
                    RectAligns.CenterCenter, 1.0);
                TexturesUpdateRender(oGraphics, oImg4,
                    nLeft + nWidth21 + m_nAlbumPageImageBorder, nTop + nHeight1 + m_nAlbumPageImageBorder,
                    nWidth22 - m_nAlbumPageImageBorder, nHeight2 - m_nAlbumPageImageBorder,
                    RectAligns.CenterCenter, 1.0);

                DestroyImage(oImg1);
                DestroyImage(oImg2);
                DestroyImage(oImg3);
                DestroyImage(oImg4);
            }
            catch
            {
                DestroyImage(oImg1);
                DestroyImage(oImg2);
                DestroyImage(oImg3);
                DestroyImage(oImg4);
            }
        }

        /// <summary>
        /// Draws one framed picture into a cell. It fits the picture inside the cell less an
        /// 8-pixel frame per side, scales it by dZoomKoef and positions it by eAlign. It then
        /// paints a faint shadow, a translucent white rounded frame with a 3-pixel white outline,
        /// and the picture itself. Any GDI+ failure is swallowed, and the cell keeps whatever was
        /// painted so far.
        /// </summary>
        private void TexturesUpdateRender(Graphics oGraphics, Image oImage,
            int nLeft, int nTop, int nWidth, int nHeight, RectAligns eAlign,
            double dZoomKoef)
        {
            try
            {
                if (oGraphics == null || oImage == null)
                {
                    return;
                }

                // Border.
                int nBorder = 8;
                int nCornerRounding = 6;

                // Dims.
                double dKoef = dZoomKoef * Math.Min((double) (nWidth - 2 * nBorder) / (double) oImage.Width,
                    (double) (nHeight - 2 * nBorder) / (double) oImage.Height);
                int nDrawWidth = (int) (dKoef * oImage.Width);
                int nDrawHeight = (int) (dKoef * oImage.Height);

                // Align.
                int nDrawLeft = nLeft + (nWidth - nDrawWidth) / 2;
                int nDrawTop = nTop + (nHeight - nDrawHeight) / 2;

                // Tiny or negative sizes, as from a cell narrower than twice the frame, skip the
                // picture altogether.
                if (nDrawWidth < 2 || nDrawHeight < 2)
                {
                    return;
                }
                // AlignRect replaces the centred position. For edge alignments the 8-pixel frame
                // then reaches past the cell edge into the gap between cells.
                AlignRect(eAlign, nLeft, nTop, nWidth, nHeight, ref nDrawLeft, ref nDrawTop,
                    nDrawWidth, nDrawHeight);

                // Shadow.
                int nShadowOffsetX = -6;
                int nShadowOffsetY = 12;
                // Both coordinates shift by -6 and the size grows by 12, so the shadow extends 6
                // pixels beyond the frame on every side. Alpha 10 keeps it faint.
                Rectangle rectShadow = new Rectangle(nShadowOffsetX + nDrawLeft - nBorder,
                    nShadowOffsetX + nDrawTop - nBorder,
                    nDrawWidth + 2 * nBorder + nShadowOffsetY,
                    nDrawHeight + 2 * nBorder + nShadowOffsetY);
                using (GraphicsPath oPathShadow = MELSALIO.Classes.Paint.CreateRoundedRectanglePath(rectShadow, nCornerRounding))
                using (SolidBrush brShadow = new SolidBrush(Color.FromArgb(10, 0, 0, 0)))
                {
                    oGraphics.FillPath(brShadow, oPathShadow);
                }

                // Border.
                Rectangle rectBorder = new Rectangle(nDrawLeft - nBorder, nDrawTop - nBorder,
                    nDrawWidth + 2 * nBorder, nDrawHeight + 2 * nBorder);
                using (GraphicsPath oPathBorder = MELSALIO.Classes.Paint.CreateRoundedRectanglePath(rectBorder, nCornerRounding))
                using (SolidBrush brBorder = new SolidBrush(Color.FromArgb(96, 255, 255, 255)))
                using (Pen penBorder = new Pen(Color.White, 3))
                {
                    oGraphics.FillPath(brBorder, oPathBorder);
                    oGraphics.DrawPath(penBorder, oPathBorder);
                }

                // Picture.
                oGraphics.DrawImage(oImage, nDrawLeft, nDrawTop, nDrawWidth, nDrawHeight);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Places the draw rectangle inside the cell at one of nine anchors. A value outside the
        /// enum leaves the incoming position unchanged.
        /// </summary>
        private void AlignRect(RectAligns eAlign, int nLeft, int nTop, int nWidth, int nHeight,
            ref int nDrawLeft, ref int nDrawTop, int nDrawWidth, int nDrawHeight)
        {
            switch (eAlign)
            {
                case RectAligns.LeftTop:
                    {
                        nDrawLeft = nLeft;
                        nDrawTop = nTop;
                    }
                    break;
                case RectAligns.CenterTop:
                    {
                        nDrawLeft = nLeft + (nWidth - nDrawWidth) / 2;
                        nDrawTop = nTop;
                    }
                    break;
                case RectAligns.RightTop:
                    {
                        nDrawLeft = nLeft + nWidth - nDrawWidth;
                        nDrawTop = nTop;
                    }
                    break;

                case RectAligns.LeftCenter:
                    {
                        nDrawLeft = nLeft;
                        nDrawTop = nTop + (nHeight - nDrawHeight) / 2;
                    }
                    break;
                case RectAligns.CenterCenter:
                    {
                        nDrawLeft = nLeft + (nWidth - nDrawWidth) / 2;
                        nDrawTop = nTop + (nHeight - nDrawHeight) / 2;
                    }
                    break;
                case RectAligns.RightCenter:
                    {
                        nDrawLeft = nLeft + nWidth - nDrawWidth;
                        nDrawTop = nTop + (nHeight - nDrawHeight) / 2;
                    }
                    break;

                case RectAligns.LeftBottom:
                    {
                        nDrawLeft = nLeft;
                        nDrawTop = nTop + nHeight - nDrawHeight;
                    }
                    break;
                case RectAligns.CenterBottom:
                    {
                        nDrawLeft = nLeft + (nWidth - nDrawWidth) / 2;
                        nDrawTop = nTop + nHeight - nDrawHeight;
                    }
                    break;
                case RectAligns.RightBottom:
                    {
                        nDrawLeft = nLeft + nWidth - nDrawWidth;
                        nDrawTop = nTop + nHeight - nDrawHeight;
                    }
                    break;
            }
        }

        /// <summary>
        /// Disposes the image and suppresses its finalization, swallowing any exception so cleanup
        /// inside catch and finally blocks cannot throw. A null image is ignored.
        /// </summary>
        private void DestroyImage(Image oImage)
        {
            try
            {
                if (oImage == null)
                {
                    return;
                }
                oImage.Dispose();
                GC.SuppressFinalize(oImage);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Nine anchors listed row by row, each named horizontal part first, then vertical.
        /// </summary>
        public enum RectAligns
        {
            LeftTop, CenterTop, RightTop,
            LeftCenter, CenterCenter, RightCenter,
            LeftBottom, CenterBottom, RightBottom
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Shared by the picture-count choice, layouts, zoom and camera targets.
        /// </summary>
        private System.Random m_oRandom = new Random();

        private Timer m_oTimer = new Timer();

        /// <summary>
        /// Source of image file paths; drawing uses only PathsCount and GetPathAt.
        /// </summary>
        private MELSALIO.ScreenSavers.Slideshow.Classes.ImageManager m_oImages 
            = new MELSALIO.ScreenSavers.Slideshow.Classes.ImageManager();

        /// <summary>
        /// Index of the last path loaded. It starts at -1 so the first increment gives 0, and it
        /// carries over between pages so pictures continue in order.
        /// </summary>
        private int m_nImageIndex = -1;

        /// <summary>
        /// Queue of page textures, holding at most four: 0 left page, 1 front and 2 back of the
        /// turning page, 3 page beneath.
        /// </summary>
        private MELSALIO.Classes.OpenGL.Utility.TextureManager m_oTextureManager =
            new MELSALIO.Classes.OpenGL.Utility.TextureManager();

        /// <summary>
        /// World scale for the border and page arrays in X and Y and for the camera ranges; the
        /// album spans 200 by 100 units.
        /// </summary>
        private double m_dAlbumBorderSize = 100;

        /// <summary>
        /// Turning-page size: 97 units tall, and 92 wide after RenderPage subtracts 5.
        /// </summary>
        private double m_dAlbumPagesSize = 97;

        /// <summary>
        /// Number of strips per turning page; more strips make the curl smoother.
        /// </summary>
        private int m_nAlbumPageTiles = 15;

        /// <summary>
        /// Side length in pixels of each square page bitmap.
        /// </summary>
        private int m_nAlbumPagePixels = 512;

        private int m_nAlbumPageBorder = 25;

        /// <summary>
        /// Taken from each cell on the side facing a split, so neighbouring cells are 2 × 14 = 28
        /// pixels apart.
        /// </summary>
        private int m_nAlbumPageImageBorder = 14;

        /// <summary>
        /// Idle pause between turns in milliseconds, measured from the end of the previous turn.
        /// </summary>
        private double m_dUpdateTimeWait = 4000.0;

        /// <summary>
        /// -1 when idle; otherwise the number of frames into the current turn, from 0 up to
        /// m_nUpdateStateMax.
        /// </summary>
        private int m_nUpdateState = -1;

        /// <summary>
        /// 36 steps of 5 degrees; at one frame per 40 ms a turn takes about 1.5 seconds.
        /// </summary>
        private int m_nUpdateStateMax = 36;

        /// <summary>
        /// CreateNextCameraPoint, called by the constructor before any render, overwrites this with
        /// 1500. Each segment therefore lasts 1500 frames, about 60 seconds at 40 ms per frame.
        /// </summary>
        private int m_nCameraDuration = 100;

        /// <summary>
        /// Start of the current camera segment; eye, centre and FOV are interpolated from the prev
        /// values to the next ones.
        /// </summary>
        private MELSALIO.Classes.OpenGL.Utility.Vertex m_oCameraPrevEye = new Vertex();

        private MELSALIO.Classes.OpenGL.Utility.Vertex m_oCameraPrevCenter = new Vertex();

        private MELSALIO.Classes.OpenGL.Utility.Vertex m_oCameraNextEye = new Vertex();

        private MELSALIO.Classes.OpenGL.Utility.Vertex m_oCameraNextCenter = new Vertex();

        private float m_fCameraPrevFov = 45f;

        private float m_fCameraNextFov = 45f;

        /// <summary>
        /// Left cover outline in unit coordinates. It runs from the spine top to the outer edge,
        /// around the rounded corners, and back to the spine bottom. Z falls from -2 at the spine
        /// to -4 outside.
        /// </summary>
        private double[] m_arBorderLeft = new double[]
        {
               -0.02, 0.5, -2,
              -0.975, 0.5, -4,
              -0.985, 0.498, -4,
              -0.993, 0.493, -4,
              -0.998, 0.485, -4,
              -1.0, 0.475, -4,
              -1.0, -0.475, -4,
              -0.998, -0.485, -4,
              -0.993, -0.493, -4,
              -0.985, -0.498, -4,
              -0.975, -0.5, -4,
              -0.02, -0.5, -2
        };

        /// <summary>
        /// Mirror of the left cover, starting at the spine bottom so both outlines wind
        /// counterclockwise when seen from +Z.
        /// </summary>
        private double[] m_arBorderRight = new double[]
        {
               0.02, -0.5, -2,
              0.975, -0.5, -4,
              0.985, -0.498, -4,
              0.993, -0.493, -4,
              0.998, -0.485, -4,
              1.0, -0.475, -4,
              1.0, 0.475, -4,
              0.998, 0.485, -4,
              0.993, 0.493, -4,
              0.985, 0.498, -4,
              0.975, 0.5, -4,
              0.02, 0.5, -2
        };

        /// <summary>
        /// Top and bottom vertex pairs across the spine from x = -0.03 to 0.03, dipping to Z = -4.5
        /// at the centre.
        /// </summary>
        private double[] m_arBorderSeparator = new double[]
        {
              -0.03, 0.5, -2.2,
              -0.03, -0.5, -2.2,
              -0.02, 0.5, -4,
              -0.02, -0.5, -4,
              0, 0.5, -4.5,
              0, -0.5, -4.5,
              0.02, 0.5, -4,
              0.02, -0.5, -4,
              0.03, 0.5, -2.2,
              0.03, -0.5, -2.2,
        };

        /// <summary>
        /// Left page sheet: slightly inside the cover (±0.475 against ±0.5) and higher in Z (-1 to
        /// -3 against -2 to -4), so it is drawn above the cover.
        /// </summary>
        private double[] m_arPageLeft = new double[]
        {
             -0.01, 0.475, -1,
            -0.97, 0.475, -3,
            -0.97, -0.475, -3,
            -0.01, -0.475, -1
        };

        /// <summary>
        /// Right page sheet, the mirror of the left one.
        /// </summary>
        private double[] m_arPageRight = new double[]
        {
             0.01, -0.475, -1,
            0.97, -0.475, -3,
            0.97, 0.475, -3,
            0.01, 0.475, -1
        };

        /// <summary>
        /// Ends the current segment at its target and picks a new random one. The eye X is within
        /// ±50, Y between -150 and -50 on the -Y side of the album, and Z between 100 and 150. The
        /// camera keeps looking at the origin, with an FOV of 45 to 60.
        /// </summary>
        private void CreateNextCameraPoint()
        {
            // Set prev point.
            m_oCameraPrevEye.Set(m_oCameraNextEye);
            m_oCameraPrevCenter.Set(m_oCameraNextCenter);
            m_fCameraPrevFov = m_fCameraNextFov;

            // Set next point random.
            m_oCameraNextEye.Set(
                (float) RandomValue(-m_dAlbumBorderSize / 2, m_dAlbumBorderSize / 2),
                (float) RandomValue(-0.5 * m_dAlbumBorderSize, -1.5 * m_dAlbumBorderSize),
                (float) RandomValue(m_dAlbumBorderSize, 1.5 * m_dAlbumBorderSize));
            m_oCameraNextCenter.Set(0, 0, 0);
            m_fCameraNextFov = (float) RandomValue(45, 60);

            // Set camera duration.
            m_nCameraDuration = 1500;
            m_nCameraTime = 0;
        }

        /// <summary>
        /// Tests which face of the turning page the eye sees. A page at dAngle points along (cos,
        /// sin) in the XZ plane, and (-sin, cos) is normal to it; a non-negative dot with the eye's
        /// XZ position means the front face is visible. For example, at 90 degrees the dot is -X,
        /// so the front shows while the eye's X is at most 0. An eye on the Y axis counts as seeing
        /// the back. The test ignores the page's curl.
        /// </summary>
        private bool IsPageNotTurned(double dAngle)
        {
            // Check camera height.
            double dX = Camera.Eye.X;
            double dZ = Camera.Eye.Z;
            if (Math.Sqrt(dX * dX + dZ * dZ) < 0.0001)
            {
                return false;
            }

            double dCosA = Math.Cos(dAngle * Math.PI / 180.0);
            double dSinA = Math.Sin(dAngle * Math.PI / 180.0);

            double dDot = -(dX * dSinA - dZ * dCosA);
            return (dDot >= 0);
        }

        /// <summary>
        /// Uniform in [dMin, dMax) when dMin &lt; dMax; reversed bounds give (dMax, dMin].
        /// </summary>
        private double RandomValue(double dMin, double dMax)
        {
            return dMin + (dMax - dMin) * m_oRandom.NextDouble();
        }

        #endregion
    }
}
