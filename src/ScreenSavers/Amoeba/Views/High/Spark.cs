using System;
using MELSALIO.ScreenSavers.Amoeba.Classes;

namespace MELSALIO.ScreenSavers.Amoeba.Views.High
{
	// Inside this namespace the bare names would be the namespace MELSALIO.ScreenSavers.Amoeba and
	// the class MELSALIO.ScreenSavers.Common.
	using Amoeba = MELSALIO.ScreenSavers.Amoeba.Classes.Amoeba;
	using Common = MELSALIO.ScreenSavers.Amoeba.Classes.Common;

	/// <summary>
	/// One end of an amoeba's stream. It wanders around the star on a path given by the amoeba's
	/// time and its own Phase, and takes a colour from the amoeba's ColorMode. Smoke
	/// emits particles from it.
	/// </summary>
	public class Spark
	{
		//	Start Fields
		public float[] fPosition = new float[3];
		/// <summary>RGBA. Scene resets it to white before each Update.</summary>
		public float[] fColor = new float[4];
		private double m_dPhase;
		//	End Fields

		//	Start Properties
		/// <summary>
		/// The spark's phase on the field, kept in [0, Common.c_dPhaseMaximum): a larger value
		/// wraps around.
		/// </summary>
		public double Phase
		{
			get
			{
				return m_dPhase;
			}
			set
			{
				m_dPhase = value % Common.c_dPhaseMaximum;
			}
		}
		//	End Properties

		//	Start Methods And Functions
		public Spark()
		{
			for (int iIndex = 0; iIndex < 4; iIndex++)
			{
				fColor[iIndex] = 1.0f;
			}
		}

		public void Update(Amoeba oAmoeba)
		{
			// The phase as an angle; with a field coherence of 1 all sparks would share one path.
			double dPhase = (2 * Math.PI * m_dPhase * (1 - Common.c_fFieldCoherence)) / Common.c_dPhaseMaximum;
			// The field turns once every c_dPhaseMaximum / c_fFieldSpeed seconds (150 s).
			double dAngle = (2 * Math.PI * oAmoeba.dTimeCurrent * Common.c_fFieldSpeed) / Common.c_dPhaseMaximum;

			// A knot of cosines within c_fFieldRange of the star, flatter in depth.
			float[] fStar = oAmoeba.Star.fPosition;
			fPosition[0] = fStar[0] + Common.c_fFieldRange * 0.5f * (float)(Math.Cos(7 * dAngle + dPhase) + Math.Cos(3 * dAngle + 2 * dPhase));
			fPosition[1] = fStar[1] + Common.c_fFieldRange * 0.5f * (float)(Math.Sin(5 * dAngle + dPhase) + Math.Sin(2 * dAngle + 3 * dPhase));
			fPosition[2] = fStar[2] + Common.c_fFieldRange * 0.5f * (float)Math.Cos(4 * dAngle + 5 * dPhase);

			// Hues count in sixths of the colour wheel: 0 red, 1 yellow, 2 green, 3 cyan, 4 blue,
			// 5 magenta. Each spark strays from the mode's hue by up to c_fColorIncoherence.
			double dStray = Common.c_fColorIncoherence * Math.Sin(dPhase);
			double dCycle = 6 * oAmoeba.dTimeCurrent * Common.c_fFieldSpeed / Common.c_dPhaseMaximum;
			double dSpread = 6 * m_dPhase / Common.c_dPhaseMaximum;

			switch (oAmoeba.ColorMode)
			{
				case ColorModes.Red:         SetHue(0 + dStray); break;
				case ColorModes.Yellow:      SetHue(1 + dStray); break;
				case ColorModes.Green:       SetHue(2 + dStray); break;
				case ColorModes.Cyan:        SetHue(3 + dStray); break;
				case ColorModes.Blue:        SetHue(4 + dStray); break;
				case ColorModes.Magenta:     SetHue(5 + dStray); break;
				// All sparks together round the wheel, once in 150 s or ten times as fast.
				case ColorModes.SlowCycling: SetHue(dCycle + dStray); break;
				case ColorModes.Cycling:     SetHue(10 * dCycle + dStray); break;
				// Each spark its own hue, all of them turning slowly.
				case ColorModes.Tiedye:      SetHue(dSpread + dCycle); break;
				// Each spark its own fixed hue, spread over the wheel.
				case ColorModes.Rainbow:     SetHue(dSpread); break;
				// Each spark one of the six pure colours.
				case ColorModes.MultiColor:  SetHue(Math.Floor(dSpread)); break;
				// A faint grey smoke.
				case ColorModes.Dark:
					fColor[0] = Common.c_fColorIncoherence;
					fColor[1] = Common.c_fColorIncoherence;
					fColor[2] = Common.c_fColorIncoherence;
					break;
				// White keeps the colour Scene set.
			}
		}

		/// <summary>
		/// Sets the full-brightness, fully saturated colour of a hue in sixths of the wheel.
		/// </summary>
		private void SetHue(double dHue)
		{
			dHue = dHue % 6;
			if (dHue < 0)
				dHue += 6;
			int nSector = (int)dHue;
			float fRise = (float)(dHue - nSector);
			float fFall = 1 - fRise;

			float fRed, fGreen, fBlue;
			switch (nSector)
			{
				case 0:  fRed = 1;     fGreen = fRise; fBlue = 0;     break;
				case 1:  fRed = fFall; fGreen = 1;     fBlue = 0;     break;
				case 2:  fRed = 0;     fGreen = 1;     fBlue = fRise; break;
				case 3:  fRed = 0;     fGreen = fFall; fBlue = 1;     break;
				case 4:  fRed = fRise; fGreen = 0;     fBlue = 1;     break;
				default: fRed = 1;     fGreen = 0;     fBlue = fFall; break;
			}
			fColor[0] = fRed;
			fColor[1] = fGreen;
			fColor[2] = fBlue;
		}
		//	End Methods And Functions
	}
}
