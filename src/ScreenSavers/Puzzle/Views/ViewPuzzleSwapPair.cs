/*
 * Animates the desktop image by swapping two neighbouring 96 px squares in a repeating 15 second
 * cycle. A 40 ms timer measures the time since the cycle began, picks a new pair of tiles when
 * that time is zero, and repaints. Render draws the desktop image, then the current phase: fade
 * out (0–3 s), move (3–9 s), fade in (9–12 s) and sleep (12–15 s). In the sleep phase the swap is
 * written into the desktop image itself, so the changes add up from cycle to cycle.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using MELSALIO.ScreenSavers.Puzzle.Classes;

namespace MELSALIO.ScreenSavers.Puzzle.Views
{
    public class ViewPuzzleSwapPair : ViewPuzzleBackImage
    {
        // Constants
        private const int c_nTilesSize = 96;
        /// <summary>
        /// Each value is the time, in ms within the cycle, at which that phase ends. The sleep
        /// phase and the cycle end together at 15000.
        /// </summary>
        private const int c_nTimeFadeOut = (1000 *  3);
        private const int c_nTimeMove = (1000 *  9);
        private const int c_nTimeFadeIn = (1000 * 12);
        private const int c_nTimeSleep = (1000 * 15);
        private const int c_nTimeLength = (1000 * 15);

        // Members
        private int m_nCurrentTime = 0;
        private int m_nTileDirection = 0;
        private System.Random m_oRandom = new System.Random();
        private System.Windows.Forms.Timer m_oTimer = new System.Windows.Forms.Timer();
        private long m_nDateTimePrev = Int64.MinValue;
        private Tile m_oTile1 = new Tile();
        private Tile m_oTile2 = new Tile();

        // Constructors
        public ViewPuzzleSwapPair()
        {
            // A 40 ms interval gives about 25 updates a second.
            m_oTimer.Interval = 40;
            m_oTimer.Tick += new EventHandler(timer_Tick);
            m_oTimer.Enabled = true;
        }

        // Methods
        public override bool Render(Graphics oGraphics)
        {
            // Any exception thrown while drawing is swallowed, and true is returned on every path.
            if (ClientSize.Width < 2 || ClientSize.Height < 2)
                return true;

            try
            {
                oGraphics.DrawImage(m_oDesktopImage, this.ClientRectangle.X, this.ClientRectangle.Y);
                RenderSwap(oGraphics);
            }
            catch { }

            return true;
        }

        protected override void Destroy()
        {
            base.Destroy();

            m_oTile1.Destroy();
            m_oTile2.Destroy();
        }

        // Events
        protected void timer_Tick(Object sender, EventArgs e)
        {
            UpdateTime();
            UpdateTiles();
            Invalidate();
        }

        // Internal
        private void UpdateTime()
        {
            long nTicksNow = DateTime.Now.Ticks;

            // The first tick starts the cycle at the current time, which gives a time of zero and
            // so the first tile pick.
            if (m_nDateTimePrev == Int64.MinValue)
                m_nDateTimePrev = nTicksNow;

            m_nCurrentTime = (int)(new TimeSpan(nTicksNow - m_nDateTimePrev).TotalMilliseconds);

            // Once more than 15000 ms have passed, the time becomes 0 and the cycle start moves to
            // now, which triggers the next pick in UpdateTiles.
            if (m_nCurrentTime > c_nTimeLength)
            {
                m_nCurrentTime = 0;
                m_nDateTimePrev = nTicksNow;
            }
        }

        private void UpdateTiles()
        {
            // New tiles are chosen only at the start of a cycle. The desktop image is created from
            // the base class on demand the first time it is needed.
            if (m_nCurrentTime != 0)
                return;

            if (m_oDesktopImage == null)
                Create();

            if (m_oDesktopImage == null)
                return;

            m_nTileDirection = m_oRandom.Next(4);

            Rectangle oRect = this.ClientRectangle;

            int nWinLeft = oRect.Left;
            int nWinTop = oRect.Top;
            // The right and bottom limits stay at least one tile past the left and top, so the
            // Random.Next ranges below stay positive on small windows.
            int nWinRight = Math.Max(nWinLeft + c_nTilesSize, oRect.Width - c_nTilesSize);
            int nWinBottom = Math.Max(nWinTop + c_nTilesSize, oRect.Height - c_nTilesSize);

            // The side the partner tile will move toward loses one tile of room. Direction 0 is
            // up, 1 right, 2 down and 3 left.
            if (m_nTileDirection == 0)
                nWinTop += c_nTilesSize;
            else if (m_nTileDirection == 1)
                nWinRight -= c_nTilesSize;
            else if (m_nTileDirection == 2)
                nWinBottom -= c_nTilesSize;
            else if (m_nTileDirection == 3)
                nWinLeft += c_nTilesSize;

            int nTileX1 = nWinLeft + m_oRandom.Next(nWinRight - nWinLeft);
            int nTileY1 = nWinTop + m_oRandom.Next(nWinBottom - nWinTop);

            // Snaps the chosen point down to a multiple of 48 (half a tile). For example, 250
            // gives floor(5.2) = 5, then 96 × 5 / 2 = 240.
            nTileX1 = c_nTilesSize * (int)(Math.Floor(nTileX1 / (48.0))) / 2;
            nTileY1 = c_nTilesSize * (int)(Math.Floor(nTileY1 / (48.0))) / 2;

            int nTileX2 = nTileX1;
            int nTileY2 = nTileY1;

            if (m_nTileDirection == 0)
                nTileY2 -= c_nTilesSize;
            else if (m_nTileDirection == 1)
                nTileX2 += c_nTilesSize;
            else if (m_nTileDirection == 2)
                nTileY2 += c_nTilesSize;
            else if (m_nTileDirection == 3)
                nTileX2 -= c_nTilesSize;

            // Both tiles are cut from the desktop image at the same coordinates where they are
            // placed.
            m_oTile1.Create(m_oDesktopImage, nTileX1, nTileY1, c_nTilesSize, c_nTilesSize, nTileX1, nTileY1);
            m_oTile2.Create(m_oDesktopImage, nTileX2, nTileY2, c_nTilesSize, c_nTilesSize, nTileX2, nTileY2);
        }

        private void RenderSwap(Graphics oGraphics)
        {
            if (m_oDesktopImage == null)
                return;

            if (oGraphics == null)
                oGraphics = this.CreateGraphics();

            if (m_nCurrentTime < c_nTimeFadeOut)
            {
                // A null Tag marks the swap as not yet written into the desktop image; RenderSleep
                // sets it once per cycle.
                m_oDesktopImage.Tag = null;

                // The surrounding dimming rises from alpha 0 to 64 across the fade-out phase, and
                // falls back from 64 to 0 across the fade-in phase.
                RenderFadeAll(oGraphics, m_nCurrentTime/((double)c_nTimeFadeOut));
                RenderBorder(oGraphics, m_oTile1.Bounds, m_oTile2.Bounds);
                RenderFadeOut(oGraphics);
            }
            else if (m_nCurrentTime < c_nTimeMove)
            {
                RenderFadeAll(oGraphics, 1.0);
                RenderBorder(oGraphics, m_oTile1.Bounds, m_oTile2.Bounds);
                RenderMove(oGraphics);
            }
            else if (m_nCurrentTime < c_nTimeFadeIn)
            {
                RenderFadeAll(oGraphics, (c_nTimeFadeIn - m_nCurrentTime)/((double)c_nTimeFadeOut));
                RenderBorder(oGraphics, m_oTile1.Bounds, m_oTile2.Bounds);
                RenderFadeIn(oGraphics);
            }
            else if (m_nCurrentTime < c_nTimeLength)
            {
                RenderSleep(oGraphics);
            }
        }

        private void RenderFadeAll(Graphics oGraphics, double dAlpha)
        {
            // Darkens the given area of the frame, then draws tile 1 again so it stays bright
            // above the dimming.
            oGraphics.FillRectangle(new SolidBrush(Color.FromArgb((int)(dAlpha * 64), 0, 0, 0)), this.Bounds);
            oGraphics.DrawImage(m_oTile1.Image, m_oTile1.Bounds);
        }

        private void RenderFadeOut(Graphics oGraphics)
        {
            // Tile 2 is covered by black whose alpha goes from 0 to 255 over the 3 s fade-out.
            int nAlpha = (255 * m_nCurrentTime / c_nTimeFadeOut);

            oGraphics.DrawImage(m_oTile1.Image, m_oTile1.Bounds);
            oGraphics.DrawImage(m_oTile2.Image, m_oTile2.Bounds);
            oGraphics.FillRectangle(new SolidBrush(Color.FromArgb(nAlpha, 0, 0, 0)), m_oTile2.Bounds);
        }

        private void RenderMove(Graphics oGraphics)
        {
            int nDX = 0;
            int nDY = 0;

            if (m_nTileDirection == 0)
                nDY = -1;
            else if (m_nTileDirection == 1)
                nDX = 1;
            else if (m_nTileDirection == 2)
                nDY = +1;
            else if (m_nTileDirection == 3)
                nDX = -1;
            
            // Tile 1 slides up to one tile toward tile 2 across the 6 s move phase. For example, 3
            // s into the move gives 96 × 3000 / 6000 = 48 px.
            int nDisplacement = c_nTilesSize * (m_nCurrentTime - c_nTimeFadeOut) / (2 * c_nTimeFadeOut);

            oGraphics.DrawImage(m_oTile1.Image, (m_oTile1.Bounds.X + nDX * nDisplacement), (m_oTile1.Bounds.Y + nDY * nDisplacement));
        }

        private void RenderFadeIn(Graphics oGraphics)
        {
            // The black cover over tile 1's old place goes from 255 back to 0 between 9 s and 12
            // s, showing tile 2's image there while tile 1 already sits in tile 2's place.
            int nAlpha = (255 - 255 * (m_nCurrentTime - c_nTimeMove) / c_nTimeFadeOut);

            oGraphics.DrawImage(m_oTile2.Image, m_oTile1.Bounds);
            oGraphics.DrawImage(m_oTile1.Image, m_oTile2.Bounds);
            oGraphics.FillRectangle(new SolidBrush(Color.FromArgb(nAlpha, 0, 0, 0)), m_oTile1.Bounds);
        }

        private void RenderSleep(Graphics oGraphics)
        {
            // Writes the exchanged tiles into the desktop image once and then sets Tag, so later
            // frames of the sleep phase draw nothing extra. The next cycle cuts its tiles from
            // this changed image.
            if (m_oDesktopImage.Tag == null)
            {
                Graphics oGraphicsImage = Graphics.FromImage(m_oDesktopImage);

                Rectangle rectTile1 = m_oTile1.Bounds;
                Rectangle rectTile2 = m_oTile2.Bounds;

                RenderBorder(oGraphicsImage, rectTile1, rectTile2);

                oGraphicsImage.DrawImage(m_oTile2.Image, rectTile1);
                oGraphicsImage.DrawImage(m_oTile1.Image, rectTile2);

                m_oDesktopImage.Tag = true;

                RenderBorder(oGraphics, m_oTile1.Bounds, m_oTile2.Bounds);
                oGraphics.DrawImage(m_oTile2.Image, m_oTile1.Bounds);
                oGraphics.DrawImage(m_oTile1.Image, m_oTile2.Bounds);
            }
        }

        private void RenderBorder(Graphics oGraphics, Rectangle oBounds1, Rectangle oBounds2)
        {
            int nLeft = Math.Min(oBounds1.Left, oBounds2.Left);
            int nRight = Math.Max(oBounds1.Right, oBounds2.Right);
            int nTop = Math.Min(oBounds1.Top, oBounds2.Top);
            int nBottom = Math.Max(oBounds1.Bottom, oBounds2.Bottom);

            // Fills the box around both tiles with black, one pixel larger on each side, hiding
            // both original squares behind the animated tiles.
            oGraphics.FillRectangle(Brushes.Black, nLeft - 1, nTop - 1, nRight - nLeft + 2, nBottom - nTop + 2);
        }

    }
}
