/*
 * Cuts the desktop image into a 20 by 16 grid of tiles and gives each tile a random countdown. A
 * 40 ms timer lowers every countdown and repaints. Render draws each tile under a black overlay
 * that darkens as its countdown falls, and fills it solid black at zero. When every visible tile
 * is black, CreateTiles hands out new countdowns and the fade starts again. m_arStates keeps each
 * tile's starting count so the opacity can be measured against it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using MELSALIO.ScreenSavers.Puzzle.Classes;

namespace MELSALIO.ScreenSavers.Puzzle.Views
{
	/// <summary>Puzzle view which fades desktop image tiles to black.</summary>
	public class ViewPuzzleMosaic : ViewPuzzleBackImage
	{

#region Private_variables

        private const int c_nTilesX = 20;
        private const int c_nTilesY = 16;

        private System.Random m_oRandom = new System.Random();

        private Timer m_oTimer = new Timer();

        private Tiles m_oTiles = new Tiles();

        /// <summary>
        /// Starting countdown of each tile, stored column by column at index nY + nX * TilesY; it
        /// is the divisor for the fade fraction in RenderMosaic.
        /// </summary>
        private List<int> m_arStates = new List<int>();

#endregion Private_variables

#region Construction

		public ViewPuzzleMosaic() : base()
		{
            m_oTimer.Interval = 40;
            m_oTimer.Tick += new System.EventHandler(timer_Tick);
            m_oTimer.Enabled = true;
		}

#endregion Construction

#region Overrides

		public override bool Render(Graphics oGraphics)
		{
            try
            {
                // A client area under 2 pixels, as when minimized, draws nothing.
                if (ClientSize.Width < 2 || ClientSize.Height < 2)
                    return true;
                RenderMosaic(oGraphics);
            }
            catch
            {
            }
			return true;
		}

#endregion Overrides

        /// <summary>timer_Tick()</summary>
        protected void timer_Tick(object sender, System.EventArgs e)
        {
            // At 40 ms per tick, a tile that starts at 50 reaches black after about 2 seconds.
            UpdateTiles();
            Invalidate();
        }

        /// <summary>Create()</summary>
        protected override void Create()
        {
            base.Create();
            // Runs after the base setup because CreateTiles returns without tiles while
            // m_oDesktopImage is null.
            CreateTiles();
        }

        /// <summary>Destroy()</summary>
        protected override void Destroy()
        {
            base.Destroy();
            m_oTiles.Destroy();
        }

        private void CreateTiles()
        {
            if (m_oDesktopImage == null)
                return;
            // The image is cut into tiles only the first time. Later calls only hand out new
            // countdowns.
            if (m_oTiles.TilesX * m_oTiles.TilesY < 1)
            {
                m_oTiles.Create(m_oDesktopImage, c_nTilesX, c_nTilesY);
            }
            // Refilled with the outer loop over columns and the inner loop over rows, which
            // matches the index read at 359.
            m_arStates.Clear();
            for (var nX = 0; nX < m_oTiles.TilesX; nX++)
            {
                for (var nY = 0; nY < m_oTiles.TilesY; nY++)
                {
                    // Next(100) yields 0 to 99, so counts run from 10 to 109 and never start at
                    // zero. This keeps the divisor at 367 non-zero.
                    var nState = 10 + m_oRandom.Next(100);
                    m_arStates.Add(nState);
                    m_oTiles.GetAt(nX, nY).State = nState;
                }
            }
        }

        private void UpdateTiles()
        {
            for (var nX = 0; nX < m_oTiles.TilesX; nX++)
            {
                for (var nY = 0; nY < m_oTiles.TilesY; nY++)
                {
                    // Counts stop at zero, and a zero count means the tile is drawn solid black.
                    if (m_oTiles.GetAt(nX, nY).State > 0)
                        m_oTiles.GetAt(nX, nY).State--;
                }
            }
        }

        private void RenderMosaic(Graphics oGraphics)
        {
            Brush oBrush = Brushes.Black;
            Pen oPen = Pens.Black;
            // Stays true only if every tile inside the client area has reached zero.
            bool bRecreate = true;
            for (var nX = 0; nX < m_oTiles.TilesX; nX++)
            {
                int nLeft = m_oTiles.GetAt(nX, 0).Bounds.Left;
                // Columns past the right edge end the loop; columns left of the client area are
                // skipped by the check below.
                if (nLeft > ClientRectangle.Right)
                    break;
                int nRight = m_oTiles.GetAt(nX, 0).Bounds.Right;
                if (nRight >= ClientRectangle.Left)
                {
                    for (var nY = 0; nY < m_oTiles.TilesY; nY++)
                    {
                        Tile oTile = m_oTiles.GetAt(nX, nY);
                        int nTop = oTile.Bounds.Top;
                        if (nTop > ClientRectangle.Bottom)
                            break;
                        int nBottom = oTile.Bounds.Bottom;
                        if (nBottom >= ClientRectangle.Top)
                        {
                            int nState = m_arStates[nY + nX * m_oTiles.TilesY];
                            if (oTile.State <= 0)
                            {
                                oGraphics.FillRectangle(oBrush, oTile.Bounds.Left, oTile.Bounds.Top, oTile.Bounds.Width, oTile.Bounds.Height);
                            }
                            else
                            {
                                bRecreate = false;
                                // Fraction of the countdown still left. A tile at 30 of a starting
                                // 60 gives 0.5, so the overlay alpha is (int)(255 - 127.5) = 127.
                                double dOpacity = (double)oTile.State / nState;
                                RectangleF oRect = new RectangleF(oTile.Bounds.Left, oTile.Bounds.Top, oTile.Bounds.Width, oTile.Bounds.Height);
                                int nOpacity = Math.Max(0, (int)(255 - (255 * dOpacity)));
                                oGraphics.DrawImage(oTile.Image, oRect);
                                using (SolidBrush oFadeBrush = new SolidBrush(Color.FromArgb(nOpacity, Color.Black)))
                                {
                                    oGraphics.FillRectangle(oFadeBrush, oRect);
                                }

                                // A fixed alpha of 32 adds a diagonal shade that goes from clear
                                // at the top-left to slightly dark at the bottom-right of each
                                // fading tile.
                                int nEdge = Math.Max(0, 32);
                                if (nEdge > 0)
                                {
                                    using (LinearGradientBrush oLGB = new LinearGradientBrush(oRect, Color.Transparent, Color.FromArgb(nEdge, Color.Black), LinearGradientMode.ForwardDiagonal))
                                    {
                                        oGraphics.FillRectangle(oLGB, oRect);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Every visible tile is black, so new countdowns are handed out and the fade starts
            // over.
            if (bRecreate)
                CreateTiles();
        }
	}
}
