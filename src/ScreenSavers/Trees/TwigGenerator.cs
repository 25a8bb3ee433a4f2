using System;
using System.Linq;

namespace MELSALIO.ScreenSavers.Trees
{
    /// <summary>Twig generator.</summary>
    public class TwigGenerator
    {
        private System.Random m_oRandom = new System.Random();

        /// <summary>Minimum twig count.</summary>
        public int MinCount
        {
            get { return m_nMinCount; }
            set { m_nMinCount = value; }
        }
        private int m_nMinCount = 2;

        /// <summary>Maximum twig count.</summary>
        public int MaxCount
        {
            get { return m_nMaxCount; }
            set { m_nMaxCount = value; }
        }
        private int m_nMaxCount = 4;

        /// <summary>Maximum range of angle between brach and twigs in radial.</summary>
        public double AngleMaxRange
        {
            get { return m_dAngleMaxRange; }
            set { m_dAngleMaxRange = value; }
        }
        private double m_dAngleMaxRange = Math.PI / 3;

        /// <summary>Maximum offset of angle between brach and twigs in radial.</summary>
        public double AngleMaxOffset
        {
            get { return m_dAngleMaxOffset; }
            set { m_dAngleMaxOffset = value; }
        }
        private double m_dAngleMaxOffset = Math.PI / 100;

        /// <summary>Minimum width difference.</summary>
        public double WidthMinDelta
        {
            get { return m_dWidthMinDelta; }
            set { m_dWidthMinDelta = value; }
        }
        private double m_dWidthMinDelta = 0.5;

        /// <summary>Maximum width difference.</summary>
        public double WidthMaxDelta
        {
            get { return m_dWidthMaxDelta; }
            set { m_dWidthMaxDelta = value; }
        }
        private double m_dWidthMaxDelta = 0.7;

        /// <summary>Minimum longer difference according to width value.</summary>
        public double LengthMinDelta
        {
            get { return m_dLengthMinDelta; }
            set { m_dLengthMinDelta = value; }
        }
        private double m_dLengthMinDelta;

        /// <summary>Maximum longer difference according to width value.</summary>
        public double LengthMaxDelta
        {
            get { return m_dLengthMaxDelta; }
            set { m_dLengthMaxDelta = value; }
        }
        private double m_dLengthMaxDelta = 0.5;

        /// <summary>
        /// Full twig length is 15 times its width.
        /// </summary>
        private double m_dWidthToLength = 15;

        /// <summary>Get radnomly child count.</summary>
        /// <returns>Return child count.</returns>
        public int GetChildCount()
        {
            if (m_nMinCount == m_nMaxCount)
                return m_nMinCount;
            // NextDouble is below 1 and the cast truncates, so MaxCount itself is never returned
            // unless it equals MinCount. With 2 and 4 the result is 2 or 3.
            return (int)(m_nMinCount + (m_nMaxCount - m_nMinCount) * m_oRandom.NextDouble());
        }

        /// <summary>Set angle between branch and twig</summary>
        /// <returns>Return angle between branch and twig.</returns>
        public double GetAngleRange()
        {
            // The range varies by up to ±3% of AngleMaxRange. For π/3 (about 1.047) this gives
            // about 1.016 to 1.078.
            return m_dAngleMaxRange * (1 + 0.06 * (m_oRandom.NextDouble() - 0.5));
        }

        /// <summary>Get angle offset between branch and twig</summary>
        /// <returns>Return angle between branch and twig.</returns>
        public double GetAngleOffset()
        {
            // The result is uniform from 0 up to, but not including, AngleMaxOffset.
            return m_dAngleMaxOffset * m_oRandom.NextDouble();
        }

        /// <summary>Get angle between previous and current twig.</summary>
        /// <param name="dAngle">Previous angle.</param>
        /// <returns>Return current angle.</returns>
        public double GetAngle(double dAngle)
        {
            // The previous angle is shifted by up to ±π/20, which is 9 degrees.
            return dAngle + (Math.PI / 10) * (m_oRandom.NextDouble() - 0.5);
        }

        /// <summary>Get longer (lenght) of twig.</summary>
        /// <param name="dLength">Previous longer.</param>
        /// <param name="dWidth">Previous width.</param>
        /// <returns>Return current longer.</returns>
        public double GetLength(double dLength, double dWidth)
        {
            double dWidthToLength = dWidth * m_dWidthToLength;
            double dLengthDelta = m_dLengthMinDelta + (m_dLengthMaxDelta - m_dLengthMinDelta) *
                m_oRandom.NextDouble();
            // With the default deltas of 0 to 0.5, width 2 gives a length between 15 and 30.
            double dNewLength = dWidthToLength * (1 - dLengthDelta);
            // This caps the length at 15 × width. The cap only takes effect when the chosen delta
            // is negative.
            return Math.Min(dNewLength, m_dWidthToLength * dWidth);
        }

        /// <summary>Get width od branch.</summary>
        /// <param name="dWidth">Previous width.</param>
        /// <returns>Return current width.</returns>
        public double GetWidth(double dWidth)
        {
            double dDelta = m_dWidthMinDelta + (m_dWidthMaxDelta - m_dWidthMinDelta) *
                m_oRandom.NextDouble();
            // Width drops by 0.5 to 0.7 per call, so 3 becomes 2.3 to 2.5. Nothing here keeps the
            // result above zero.
            return dWidth - dDelta;
        }
    }

}
