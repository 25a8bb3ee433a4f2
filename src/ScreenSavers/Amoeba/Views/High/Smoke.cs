using System;
using MELSALIO.Classes.OpenGL;
using MELSALIO.ScreenSavers.Amoeba.Classes;

namespace MELSALIO.ScreenSavers.Amoeba.Views.High
{
	// Inside this namespace the bare names would be the namespace MELSALIO.ScreenSavers.Amoeba and
	// the class MELSALIO.ScreenSavers.Common.
	using Amoeba = MELSALIO.ScreenSavers.Amoeba.Classes.Amoeba;
	using Common = MELSALIO.ScreenSavers.Amoeba.Classes.Common;

	/// <summary>
	/// Four smoke particles side by side. A particle is alive while its nParticleDead flag is 0.
	/// </summary>
	public class ParticleGroup
	{
		public int[] nParticleDead = new int[4];
		/// <summary>Position, and the position before the last step, in world units.</summary>
		public float[,] fPosition = new float[4, 3];
		public float[,] fPositionPrev = new float[4, 3];
		/// <summary>Velocity in world units a second.</summary>
		public float[,] fSpeed = new float[4, 3];
		/// <summary>RGBA taken from the spark at emission.</summary>
		public float[,] fColor = new float[4, 4];
		/// <summary>Age in seconds.</summary>
		public float[] fTime = new float[4];
		/// <summary>The frame of the 8x8 smoke sheet the particle starts on.</summary>
		public int[] nFrame = new int[4];
	}

	/// <summary>
	/// The smoke of one amoeba. Particles leave the sparks towards the star (and a few leave the
	/// star itself), fall into the star under its gravity and are retired there or when they grow
	/// too old. They are drawn as textured quads with the amoeba seen from the origin.
	/// </summary>
	public class Smoke
	{
		//	Start Fields
		/// <summary>Seconds a particle lives at most.</summary>
		private const float c_fParticleLife = 3.0f;
		/// <summary>Half the side of a new particle's quad, in world units; it doubles with age.</summary>
		private const float c_fParticleSize = 60.0f;
		/// <summary>Frames of the smoke sheet shown a second.</summary>
		private const float c_fFramesPerSecond = 16.0f;
		/// <summary>The share of its colour that one particle adds at most, so that only dense smoke saturates.</summary>
		private const float c_fParticleGlow = 0.2f;

		public ParticleGroup[] arParticles = new ParticleGroup[Common.c_nParticlesCount / 4];
		/// <summary>The fraction of a particle due to be emitted, carried to the next Update.</summary>
		private float m_fEmit;
		//	End Fields

		//	Start Methods And Functions
		public Smoke()
		{
			for (int i = 0; i < arParticles.Length; i++)
			{
				arParticles[i] = new ParticleGroup();
			}
		}

