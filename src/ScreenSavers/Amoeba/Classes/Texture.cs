/*
 * Builds a 256 by 256 luminance-alpha texture from an 8 by 8 grid of 32 by 32 tiles and uploads it
 * to OpenGL with mipmaps. Each tile is drawn in the scratch buffer m_arTexture32. The first tile
 * starts as a radial cosine blob, and later ones blend a new blob with the previous tile. Every
 * tile then gets random speckle and two smoothing passes before Create256 copies it into its grid
 * slot. The last tile is instead averaged with the tile at the texel origin.
 */
using System;

namespace MELSALIO.ScreenSavers.Amoeba.Classes
{
	//	The Texture Classes
	//	The Texture Classes
	//	The Texture Classes
	public class Texture
	{
		//	Start Fields
		private byte[] m_arTexture32 = new byte[32 * 32];
		/// <summary>
		/// Two bytes per texel, luminance then alpha, with 256 texels per row, so texel (x, y)
		/// starts at byte (256*y + x)*2.
		/// </summary>
		private byte[] m_arTexture256 = new byte[256 * 256 * 2];
		/// <summary>
		/// True only until the first Create32; after that each new tile blends with what the
		/// scratch buffer already holds.
		/// </summary>
		private bool m_bFirstTime = true;
		//	End Fields

		private void Smooth()
		{
			int iX, iY;
			float fSum;
			byte[] arTemp = new byte[32 * 32];

			// Five-point blur weighted 4 at the centre and 1 per neighbour, then divided by 8; a
			// centre of 200 with four neighbours of 100 gives (800+400)/8 = 150. The outer ring is
			// skipped, so no index leaves the tile and border pixels keep their values.
			for (iY = 1; iY < 31; iY++)
			{
				for (iX = 1; iX < 31; iX++)
				{
					fSum = m_arTexture32[(32 * iY) + iX] * 4;
					fSum += m_arTexture32[(32 * (iY - 1)) + iX];
					fSum += m_arTexture32[(32 * (iY + 1)) + iX];
					fSum += m_arTexture32[(32 * iY) + iX - 1];
					fSum += m_arTexture32[(32 * iY) + iX + 1];
					fSum = fSum / 8;
					arTemp[(32 * iY) + iX] = (byte)fSum;
				}
			}

			// Results are staged in arTemp so every pixel is blurred from unblurred neighbours.
			for (iY = 1; iY < 31; iY++)
			{
				for (iX = 1; iX < 31; iX++)
				{
					m_arTexture32[(32 * iY) + iX] = arTemp[(32 * iY) + iX];
				}
			}
		}

		private void Speckle()
		{
			int iX, iY, iN;
			float fSum;

			for (iY = 2; iY < (32 - 2); iY++)
			{
				for (iX = 2; iX < (32 - 2); iX++)
				{
					// Adds 1, 2, 4 and so on up to 32 while the random value is odd, so the change
					// is often zero and at most 63, clamped at 255; the next loop subtracts the
					// same way, clamped at 0.
					for (iN = 1; iN <= 32; iN = iN * 2)
					{
						if ((Common.RandomInt() % 2) == 0)
							break;
						fSum = m_arTexture32[(32 * iY) + iX] + iN;
						fSum = Math.Min(255, fSum);
						m_arTexture32[(32 * iY) + iX] = (byte)fSum;
					}

					for (iN = 1; iN <= 32; iN = iN * 2)
					{
						if ((Common.RandomInt() % 2) == 0)
							break;
						fSum = m_arTexture32[(32 * iY) + iX] - iN;
						fSum = Math.Max(0, fSum);
						m_arTexture32[(32 * iY) + iX] = (byte)fSum;
					}
				}
			}
		}

		private void Create32()
		{
			int iX, iY;
			float fDist, fVal;

			if (m_bFirstTime)
			{
				m_bFirstTime = false;
				for (iY = 0; iY < 32; iY++)
				{
					for (iX = 0; iX < 32; iX++)
					{
						// Distance from the tile centre at 15.5; 255*cos(d*pi/31) gives about 254
						// beside the centre and about 12 at d = 15, and pixels beyond 15 are 0.
						fDist = (float)Math.Sqrt(((iY - 15.5) * (iY - 15.5)) + ((iX - 15.5) * (iX - 15.5)));
						if (fDist > 15)
							m_arTexture32[(32 * iY) + iX] = 0;
						else
						{
							fVal = (float)(255 * Math.Cos((fDist * Math.PI) / 31.0));
							m_arTexture32[(32 * iY) + iX] = (byte)fVal;
						}
					}
				}
			}
			else
			{
				for (iY = 0; iY < 32; iY++)
				{
					for (iX = 0; iX < 32; iX++)
					{
						fDist = (float)Math.Sqrt(((iY - 15.5) * (iY - 15.5)) + ((iX - 15.5) * (iX - 15.5)));
						if (fDist > 15)
							fVal = 0;
						else
						{
							fVal = (float)(255 * Math.Cos((fDist * Math.PI) / 31.0));
						}
						// The new blob counts for one third and the previous tile for two thirds;
						// a blob of 90 over an old 180 gives (90+360)/3 = 150.
						m_arTexture32[(32 * iY) + iX] = (byte)Math.Min(255, ((fVal + m_arTexture32[(32 * iY) + iX] + m_arTexture32[(32 * iY) + iX]) / (float)(3)));
					}
				}
			}

			Speckle();
			Smooth();
			Smooth();
		}

