/*
 * Cuts an image into rectangular bitmap pieces. A Tile copies one region of a source image into
 * its own bitmap and records where it should be placed. Tiles splits a whole image into an X by Y
 * grid of such tiles, stores them row by row, and returns them by grid position. Both release
 * earlier bitmaps on Create, so Create can be called again on the same instance.
 */
using System;
using System.Drawing;

namespace MELSALIO.ScreenSavers.Puzzle.Classes
{
    public class Tile
    {
        // Members
        public Rectangle Bounds = new Rectangle();
        public Image Image = null;
        public int State = 0;

        // Methods
        public void Create(Image oImageSource, int nLeft, int nTop, int nWidth, int nHeight)
        {
            // Uses the placement position as the source position too, so the tile shows the part
            // of the image it covers.
            Create(oImageSource, nLeft, nTop, nWidth, nHeight, nLeft, nTop);
        }

        public void Create(Image oImageSource, int nLeft, int nTop, int nWidth, int nHeight, int nImageLeft, int nImageTop)
        {
            Destroy();

            // Drawing the source shifted by the negative source offset puts the source point
            // (nImageLeft, nImageTop) at the bitmap's origin, and the clip limits drawing to the
            // tile's size.
            Image = new Bitmap(nWidth, nHeight);
            Bounds = new Rectangle(nLeft, nTop, nWidth, nHeight);

            Graphics oGraphics = Graphics.FromImage(Image);
            oGraphics.SetClip(new Rectangle(0, 0, nWidth, nHeight));
            oGraphics.DrawImageUnscaled(oImageSource, -nImageLeft, -nImageTop);
            oGraphics.Dispose();
        }

        public void Destroy()
        {
            if (Image != null)
            {
                Image.Dispose();
                Image = null;
            }
        }
    }

    public class Tiles
    {
        // Properties
        public int TilesX
        {
            get
            {
                return m_nTilesX;
            }
        }

        public int TilesY
        {
            get
            {
                return m_nTilesY;
            }
        }

        // Members
        private System.Collections.Generic.List<Tile> m_arTiles = new System.Collections.Generic.List<Tile>();
        private int m_nTilesX = 0;
        private int m_nTilesY = 0;

        // Methods
        public void Create(Image oImageSource, int nTilesX, int nTilesY)
        {
            Destroy();

            m_nTilesX = nTilesX;
            m_nTilesY = nTilesY;

            for (int y = 0; y < nTilesY; y++)
            {
                // Multiplying before dividing makes neighbouring tiles share edges and cover the
                // whole image even when the size does not divide evenly. For example, a width of
                // 100 in 3 columns gives offsets 0, 33, 66, 100 and widths 33, 33, 34.
                int nOffsetY = (oImageSource.Height * y) / nTilesY;
                int nOffsetY2 = (oImageSource.Height * (y  + 1)) / nTilesY;

                for (int x = 0; x < nTilesX; x++)
                {
                    int nOffsetX = (oImageSource.Width * x) / nTilesX;
                    int nOffsetX2 = (oImageSource.Width * (x + 1)) / nTilesX;

                    Tile oTile = new Tile();
                    oTile.Create(oImageSource, nOffsetX, nOffsetY, nOffsetX2 - nOffsetX, nOffsetY2 - nOffsetY);

                    m_arTiles.Add(oTile);
                }
            }
        }

        public void Destroy()
        {
            // Every tile's bitmap is disposed before the list is emptied and the grid size reset
            // to zero.
            for (int i = 0; i < m_arTiles.Count; i++)
                m_arTiles[i].Destroy();

            System.GC.Collect();

            m_arTiles.Clear();
            m_nTilesX = 0;
            m_nTilesY = 0;
        }

        public Tile GetAt(int nX, int nY)
        {
            // Tiles are stored row by row, so (nX, nY) maps to index nX + nY × TilesX.
            return m_arTiles[nX + (nY * m_nTilesX)];
        }
    }
}
