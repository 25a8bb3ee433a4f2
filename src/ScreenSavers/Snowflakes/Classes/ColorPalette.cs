/*
 * A color gradient built from ordered stops, each holding a position and two colors, that returns
 * a blended color pair for any point from 0 to 1. Get clamps its input and maps it onto the span
 * from the first stop to the last. It then asks ColorValues.Find for the stops on either side and
 * interpolates every color channel linearly between them. CreateDaylight and CreateColor each
 * replace the whole stop list, and the constructor starts with the daylight set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace MELSALIO.ScreenSavers.Snowflakes.Classes
{
    public class ColorPalette
    {
        #region Variables ..........
        private ColorValues m_oValues = new ColorValues();
        #endregion


        #region Constructor - Destructor ..........
        public ColorPalette()
        {
            CreateDaylight();
        }
        #endregion


        #region Functions ..........

        /// <summary>
        /// Seven stops from 0.0 to 1.0, added in the ascending order that Find relies on. The stops
        /// at 0.0, 0.3 and 1.0 share one pair, so the span up to 0.3 stays constant and the end
        /// matches the start.
        /// </summary>
        public void CreateDaylight()
        {
            m_oValues.Clear();

            m_oValues.Add(0.0d, Color.FromArgb(0xff, 0x00, 0x00, 0x00), Color.FromArgb(0xff, 0x00, 0x00, 0x40));
            m_oValues.Add(0.3d, Color.FromArgb(0xff, 0x00, 0x00, 0x00), Color.FromArgb(0xff, 0x00, 0x00, 0x40));

            m_oValues.Add(0.4d, Color.FromArgb(0xff, 0x00, 0x04, 0xff), Color.FromArgb(0xff, 0xff, 0x37, 0x00));
            m_oValues.Add(0.5d, Color.FromArgb(0xff, 0x00, 0x04, 0xff), Color.FromArgb(0xff, 0xd6, 0xea, 0xff));

            m_oValues.Add(0.8d, Color.FromArgb(0xff, 0x00, 0x00, 0xa8), Color.FromArgb(0xff, 0x64, 0xa0, 0xff));
            m_oValues.Add(0.9d, Color.FromArgb(0xff, 0x00, 0x00, 0x00), Color.FromArgb(0xff, 0xff, 0x50, 0x00));

            m_oValues.Add(1.0d, Color.FromArgb(0xff, 0x00, 0x00, 0x00), Color.FromArgb(0xff, 0x00, 0x00, 0x40));
        }

        /// <summary>
        /// Two stops holding the same colors, so every position blends that pair with itself.
        /// </summary>
        public void CreateColor(Color oColorTop, Color oColorBottom)
        {
            m_oValues.Clear();

            m_oValues.Add(0.0d, oColorTop, oColorBottom);
            m_oValues.Add(1.0d, oColorTop, oColorBottom);
        }

        /// <summary>
        /// Returns null when there are no stops. For the daylight set, Get(0.45) maps to 0.45 and
        /// Find returns the stops at 0.4 and 0.5. The fraction 0.05 / 0.1 = 0.5 then makes each
        /// channel the mean of the two stops, truncated.
        /// </summary>
        public ColorValue Get(double dValue)
        {
            if (m_oValues.Count < 1)
            {
                return null;
            }

            dValue = Math.Min(Math.Max(dValue, 0), 1);

            double dValueT = m_oValues.ValueFirst + m_oValues.ValueRange * dValue;

            int nIndex1 = 0;
            int nIndex2 = 0;

            m_oValues.Find(dValueT, out nIndex1, out nIndex2);

            // An input landing exactly on a stop returns that stored ColorValue itself rather than
            // a new blended one.
            if (nIndex1 == nIndex2)
            {
                return m_oValues[nIndex1];
            }

            // The 0.0001 floor keeps two stops at the same position from causing a division by
            // zero.
            double dDeltaMax = Math.Max(1.0E-4, m_oValues[nIndex2].Value - m_oValues[nIndex1].Value);
            double dDelta = dValueT - m_oValues[nIndex1].Value;

            return new ColorValue(dDelta / dDeltaMax, m_oValues[nIndex1], m_oValues[nIndex2]);
        }
        #endregion



        #region Variables ..........
        /// <summary>
        /// A position plus a list of colors; this palette stores two colors per stop, the top and
        /// bottom pair passed to CreateColor.
        /// </summary>
        public class ColorValue
        {
            #region Variables ..........
            private double m_dValue;
            private List<Color> m_arrColors = new List<Color>();
            #endregion


            #region Properties ..........
            public double Value
            {
                get
                {
                    return m_dValue;
                }
            }

            public List<Color> Colors
            {
                get
                {
                    return m_arrColors;
                }
            }
            #endregion


            #region Constructor - Destructor ..........
            /// <summary>
            /// Blends two stops channel by channel with the weights 1 - dDelta and dDelta, over as
            /// many colors as the shorter list holds; the int cast truncates each result. Value is
            /// set to the fraction dDelta, not to a palette position.
            /// </summary>
            public ColorValue(double dDelta, ColorValue oValue1, ColorValue oValue2)
            {
                m_dValue = dDelta;

                double d1 = 1.0 - dDelta;
                double d2 = dDelta;

                int nCount = Math.Min(oValue1.Colors.Count, oValue2.Colors.Count);

                for (int nIndex = 0; nIndex < nCount; nIndex++)
                {
                    double dA = oValue1.Colors[nIndex].A * d1 + oValue2.Colors[nIndex].A * d2;
                    double dR = oValue1.Colors[nIndex].R * d1 + oValue2.Colors[nIndex].R * d2;
                    double dG = oValue1.Colors[nIndex].G * d1 + oValue2.Colors[nIndex].G * d2;
                    double dB = oValue1.Colors[nIndex].B * d1 + oValue2.Colors[nIndex].B * d2;

                    m_arrColors.Add(Color.FromArgb((int)dA, (int)dR, (int)dG, (int)dB));
                }
            }

            public ColorValue(double dValue, Color oColor)
            {
                Create(dValue, oColor);
            }

            public ColorValue(double dValue, Color oColor1, Color oColor2)
            {
                Create(dValue, oColor1, oColor2);
            }
            #endregion


            #region Functions ..........
            public void Create(double dValue, Color oColor)
            {
                m_dValue = dValue;

                m_arrColors.Clear();
                m_arrColors.Add(oColor);
            }

            public void Create(double dValue, Color oColor1, Color oColor2)
            {
                m_dValue = dValue;

                m_arrColors.Clear();
                m_arrColors.Add(oColor1);
                m_arrColors.Add(oColor2);
            }
            #endregion
        }

        /// <summary>
        /// The stop list in insertion order; Find and ValueRange rely on the positions being
        /// ascending. ValueFirst, ValueLast and ValueRange return 0 when the list is empty.
        /// </summary>
        private class ColorValues : List<ColorValue>
        {
            #region Properties ..........
            public double ValueFirst
            {
                get
                {
                    if (Count < 1)
                    {
                        return 0;
                    }

                    return this[0].Value;
                }
            }

            public double ValueLast
            {
                get
                {
                    if (Count < 1)
                    {
                        return 0;
                    }

                    return this[Count - 1].Value;
                }
            }

            public double ValueRange
            {
                get
                {
                    if (Count < 1)
                    {
                        return 0;
                    }

                    return this[Count - 1].Value - this[0].Value;
                }
            }
            #endregion

            public void Add(double dValue, Color oColor1, Color oColor2)
            {
                Add(new ColorValue(dValue, oColor1, oColor2));
            }

            /// <summary>
            /// Scans down from the end for the last stop at or below dValue, and up from the start
            /// for the first stop at or above it, clamping both indexes to the list bounds. The two
            /// indexes match only when dValue equals a stop's position or lies outside the range.
            /// It needs at least one stop, which Get checks before calling it.
            /// </summary>
            public void Find(double dValue, out int nIndexPrev, out int nIndexNext)
            {
                nIndexPrev = Count - 1;

                while (dValue < this[nIndexPrev].Value)
                {
                    nIndexPrev--;

                    if (nIndexPrev < 0)
                    {
                        nIndexPrev = 0;

                        break;
                    }
                }

                nIndexNext = 0;

                while (dValue > this[nIndexNext].Value)
                {
                    nIndexNext++;

                    if (nIndexNext > Count - 1)
                    {
                        nIndexNext = Count - 1;

                        break;
                    }
                }
            }
        }
        #endregion
    }
}
