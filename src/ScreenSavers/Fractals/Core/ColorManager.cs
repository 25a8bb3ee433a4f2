/*
 * Turns an integer into a Color using one of four static schemes: a fade from black toward a given
 * colour, a gray ramp, a fully saturated hue wheel, and an approximate visible-spectrum colour.
 * The first three return black for any value of 500 or more and otherwise cycle as the value
 * grows. The spectrum scheme instead offsets the value into a wavelength in nanometres. The hue
 * and spectrum schemes hand the per-channel arithmetic to the private helpers HSV2RGB and
 * factorAdjust.
 */
using System;
using System.Drawing;

namespace MELSALIO.ScreenSavers.Fractals.Core
{
	public class ColorManager
	{
		// ****************************************************************
		public static Color GetColorRange(int nValue, int nColor)
		{
			if(nValue >= 500)
				return Color.Black;

			Color		color = Color.FromArgb(nColor);
			int			r = color.R;
			int			g = color.G;
			int			b = color.B;
			// r2, g2 and b2 are the other end of the blend and stay zero, so the result fades from
			// black up to the given colour.
			int			r2 = 0;
			int			g2 = 0;
			int			b2 = 0;

			// The blend weight repeats every 255 steps. For example, nValue 100 gives 100/255 ≈
			// 0.39, so a red channel of 200 becomes 78. nValue 255 wraps to 0 and gives black.
			double		dColor2 = (nValue % 255) / 255.0;
			double		dColor1 = 1.0 - dColor2;

			int			r_1 = (int)(r * dColor2 + r2 * dColor1);
			int			g_1 = (int)(g * dColor2 + g2 * dColor1);
			int			b_1 = (int)(b * dColor2 + b2 * dColor1);

			return Color.FromArgb(r_1, g_1, b_1);
		}

		// ****************************************************************
		public static Color GetColorGray(int nValue)
		{
			if(nValue >= 500)
				return Color.Black;

			// The gray level cycles through 0..254, and nValue 255 drops back to black.
			return Color.FromArgb(nValue % 255, nValue % 255, nValue % 255);
		}

		// ****************************************************************
		public static Color GetColorHue(int nValue)
		{
			double		dHue;
			double		dSaturation;
			double		dValue;
			int			r;
			int			g;
			int			b;

			if(nValue >= 500)
				return Color.Black;

			// получим hue
			dHue = ((nValue * 177 / 100) % 360);
			// The hue above uses integer arithmetic, about 1.77 degrees per step, wrapped to
			// 0..359. For example, nValue 100 gives 177 degrees, which lands in sector 2 of
			// HSV2RGB and becomes (0, 255, 242). Full saturation and value keep every colour at
			// maximum brightness.
			dSaturation = 100;
			dValue = 100;

			r = 0;
			g = 0;
			b = 0;

			HSV2RGB(dHue, dSaturation, dValue, ref r, ref g, ref b);

			return Color.FromArgb(r, g, b);
		}

