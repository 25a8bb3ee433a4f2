/*
 * Holds a width-by-height grid of int values in one row-major array and copies it into an 8-bit
 * indexed Bitmap. Create must succeed before the indexer, Clear or ToBitmap has any data to work
 * on. Until then IsValid is false and ToBitmap returns false. Value n sits at row n / Width,
 * column n % Width.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace MELSALIO.ScreenSavers.Fractals.Core
{
	public class Image
	{
		private int[]			m_arrPixels;
		private int				m_nWidth;
		private int				m_nHeight;

		public bool IsValid { get { return (null != m_arrPixels); } }
		public int Width { get { return m_nWidth; } }
		public int Height { get { return m_nHeight; } }
		public int this[int nIndex] { get { return m_arrPixels[nIndex]; } set { m_arrPixels[nIndex] = value; } }

		/// <summary>
		/// A size outside 1..3000 on either side is rejected and leaves any earlier data untouched.
		/// A successful call replaces the array with a zero-filled one.
		/// </summary>
		public bool Create(int nWidth, int nHeight)
		{
			// --- test input values
			if(nWidth < 1 || nHeight < 1 || nWidth > 3000 || nHeight > 3000)
				return false;

			// --- create pixel data
			m_arrPixels = new int[nWidth * nHeight];
			m_nWidth = nWidth;
			m_nHeight = nHeight;

			return true;
		}

		public void Clear()
		{
			if(this.m_arrPixels == null)
				return;
			for(int n=0; n<m_arrPixels.Length; n++)
				this.m_arrPixels[n] = 0;
		}

		/// <summary>
		/// The bitmap is passed by ref because it is replaced when it is null or its size differs:
		/// the old one is disposed and a new 8bpp indexed bitmap is created. A bitmap of matching
		/// size is reused as it is.
		/// </summary>
		public bool ToBitmap(ref Bitmap oBitmap)
		{
			int			nX;
			int			nY;
			int			nPixelsIndex;

			// Writing through Scan0 requires the project to allow unsafe code.
			unsafe
			{
				byte *pBitmap;

				if(null == m_arrPixels)
					return false;

				// --- test bitmap
				if(null == oBitmap || oBitmap.Width != m_nWidth || oBitmap.Height != m_nHeight)
				{
					// --- dispose
					if(oBitmap != null)
					{
						oBitmap.Dispose();
						System.GC.SuppressFinalize(oBitmap);
					}
					// --- create
					oBitmap = new Bitmap(m_nWidth, m_nHeight, PixelFormat.Format8bppIndexed);
				}

				// --- if couldn't lock bitmap data - exit
				if(null == oBitmap)
					return false;

				// --- create bitmap data
				BitmapData	oBitmapData = oBitmap.LockBits(new System.Drawing.Rectangle(0, 0, oBitmap.Width, oBitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format8bppIndexed);

				pBitmap = (byte*)oBitmapData.Scan0.ToPointer();

				nPixelsIndex = 0;
				for(nY=0; nY<oBitmap.Height; nY++)
				{
					for(nX=0; nX<oBitmap.Width; nX++)
					{
						// Each value is reduced modulo 256 to fit one palette index. Rows lie Stride
						// bytes apart, which may be more than Width.
						pBitmap[nY * oBitmapData.Stride + nX] = (byte)(m_arrPixels[nPixelsIndex] % 256);
						nPixelsIndex ++;
					}
				}

				oBitmap.UnlockBits(oBitmapData);

				return true;
			}
		}
	}
}