		private void Create256(int iY, int iX)
		{
			for (int iB = 0; iB < 32; iB++)
			{
				for (int iA = 0; iA < 32; iA++)
				{
					m_arTexture256[(256 * (iB + iY) + iA + iX) * 2] = m_arTexture32[(32 * iB) + iA];
					m_arTexture256[((256 * (iB + iY) + iA + iX) * 2) + 1] = m_arTexture32[(32 * iB) + iA];
				}
			}
		}

		private void Average()
		{
			for (int iB = 0; iB < 32; iB++)
			{
				for (int iA = 0; iA < 32; iA++)
				{
					// The scratch buffer still holds the previous tile here; it is averaged half
					// and half with the luminance bytes of the tile at the texel origin.
					int iAverage = (m_arTexture32[(32 * iB) + iA] + m_arTexture256[((256 * iB) + iA) * 2]) / 2;
					m_arTexture32[(32 * iB) + iA] = (byte)Math.Min(255, iAverage);
				}
			}
		}

		public void Create()
		{
			int iX, iY;
			for (iY = 0; iY < 8; iY++)
			{
				for (iX = 0; iX < 8; iX++)
				{
					if (iY == 7 && iX == 7)
						Average();
					else
						Create32();
					// Grid position times 32 gives the tile's texel offset; iY = 2, iX = 5 starts
					// at row 64, column 160.
					Create256(iY * 32, iX * 32);
				}
			}

			// Create the GL Texture
			MELSALIO.Classes.OpenGL.Imports.glPixelStorei(MELSALIO.Classes.OpenGL.Constants.GL_UNPACK_ALIGNMENT, 1);
			uint[] uiTexture = new uint[1];
			MELSALIO.Classes.OpenGL.Imports.glGenTextures(1, uiTexture);
			MELSALIO.Classes.OpenGL.Imports.glBindTexture(MELSALIO.Classes.OpenGL.Constants.GL_TEXTURE_2D, uiTexture[0]);
			MELSALIO.Classes.OpenGL.Imports.glTexParameteri(MELSALIO.Classes.OpenGL.Constants.GL_TEXTURE_2D, MELSALIO.Classes.OpenGL.Constants.GL_TEXTURE_WRAP_S, MELSALIO.Classes.OpenGL.Constants.GL_REPEAT);
			MELSALIO.Classes.OpenGL.Imports.glTexParameteri(MELSALIO.Classes.OpenGL.Constants.GL_TEXTURE_2D, MELSALIO.Classes.OpenGL.Constants.GL_TEXTURE_WRAP_T, MELSALIO.Classes.OpenGL.Constants.GL_REPEAT);
			MELSALIO.Classes.OpenGL.Imports.glTexParameteri(MELSALIO.Classes.OpenGL.Constants.GL_TEXTURE_2D, MELSALIO.Classes.OpenGL.Constants.GL_TEXTURE_MAG_FILTER, MELSALIO.Classes.OpenGL.Constants.GL_LINEAR);
			MELSALIO.Classes.OpenGL.Imports.glTexParameteri(MELSALIO.Classes.OpenGL.Constants.GL_TEXTURE_2D, MELSALIO.Classes.OpenGL.Constants.GL_TEXTURE_MIN_FILTER, MELSALIO.Classes.OpenGL.Constants.GL_LINEAR_MIPMAP_NEAREST);
			// Two components in GL_LUMINANCE_ALPHA match the two equal bytes per texel, so
			// brightness also sets transparency, and GL_MODULATE scales the fragment colour by
			// them.
			MELSALIO.Classes.OpenGL.Imports.gluBuild2DMipmaps(MELSALIO.Classes.OpenGL.Constants.GL_TEXTURE_2D,
											 2,
											 256,
											 256,
											 MELSALIO.Classes.OpenGL.Constants.GL_LUMINANCE_ALPHA,
											 MELSALIO.Classes.OpenGL.Constants.GL_UNSIGNED_BYTE,
											 this.m_arTexture256);
			MELSALIO.Classes.OpenGL.Imports.glTexEnvf(MELSALIO.Classes.OpenGL.Constants.GL_TEXTURE_ENV, MELSALIO.Classes.OpenGL.Constants.GL_TEXTURE_ENV_MODE, MELSALIO.Classes.OpenGL.Constants.GL_MODULATE);
		}
	}
}