		// ****************************************************************
		public static Color GetColorWaveLength(int Wavelength)
		{
			// Input 0 maps to 350 nm. Inputs above 430 pass 780 nm and come out black, and so do
			// negative inputs.
			Wavelength = Wavelength + 350;

			double Gamma = 1.00;
			int IntensityMax = 255;
			double factor;
			double Red, Green, Blue;

			// Each band ramps one channel linearly between fixed wavelengths. For example, input
			// 150 is 500 nm, giving Red 0, Green 1 and Blue 0.5, which factorAdjust turns into (0,
			// 255, 128).
			if ((Wavelength >= 350) && (Wavelength <= 439))
			{
				Red = -(Wavelength - 440.0) / (440.0 - 350.0);
				Green = 0.0;
				Blue = 1.0;
			}
			else if ((Wavelength >= 440) && (Wavelength <= 489))
			{
				Red = 0.0;
				Green = (Wavelength - 440.0) / (490.0 - 440.0);
				Blue = 1.0;
			}
			else if ((Wavelength >= 490) && (Wavelength <= 509))
			{
				Red = 0.0;
				Green = 1.0;
				Blue = -(Wavelength - 510.0) / (510.0 - 490.0);
			}
			else if ((Wavelength >= 510) && (Wavelength <= 579))
			{
				Red = (Wavelength - 510.0) / (580.0 - 510.0);
				Green = 1.0;
				Blue = 0.0;
			}
			else if ((Wavelength >= 580) && (Wavelength <= 644))
			{
				Red = 1.0;
				Green = -(Wavelength - 645.0) / (645.0 - 580.0);
				Blue = 0.0;
			}
			else if ((Wavelength >= 645) && (Wavelength <= 780))
			{
				Red = 1.0;
				Green = 0.0;
				Blue = 0.0;
			}
			else
			{
				Red = 0.0;
				Green = 0.0;
				Blue = 0.0;
			};

			// Let the intensity fall off near the vision limits

			if ((Wavelength >= 350) && (Wavelength <= 419))
			{
				// Brightness falls from 1 to 0.3 going from 420 down to 350 nm and from 700 up to
				// 780 nm, which dims both ends of the spectrum.
				factor = 0.3 + 0.7 * (Wavelength - 350.0) / (420.0 - 350.0);
			}
			else if ((Wavelength >= 420) && (Wavelength <= 700))
			{
				factor = 1.0;
			}
			else if ((Wavelength >= 701) && (Wavelength <= 780))
			{
				factor = 0.3 + 0.7 * (780.0 - Wavelength) / (780.0 - 700.0);
			}
			else
			{
				factor = 0.0;
			};

			// Don't want 0^x = 1 for x <> 0

			int r = factorAdjust(Red, factor, IntensityMax, Gamma);
			int g = factorAdjust(Green, factor, IntensityMax, Gamma);
			int b = factorAdjust(Blue, factor, IntensityMax, Gamma);

			return Color.FromArgb(r, g, b);
		}

		// ****************************************************************
		private static int factorAdjust(double Color, double Factor, int IntensityMax, double Gamma)
		{
			// A zero channel returns 0 without calling Math.Pow. Any other channel is multiplied
			// by the falloff factor, raised to Gamma, scaled to IntensityMax and rounded.
			if (Color == 0.0)
				return 0;
			else
				return (int)Math.Round(IntensityMax * Math.Pow(Color * Factor, Gamma));
		}

		// ****************************************************************
		private static void HSV2RGB(double h, double s, double v, ref int r, ref int g, ref int b)
		{
			// s and v arrive as percentages from 0 to 100 and are turned into fractions here.
			double S = (float)s / (float) 100;
			double V = (float)v / (float) 100;

			if ((float)s == (float)0) {
				// если насыщенность равна нулю, цвет должен стать серым
				int rgb = (Byte)(255*V);
				r = b = g = rgb;
				return;
			} 

			// v1 is the lowest channel, 255·V·(1−S). With full saturation it is 0.
			int v1 = (Byte)(255 * V * (1-S));//p тон

			// The hue is split into six 60-degree sectors. In each sector one channel sits at the
			// top, one stays at v1, and the third ramps between them according to the position
			// within the sector. A hue of 360 or more matches no case and leaves r, g and b as
			// they were passed in.
			switch ((Byte)((float)h / 60)) {
				case 0:
					r = (Byte)(255 * V);
					g = (Byte)((255 * V - v1) * (h / 60.0) + v1);
					b = v1;
					break;
				case 1:
					r = (Byte)((255 * V - v1) * (1 - ((h % 60)) / 60f) + v1);
					g = (Byte)(255 * V);
					b = v1;
					break;
				case 2:
					r = v1;
					g = (Byte)(255 * V);
					b = (Byte)((255 * V - v1) * (((h % 60)) / 60f) + v1);
					break;
				case 3: 
					r = v1;
					g = (Byte)((255 * V - v1) * (1 - (h % 60) / (float)60) + v1);
					b = (Byte)(255 * V);
					break;
				case 4: 
					r = (Byte)((255 * V - v1) * ((h % 60) / (float)60) + v1);
					g = v1;
					b = (Byte)(255 * V);
					break;
				case 5:
					r = (Byte)(255 * V);
					g = v1;
					b = (Byte)((255 * V - v1) * (1 - (h % 60) / (float)60) + v1);
					break;
			}
		}
	}
}
