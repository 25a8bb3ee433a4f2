/*
 * Holds a rectangle of integer pixel values, stored row by row, and turns them into an 8-bit
 * indexed Bitmap. The palette is built from one of three schemes chosen by ColorType. Palette
 * entry i stands for value 2*i, so a 256-entry palette spans values 0 to 510. The wavelength, hue
 * and single-colour schemes each map such a value to a Color, and the hue scheme goes through an
 * HSV to RGB step.
 */
using System;

using System.Drawing;

namespace MELSALIO.Classes.Fractals.Core
{
  public class Image
  {
    /// <summary>
    /// Row-major: pixel (x, y) is at index y*Width + x.
    /// </summary>
    private int[] m_arrPixels;
	  private int m_nWidth, m_nHeight;
    private int m_nColorOffset;
    private int m_nColorType; //0-wave length, 1-hue, >1-color
    
    public bool IsValid
    {
      get { return (null != m_arrPixels); }
    }
    public int Width
    {
      get { return m_nWidth; }
    }
    public int Height
    {
      get { return m_nHeight; }
    }
    public int this[int nIndex]
    {
      set { m_arrPixels[nIndex] = value; }
      get { return m_arrPixels[nIndex]; }
    }
    public int ColorOffset
    {
      set { m_nColorOffset = value; }
      get { return m_nColorOffset; }
    }
    public int ColorType
    {
      set { m_nColorType = value; }
      get { return m_nColorType; }
    }
 
    public bool Create(int nWidth, int nHeight)
    {
      // Both sides must lie from 1 to 3000; on failure the old buffer and sizes stay as they were.
      if (1 > nWidth || 1 > nHeight || 3000 < nWidth || 3000 < nHeight) return false;

      m_arrPixels = new int[nWidth*nHeight];
      m_nWidth = nWidth; 
      m_nHeight = nHeight;
      
      return true;
    }

    public void Clear()
    {
      if (null == m_arrPixels) return;
      for (int i = 0; i < m_arrPixels.Length; i++) m_arrPixels[i] = 0;
    }