		/// <summary>
		/// Moves the living particles one step of dTimeDelta, retires those that reach the star
		/// or outlive c_fParticleLife, and emits new ones into the slots that were dead before
		/// this step, so many that the whole pool turns over once a lifetime.
		/// </summary>
		public void Update(Amoeba oAmoeba)
		{
			float fDelta = (float)oAmoeba.dTimeDelta;
			float[] fStar = oAmoeba.Star.fPosition;

			m_fEmit += fDelta * Common.c_nParticlesCount / c_fParticleLife;
			int nEmit = (int)m_fEmit;
			m_fEmit -= nEmit;

			for (int i = 0; i < arParticles.Length; i++)
			{
				ParticleGroup oGroup = arParticles[i];
				for (int j = 0; j < 4; j++)
				{
					if (oGroup.nParticleDead[j] != 0)
					{
						if (nEmit > 0)
						{
							Emit(oAmoeba, oGroup, j);
							nEmit--;
						}
						continue;
					}

					float fDX = fStar[0] - oGroup.fPosition[j, 0];
					float fDY = fStar[1] - oGroup.fPosition[j, 1];
					float fDZ = fStar[2] - oGroup.fPosition[j, 2];
					// Gravity grows as the distance shrinks (G / d far out) and fades inside the
					// core of radius sqrt(c_fStreamSize).
					float fPull = Common.c_fGravity / (fDX * fDX + fDY * fDY + fDZ * fDZ + Common.c_fStreamSize);

					for (int k = 0; k < 3; k++)
					{
						oGroup.fPositionPrev[j, k] = oGroup.fPosition[j, k];
					}
					oGroup.fSpeed[j, 0] = (oGroup.fSpeed[j, 0] + fPull * fDX * fDelta) * oAmoeba.fSlowParticles;
					oGroup.fSpeed[j, 1] = (oGroup.fSpeed[j, 1] + fPull * fDY * fDelta) * oAmoeba.fSlowParticles;
					oGroup.fSpeed[j, 2] = (oGroup.fSpeed[j, 2] + fPull * fDZ * fDelta) * oAmoeba.fSlowParticles;
					for (int k = 0; k < 3; k++)
					{
						oGroup.fPosition[j, k] += oGroup.fSpeed[j, k] * fDelta;
					}
					oGroup.fTime[j] += fDelta;

					// A particle heading into the star that was nearer to it than this step's
					// length has fallen in.
					float fDistance = Common.VectorLength(Common.VectorLength(fDX, fDY), fDZ);
					float fStep = Common.VectorLength(Common.VectorLength(oGroup.fSpeed[j, 0], oGroup.fSpeed[j, 1]), oGroup.fSpeed[j, 2]) * fDelta;
					bool bHeadingIn = (fDX * oGroup.fSpeed[j, 0] + fDY * oGroup.fSpeed[j, 1] + fDZ * oGroup.fSpeed[j, 2]) > 0;
					if ((bHeadingIn && fDistance < fStep) || oGroup.fTime[j] > c_fParticleLife)
					{
						oGroup.nParticleDead[j] = 1;
					}
				}
			}
		}

		/// <summary>
		/// Starts a particle at a spark, streaming towards the star, or, once in 1 +
		/// c_fStreamBias times, at the star, thrown out in any direction. Either way it takes the
		/// colour of a spark and a random width of stream (fStreamWidth times the incohesion).
		/// </summary>
		private void Emit(Amoeba oAmoeba, ParticleGroup oGroup, int j)
		{
			float[] fStar = oAmoeba.Star.fPosition;
			float fSpread = oAmoeba.fStreamWidth * Common.c_fIncohesion;
			float[] fColor = { 1.0f, 1.0f, 1.0f, 1.0f };
			float[] fSource = fStar;
			float[] fDirection = new float[3];

			if (oAmoeba.nSparksCount > 0)
			{
				Spark oSpark = oAmoeba.Sparks[Common.RandomInt() % oAmoeba.nSparksCount];
				fColor = oSpark.fColor;
				if (Common.RandomFloat(0, 1 + Common.c_fStreamBias) < Common.c_fStreamBias)
				{
					fSource = oSpark.fPosition;
					float fLength = 0;
					for (int k = 0; k < 3; k++)
					{
						fDirection[k] = fStar[k] - fSource[k];
						fLength += fDirection[k] * fDirection[k];
					}
					fLength = (float)Math.Sqrt(fLength);
					for (int k = 0; k < 3; k++)
					{
						fDirection[k] = fLength > 0 ? Common.c_fStreamSpeed * fDirection[k] / fLength : 0;
					}
				}
			}
			if (fSource == fStar)
			{
				for (int k = 0; k < 3; k++)
				{
					fDirection[k] = Common.RandomBell(Common.c_fStreamSpeed);
				}
			}

			for (int k = 0; k < 3; k++)
			{
				oGroup.fPosition[j, k] = fSource[k];
				oGroup.fPositionPrev[j, k] = fSource[k];
				oGroup.fSpeed[j, k] = fDirection[k] + Common.RandomBell(fSpread);
			}
			for (int k = 0; k < 4; k++)
			{
				oGroup.fColor[j, k] = fColor[k];
			}
			oGroup.fTime[j] = 0;
			oGroup.nFrame[j] = Common.RandomInt() % 64;
			oGroup.nParticleDead[j] = 0;
		}

