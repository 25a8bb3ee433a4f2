/*
 * Holds shared tuning constants for the Amoeba screen saver, a random source used by all of its
 * helpers, and two numeric helpers: a bell-shaped random value and a fast approximation of a 2D
 * vector's length.
 */
using System;

namespace MELSALIO.ScreenSavers.Amoeba.Classes
{
    public class Common
    {
        public const int c_nParticlesCount = 1600 + 2000;
        public const int c_nSparksCount = 64;
        public const int c_nAnglesCount = 16384;

        public const double c_dPhaseMaximum = 30 * 60;

        public const float c_fGravity = 1500000;
        public const float c_fIncohesion = 0.07f;
        public const float c_fColorIncoherence = 0.15f;

        public const float c_fStreamSpeed = 450;
        public const float c_fFieldCoherence = 0.0f;
        public const float c_fFieldSpeed = 12;

        public const float c_fSeraphDistance = 2000;
        public const float c_fStreamSize = 25000;
        public const float c_fFieldRange = 1000;
        public const float c_fStreamBias = 7;



        #region Variables ..........
        private static Random m_oRandom = new Random();
        #endregion


        #region Functions ..........
        public static int RandomInt()
        {
            return m_oRandom.Next();
        }

        public static float RandomFloat(float fMin, float fMax)
        {
            return (float)(fMin + ((fMax - fMin) * m_oRandom.NextDouble()));
        }

        /// <summary>
        /// Sums three uniform draws, which gives 0 to just under 3, divides by 1.5 and subtracts
        /// the result from 1. The value lands in (-scale, scale] and clusters near 0; for example,
        /// draws of 0.5, 0.5 and 0.5 give 1 - 1 = 0.
        /// </summary>
        public static float RandomBell(double scale)
        {
            return (float)(scale * (1 - (m_oRandom.NextDouble() + m_oRandom.NextDouble() + m_oRandom.NextDouble()) / 1.5));
        }

        /// <summary>
        /// Approximates sqrt(x² + y²) without a square root as |x| + |y| minus 0.6875 times the
        /// smaller magnitude; for (3, 4) it returns 7 - 2.0625 = 4.9375 against the exact 5.
        /// </summary>
        public static float VectorLength(float x, float y)
        {
            x = x < 0 ? -x : x;
            y = y < 0 ? -y : y;

            float small = x < y ? x : y;

            return x + y - 0.5f * small - 0.25f * small + 0.0625f * small;
        }
        #endregion
    }
}