    /// <summary>
    /// Reuses oBitmap when its size matches and otherwise replaces it, then writes each pixel value
    /// mod 256 as its palette index.
    /// </summary>
    public unsafe bool ToBitmap(ref Bitmap oBitmap)
    {
      if (null == m_arrPixels) return false;
      
      // The palette is built only along with a new bitmap, so a reused bitmap keeps its old
      // palette even if ColorType or ColorOffset have since changed.
      if (null == oBitmap || oBitmap.Width != m_nWidth || oBitmap.Height != m_nHeight)
      {
        if (null != oBitmap)
        {
          oBitmap.Dispose();
          GC.SuppressFinalize(oBitmap);
        }
        oBitmap = new Bitmap(m_nWidth, m_nHeight, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);

        System.Drawing.Imaging.ColorPalette oColorPalette = oBitmap.Palette;
        for (int i = 0; i < 256; i++)
        {
          int nValue = (2 * i);
          if (0 == m_nColorType)
          {
            oColorPalette.Entries[i] = GetColorWaveLength(nValue);
          }
          else if (1 == m_nColorType)
          {
            oColorPalette.Entries[i] = GetColorHue(nValue);
          }
          else
          {
            // The offset turns the palette; for example, i 10 with offset 500 gives (20+500)%512 =
            // 8.
            nValue = (2 * i + m_nColorOffset) % 512;
            oColorPalette.Entries[i] = GetColorRange(nValue, m_nColorType);
          }
        }
        oBitmap.Palette = oColorPalette;
      }
      if (null == oBitmap) return false;
      
      System.Drawing.Imaging.BitmapData oBitmapData = oBitmap.LockBits(
               new System.Drawing.Rectangle(0, 0, oBitmap.Width, oBitmap.Height),
               System.Drawing.Imaging.ImageLockMode.ReadWrite, 
               System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
      byte* p = (byte*)oBitmapData.Scan0.ToPointer();
      int nS = 0;
      for (int j = 0; j < oBitmap.Height; j++)
      {
        // Rows are found through Stride, since bitmap rows can be padded past Width bytes.
        byte* pRow = p + j * oBitmapData.Stride;
        for (int i = 0; i < oBitmap.Width; i++)
        {
          pRow[i] = (byte)(m_arrPixels[nS] % 256);
          nS++;
        }
      }
      oBitmap.UnlockBits(oBitmapData);

      return true;
    }

    /// <summary>
    /// Fades from black to the given RGB colour as nValue%255 goes from 0 to 254, and returns black
    /// from 500 up. For example, nValue 300 gives 45/255 of each channel.
    /// </summary>
    private Color GetColorRange(int nValue, int nColor)
    {
      if (nValue >= 500) return Color.Black;
      
      Color oColor = Color.FromArgb(nColor);
      
      int R1 = oColor.R, G1 = oColor.G, B1 = oColor.B;
      int R2 = 0, G2 = 0, B2 = 0;

      double d;

      d = ((double)(nValue % 255)) / 255;
      return Color.FromArgb((int)(R1 * d + R2 * (1 - d)), (int)(G1 * d + G2 * (1 - d)), (int)(B1 * d + B2 * (1 - d)));
    }

    private Color GetColorGray(int nValue)
    {
      if (nValue >= 500) return Color.Black;
      nValue = nValue % 255;
      return Color.FromArgb(nValue, nValue, nValue);
    }

    private Color GetColorHue(int nValue)
    {
      if (nValue >= 500) return Color.Black;
      
      // The product is computed in integers before conversion to double: nValue 100 gives
      // 17700/100 = 177 degrees.
      double h = (177 * nValue / 100) % 360, s = 100, v = 100;
      int r = 0, g = 0, b = 0;
      HSV2RGB(h, s, v, ref r, ref g, ref b);
      return Color.FromArgb(r, g, b);
    }

    /// <summary>
    /// Maps a palette value to the colour of a visible wavelength. Values 0 to 430 cover 350 to 780
    /// nm, and higher values are black.
    /// </summary>
    private Color GetColorWaveLength(int Wavelength)
    {
      // For example, value 90 becomes 440, which gives pure blue (0, 0, 255) at full factor.
      Wavelength += 350;

      double Gamma = 1;
      int IntensityMax = 255;
      double factor;
      double Red, Green, Blue;

      if ((Wavelength >= 350) && (Wavelength <= 439))
      {
        Red = -(Wavelength - 440d) / (440d - 350d);
        Green = 0d;
        Blue = 1d;
      }
      else if ((Wavelength >= 440) && (Wavelength <= 489))
      {
        Red = 0;
        Green = (Wavelength - 440d) / (490d - 440d);
        Blue = 1d;
      }
      else if ((Wavelength >= 490) && (Wavelength <= 509))
      {
        Red = 0d;
        Green = 1d;
        Blue = -(Wavelength - 510d) / (510d - 490d);
      }
      else if ((Wavelength >= 510) && (Wavelength <= 579))
      {
        Red = (Wavelength - 510d) / (580d - 510d);
        Green = 1d;
        Blue = 0;
      }
      else if ((Wavelength >= 580) && (Wavelength <= 644))
      {
        Red = 1d;
        Green = -(Wavelength - 645d) / (645d - 580d);
        Blue = 0d;
      }
      else if ((Wavelength >= 645) && (Wavelength <= 780))
      {
        Red = 1d;
        Green = 0;
        Blue = 0d;
      }
      else
      {
        Red = 0d;
        Green = 0d;
        Blue = 0d;
      }

      // Let the intensity fall off near the vision limits
      if ((Wavelength >= 350) && (Wavelength <= 419))
      {
        factor = 0.3 + 0.7 * (Wavelength - 350d) / (420d - 350d);
      }
      else if ((Wavelength >= 420) && (Wavelength <= 700))
      {
        factor = 1d;
      }
      else if ((Wavelength >= 701) && (Wavelength <= 780))
      {
        factor = 0.3 + 0.7 * (780d - Wavelength) / (780 - 700);
      }
      else factor = 0;

      // Don't want 0^x = 1 for x <> 0
      int R = factorAdjust(Red, factor, IntensityMax, Gamma);
      int G = factorAdjust(Green, factor, IntensityMax, Gamma);
      int B = factorAdjust(Blue, factor, IntensityMax, Gamma);
      return Color.FromArgb(R, G, B);
    }
   

    /// <summary>
    /// Scales a 0 to 1 channel by the fade factor and gamma up to 0 to IntensityMax, and rounds to
    /// the nearest integer.
    /// </summary>
    private int factorAdjust(double Color, double Factor, int IntensityMax, double Gamma)
    {
      if (Color == 0d) return 0;
      else return (int)Math.Round(IntensityMax * Math.Pow(Color * Factor, Gamma));
    }

    /// <summary>
    /// Takes h in degrees and s and v in percent, and writes r, g and b as 0 to 255. The six cases
    /// are the 60-degree sectors of the hue circle.
    /// </summary>
    private void HSV2RGB(double h, double s, double v, ref int r, ref int g, ref int b)
    {
      if (((float)s) == 0)   // grayscale
      {
        int x = (byte)(255 * (((float)v) / 100));
        r = x; g = x; b = x;
      }
      else
      {
        float sf = ((float)s) / 100;
        float vf = ((float)v) / 100;

        // Sector 0 to 5; the callers here keep h below 360, so 6 does not occur.
        byte i = (byte)(((float)h) / 60);

        // The smallest channel in every sector, set by the saturation.
        byte p = (byte)(255 * (1 - sf) * vf);
        switch (i)
        {
          case 0: r = (byte)(255 * vf); g = (byte)((255 * vf - p) * (((float)h) / 60) + p); b = p; break;
          case 1: r = (byte)((255 * vf - p) * (1 - ((((float)h) % 60) / 60)) + p); g = (byte)(255 * vf); b = p; break;
          case 2: r = p; g = (byte)(255 * vf); b = (byte)((255 * vf - p) * (((float)h) % 60) / 60 + p); break;
          case 3: r = p; g = (byte)((255 * vf - p) * (1 - ((((float)h) % 60) / 60)) + p); b = (byte)(255 * vf); break;
          case 4: r = (byte)((255 * vf - p) * (((float)h) % 60) / 60 + p); g = p; b = (byte)(255 * vf); break;
          case 5: r = (byte)(255 * vf); g = p; b = (byte)((255 * vf - p) * (1 - ((((float)h) % 60) / 60)) + p); break;
        }
      }
    }

  }

}