		/// <summary>
		/// Draws the living particles as quads in a view of fWidth by fHeight pixels (one unit a
		/// pixel). At the star's distance c_fSeraphDistance, the smaller side of the view spans
		/// c_fSeraphDistance world units. A quad trails from the particle towards its previous
		/// position, shows its frame of the smoke sheet, and fades in and out over its life.
		/// </summary>
		public void Draw(float fWidth, float fHeight, Amoeba oAmoeba, float fBrightness)
		{
			float fScale = Math.Min(fWidth, fHeight) / Common.c_fSeraphDistance;

			Imports.glBegin(Imports.GL_QUADS);
			for (int i = 0; i < arParticles.Length; i++)
			{
				ParticleGroup oGroup = arParticles[i];
				for (int j = 0; j < 4; j++)
				{
					// Nothing behind the eye can be projected.
					if (oGroup.nParticleDead[j] != 0 || oGroup.fPosition[j, 2] < 1 || oGroup.fPositionPrev[j, 2] < 1)
						continue;

					float fPerspective = fScale * Common.c_fSeraphDistance / oGroup.fPosition[j, 2];
					float fX = fWidth / 2 + oGroup.fPosition[j, 0] * fPerspective;
					float fY = fHeight / 2 + oGroup.fPosition[j, 1] * fPerspective;
					float fPerspectivePrev = fScale * Common.c_fSeraphDistance / oGroup.fPositionPrev[j, 2];
					float fXPrev = fWidth / 2 + oGroup.fPositionPrev[j, 0] * fPerspectivePrev;
					float fYPrev = fHeight / 2 + oGroup.fPositionPrev[j, 1] * fPerspectivePrev;

					float fLife = oGroup.fTime[j] / c_fParticleLife;
					float fSize = c_fParticleSize * (1 + fLife) * fPerspective;

					// The quad trails from the particle back towards its previous position, by
					// at most its own size, so that a slow frame does not stretch it across the
					// view.
					float fUX = fX - fXPrev;
					float fUY = fY - fYPrev;
					float fLength = (float)Math.Sqrt(fUX * fUX + fUY * fUY);
					if (fLength > 0)
					{
						fUX = fUX / fLength;
						fUY = fUY / fLength;
					}
					else
					{
						fUX = 1;
						fUY = 0;
					}
					float fTail = Math.Min(fLength, fSize);
					float fXTail = fX - fUX * fTail;
					float fYTail = fY - fUY * fTail;

					// Along the motion (U) and across it (V), each fSize long.
					fUX *= fSize;
					fUY *= fSize;
					float fVX = -fUY;
					float fVY = fUX;

					int nFrame = (oGroup.nFrame[j] + (int)(oGroup.fTime[j] * c_fFramesPerSecond)) % 64;
					float fS = (nFrame % 8) / 8.0f;
					float fT = (nFrame / 8) / 8.0f;

					// With additive blending the alpha scales what the particle adds; OpenGL would
					// clamp a colour scaled above 1, so the brightness goes there too.
					float fAlpha = c_fParticleGlow * fBrightness * oGroup.fColor[j, 3] * (float)Math.Sin(Math.PI * Math.Min(1, fLife));
					Imports.glColor4f(oGroup.fColor[j, 0], oGroup.fColor[j, 1], oGroup.fColor[j, 2], fAlpha);

					Imports.glTexCoord2f(fS, fT);
					Imports.glVertex3f(fXTail - fUX - fVX, fYTail - fUY - fVY, 0);
					Imports.glTexCoord2f(fS + 0.125f, fT);
					Imports.glVertex3f(fX + fUX - fVX, fY + fUY - fVY, 0);
					Imports.glTexCoord2f(fS + 0.125f, fT + 0.125f);
					Imports.glVertex3f(fX + fUX + fVX, fY + fUY + fVY, 0);
					Imports.glTexCoord2f(fS, fT + 0.125f);
					Imports.glVertex3f(fXTail - fUX + fVX, fYTail - fUY + fVY, 0);
				}
			}
			Imports.glEnd();
		}
		//	End Methods And Functions
	}
}
