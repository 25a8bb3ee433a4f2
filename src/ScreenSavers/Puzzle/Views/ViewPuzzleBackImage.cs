/*
 * Base view that keeps a snapshot of the screen under the control for derived views to draw from.
 * The snapshot is taken when the window handle is created and released when it is destroyed;
 * derived classes override Create and Destroy, calling the base first, to build and free their own
 * state around m_oDesktopImage.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace MELSALIO.ScreenSavers.Puzzle.Views

{
    public class ViewPuzzleBackImage : MELSALIO.Classes.ControlBitBlit

    {
        protected Image m_oDesktopImage;

        public ViewPuzzleBackImage()
        {
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            Create();

            base.OnHandleCreated(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            Destroy();

            base.OnHandleDestroyed(e);
        }

        protected virtual void Create()
        {
            // Any failure is swallowed, so callers must treat a null m_oDesktopImage as having no
            // snapshot.
            try {
                // Releases any earlier snapshot first, so a repeated Create does not keep two
                // bitmaps.
                Destroy();

                Form oForm = Form.ActiveForm;
                Point point = (oForm != null ?
                    oForm.Location : PointToScreen(Location));

                Screen oScreen = Screen.FromPoint(point);

                if (oScreen == null || oScreen.Bounds.Width < 1
                        || oScreen.Bounds.Height < 1) {
                    return;
                }

                m_oDesktopImage = new Bitmap(oScreen.Bounds.Width,
                        oScreen.Bounds.Height);

                Graphics oGraphics = Graphics.FromImage(m_oDesktopImage);

                oGraphics.CopyFromScreen(oScreen.Bounds.X, oScreen.Bounds.Y,
                        0, 0, oScreen.Bounds.Size);
            } catch {
            }
        }

        protected virtual void Destroy()
        {
            if (m_oDesktopImage != null) {
                m_oDesktopImage.Dispose();
                m_oDesktopImage = null;

                GC.Collect();
            }
        }
    }
}
