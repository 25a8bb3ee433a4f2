using System;

namespace MELSALIO.ScreenSavers.Amoeba.Classes
{
	//	The Star Class
	//	The Star Class
	//	The Star Class
	public class Star
	{
		//	Start Fields
		public float[] fPosition = new float[3];
		double m_dPhase;
		float m_fRotationSpeed;
		//	End Fields

		//	Start Properties
		public float RotationSpeed
		{
			get
			{
				return m_fRotationSpeed;
			}
			set
			{
				m_fRotationSpeed = value;
			}
		}
		//	End Properties

		//	Start Methods And Functions
		public Star()
		{
			for (int iIndex = 0; iIndex < 3; iIndex++)
			{
				fPosition[iIndex] = Common.RandomFloat(-10000, 10000);
			}
			m_fRotationSpeed = Common.RandomFloat(0.4f, 0.9f);
			// Fixed per-star phase in [0, 10); 2π * 10 / 1800 is about 0.035 radians.
			m_dPhase = Common.RandomFloat(0, 10);
		}

		public void Update(Amoeba oAmoeba)
		{
			// With a speed of 0.5 this gives about 0.0023 radians per unit of dTimeCurrent.
			float fSpeed = (float)(3.0 * Math.PI / 2048.0) * m_fRotationSpeed;
			double dTime = oAmoeba.dTimeCurrent * fSpeed;

			float fJitter = (float)(Math.Cos(7 * oAmoeba.dTimeCurrent * fSpeed) + Math.Cos(3 * oAmoeba.dTimeCurrent * fSpeed) + Math.Cos(13 * oAmoeba.dTimeCurrent * fSpeed));
			// Three cosines sum to [-3, 3], so the jitter ends up in [0.25, 1.25].
			fJitter /= 6;
			fJitter += (float)(0.75);

			double dPhase = (2 * Math.PI * m_dPhase) / Common.c_dPhaseMaximum;

			// Positions are rebuilt from time alone, so the random start values are overwritten
			// here.
			fPosition[0] = 250 * fJitter * (float)Math.Cos(11 * (dPhase + 3 * dTime));
			fPosition[1] = 250 * fJitter * (float)Math.Sin(12 * (dPhase + 4 * dTime));
			fPosition[2] = 250 * (float)Math.Cos(23 * (dPhase + 12 * dTime));

			double fRotate = dTime * 0.501 + 5.01 * m_dPhase / Common.c_dPhaseMaximum;

			double fCosRot = Math.Cos(fRotate);
			double fSinRot = Math.Sin(fRotate);

			// Rotates about Z, then Y, then X by one angle. The c_fSeraphDistance offset moves the
			// path away from the origin along Z.
			double dX = fPosition[0] * fCosRot - fPosition[1] * fSinRot;
			double dY1 = fPosition[1] * fCosRot + fPosition[0] * fSinRot;
			double dZ = fPosition[2];
			double dX1 = dX * fCosRot - dZ * fSinRot;
			double dY = dY1;
			double dZ1 = dZ * fCosRot + dX * fSinRot;
			double dX2 = dX1;
			double dY2 = dY * fCosRot - dZ1 * fSinRot;
			double dZ2 = dZ1 * fCosRot + dY * fSinRot + Common.c_fSeraphDistance;

			// A second, faster turn about Z.
			fRotate = dTime * 2.501 + 85.01 * m_dPhase / Common.c_dPhaseMaximum;

			fCosRot = Math.Cos(fRotate);
			fSinRot = Math.Sin(fRotate);

			double dX3 = dX2 * fCosRot - dY2 * fSinRot;
			double dY3 = dY2 * fCosRot + dX2 * fSinRot;
			double dZ3 = dZ2;

			fPosition[0] = (float)dX3;
			fPosition[1] = (float)dY3;
			fPosition[2] = (float)dZ3;

		}
		//	End Methods And Functions
	}
}
