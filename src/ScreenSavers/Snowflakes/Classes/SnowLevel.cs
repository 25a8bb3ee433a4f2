/*
 * Keeps the height of settled snow along the bottom of the screen as a filled curve through 52
 * points: a point 100 pixels below each bottom corner and 50 surface points spread across the
 * width. Update lands a flake on the nearest surface point and rebuilds the level when the size it
 * is given changes, which discards settled snow; Draw fills the curve at the last size.
 */
using System.Drawing;

namespace MELSALIO.ScreenSavers.Snowflakes.Classes

{
    public class SnowLevel

    {
        private int m_nPoints = 50;
        private PointF[] m_arrPoints;

        private int m_nWidth;
        private int m_nHeight;

        public bool Update(int nWidth, int nHeight, int nX, int nY, float fSize)
        {
            CreateLevel(nWidth, nHeight);

            if (m_arrPoints == null) {
                return false;
            }

            // Maps the x position to a surface index, e.g. width 1000 and x 500 give 50*500/999 =
            // 25, surface point 26; x 999 gives 50 and is clamped to 49.
            nX = m_nPoints * nX / (m_nWidth - 1);
            if (nX < 0) {
                return false;
            }
            if (nX > m_nPoints - 1) {
                nX = m_nPoints - 1;
            }

            // A flake whose bottom is still above the surface has not landed; otherwise the
            // surface rises by the flake size, never above 0.
            if (nY + fSize < m_arrPoints[1 + nX].Y) {
                return false;
            }

            float fY = m_arrPoints[1 + nX].Y - fSize;
            if (fY < 0.0f) {
                fY = 0.0f;
            }

            m_arrPoints[1 + nX].Y = fY;
            return true;
        }

        public void Draw(Graphics oGraphics)
        {
            CreateLevel(m_nWidth, m_nHeight);

            if (m_arrPoints != null) {
                using (SolidBrush oBrush = new SolidBrush(
                    Color.FromArgb(192, 255, 255, 255))) {
                    oGraphics.FillClosedCurve(oBrush, m_arrPoints);
                }
            }
        }

        private void CreateLevel(int nWidth, int nHeight)
        {
            if (m_nWidth != nWidth || m_nHeight != nHeight) {
                m_arrPoints = null;
                m_nWidth = nWidth;
                m_nHeight = nHeight;
            }

            if (m_nWidth < 1 || m_nHeight < 1) {
                return;
            }

            if (m_arrPoints == null) {
                m_arrPoints = new PointF[m_nPoints + 2];

                m_arrPoints[0] = new Point(0, m_nHeight + 100);

                for (int n = 0; n < m_nPoints; n++) {
                    m_arrPoints[n + 1] = new Point(
                        m_nWidth * n / (m_nPoints - 1),
                            m_nHeight - 1);
                }

                m_arrPoints[m_nPoints + 1] = new Point(
                    m_nWidth - 1, m_nHeight + 100);
            }
        }
    }
}
