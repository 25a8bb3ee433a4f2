/*
 * Animates the captured desktop as a 20 by 16 grid of tiles that collapse column by column into
 * black, then starts over. A 40 ms timer lowers one tile state per column and invalidates the
 * control; Render draws each tile by how far its state has dropped from its column's starting
 * value. Tiles are built from the snapshot in Create and freed in Destroy.
 */
using System.Drawing;
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using MELSALIO.ScreenSavers.Puzzle.Classes;

namespace MELSALIO.ScreenSavers.Puzzle.Views

{
    public class ViewPuzzleFall : ViewPuzzleBackImage

    {
        private const int c_nTilesX = 20;
        private const int c_nTilesY = 16;

        private Random m_oRandom = new Random();
        private Timer m_oTimer = new Timer();
        private Tiles m_oTiles = new Tiles();
        /// <summary>
        /// Starting state for each column, indexed by column; Render compares tile states against
        /// it to tell untouched tiles from falling ones.
        /// </summary>
        private List<int> m_arStates = new List<int>();

        public ViewPuzzleFall()
        {
            m_oTimer.Interval = 40;
            m_oTimer.Tick += new System.EventHandler(timer_Tick);
            m_oTimer.Enabled = true;
        }

        public override bool Render(System.Drawing.Graphics oGraphics)
        {
            try {
                if (ClientSize.Width < 2 || ClientSize.Height < 2) {
                    return true;
                }
                RenderFall(oGraphics);
            } catch {
            }

            return true;
        }

        protected void timer_Tick(object sender, EventArgs e)
        {
            UpdateTiles();
            Invalidate();
        }

        protected override void Create()
        {
            base.Create();

            CreateTiles();
        }

        protected override void Destroy()
        {
            base.Destroy();

            m_oTiles.Destroy();
        }

        private void CreateTiles()
        {
            if (m_oDesktopImage == null) {
                return;
            }

            // The grid is cut from the snapshot only while it reports no tiles; later restarts
            // reuse the same tiles and only reset their states.
            if (m_oTiles.TilesX * m_oTiles.TilesY < 1) {
                m_oTiles.Create(m_oDesktopImage, c_nTilesX, c_nTilesY);
            }

            m_arStates.Clear();

            for (int nX = 0; nX < m_oTiles.TilesX; nX++) {
                // Each column gets a random delta from 1 to 40 ticks, the time each of its tiles
                // takes to fall, so columns run at different speeds.
                int nDelta = 1 + m_oRandom.Next(40);
                m_arStates.Add(nDelta);

                for (int nY = 0; nY < m_oTiles.TilesY; nY++) {
                    m_oTiles.GetAt(nX, nY).State = nDelta;
                }
            }
        }

        private void UpdateTiles()
        {
            // Only the topmost tile with a positive state in each column is decremented per tick,
            // so a column's tiles fall one after another from the top; with delta 40 a column of
            // 16 takes 640 ticks, about 25.6 seconds.
            for (int nX = 0; nX < m_oTiles.TilesX; nX++) {
                for (int nY = 0; nY < m_oTiles.TilesY; nY++) {
                    if (m_oTiles.GetAt(nX, nY).State > 0) {
                        m_oTiles.GetAt(nX, nY).State--;
                        break;
                    }
                }
            }
        }

        private void RenderFall(Graphics oGraphics)
        {
            Brush oBrushBlack = Brushes.Black;
            Pen oPenBlack = Pens.Black;

            bool fDone = true;

            for (int nX = 0; nX < m_oTiles.TilesX; nX++) {
                // Columns and rows outside the client area are skipped; fDone is only cleared by
                // tiles that are actually examined.
                int nLeft = m_oTiles.GetAt(nX, 0).Bounds.Left;
                if (nLeft > ClientRectangle.Right) {
                    break;
                }
                int nRight = m_oTiles.GetAt(nX, 0).Bounds.Right;
                if (nRight < ClientRectangle.Left) {
                    continue;
                }

                int nTileWidth = nRight - nLeft;
                int nDelta = m_arStates[nX];

                for (int nY = 0; nY < m_oTiles.TilesY; nY++) {
                    Tile oTile = m_oTiles.GetAt(nX, nY);

                    int nTop = oTile.Bounds.Top;
                    if (nTop > ClientRectangle.Height) {
                        break;
                    }
                    int nBottom = oTile.Bounds.Bottom;
                    if (nBottom < ClientRectangle.Top) {
                        continue;
                    }

                    if (oTile.State <= 0) {
                        oGraphics.FillRectangle(oBrushBlack, oTile.Bounds.Left,
                            oTile.Bounds.Top, oTile.Bounds.Width,
                            oTile.Bounds.Height);
                        continue;
                    }
                    fDone = false;

                    // A state still equal to the column delta means the tile has not started; it
                    // is drawn whole with a dark line along its bottom.
                    if (oTile.State == nDelta) {
                        oGraphics.DrawImage(oTile.Image, oTile.Bounds.Left,
                            oTile.Bounds.Top);
                        oGraphics.DrawLine(oPenBlack, oTile.Bounds.Left,
                            oTile.Bounds.Bottom - 1, oTile.Bounds.Right,
                            oTile.Bounds.Bottom - 1);
                        continue;
                    }

                    // Slow it down 2x: q = p*(2-p) instead of q=p

                    double dFract = (double)oTile.State / nDelta;
                    dFract *= (2 - dFract);
                    dFract *= (2 - dFract);

                    // The eased fraction scales the tile's height toward its bottom edge; for
                    // example state 10 of delta 20 gives 0.5, then 0.75, then 0.9375, so the tile
                    // keeps about 94 percent of its height.
                    double dHeight = oTile.Bounds.Height * dFract;

                    RectangleF oFallBounds = new RectangleF(oTile.Bounds.Left,
                        oTile.Bounds.Bottom - (float) dHeight,
                        oTile.Bounds.Width, (float) dHeight);

                    oGraphics.FillRectangle(oBrushBlack, oFallBounds.Left,
                        oTile.Bounds.Top, oFallBounds.Width, oFallBounds.Top);

                    oGraphics.DrawImage(oTile.Image, oFallBounds);
                    oGraphics.DrawLine(oPenBlack, oFallBounds.Left,
                            oFallBounds.Bottom - 1f, oFallBounds.Right,
                            oFallBounds.Bottom - 1f);

                    // The shading grows as the tile shrinks: a fraction of 0.9375 gives alpha 15,
                    // and values that truncate to zero skip the gradient.
                    int nAlpha = (int)Math.Max(0, 255.0 - 255.0 * dFract);
                    if (nAlpha <= 0) {
                        continue;
                    }

                    using (LinearGradientBrush oBrush = new LinearGradientBrush(
                        oFallBounds, Color.Transparent,
                            Color.FromArgb(nAlpha, 0, 0, 0),
                            LinearGradientMode.Vertical)) {

                        oGraphics.FillRectangle(oBrush, oFallBounds);
                    }
                }

                // After each column, a dark divider is drawn at its left edge and a faint gradient
                // over its right quarter gives the column some depth.
                oGraphics.DrawLine(oPenBlack, nLeft, 0, nLeft, ClientSize.Height);

                RectangleF oEdgeBounds = new RectangleF(
                    nLeft + 3 * nTileWidth / 4, 0,
                    nTileWidth / 4, Height);

                using (LinearGradientBrush oEdgeBrush = new LinearGradientBrush(
                    oEdgeBounds, Color.Transparent,
                        Color.FromArgb(32, 0, 0, 0),
                        LinearGradientMode.Horizontal)) {
                    oEdgeBrush.WrapMode = WrapMode.TileFlipX;

                    oGraphics.FillRectangle(oEdgeBrush, oEdgeBounds);
                }
            }

            // With every visible tile fallen, new random timings restart the animation on the same
            // image.
            if (fDone) {
                CreateTiles();
            }
        }
    }
}
