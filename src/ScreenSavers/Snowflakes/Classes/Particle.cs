/*
 * Plain data holder for a single particle: its position, size, horizontal and vertical speed, and
 * the brush it is drawn with. Particles is an untyped-in-name list of these with no members of its
 * own.
 */
using System.Drawing;

namespace MELSALIO.ScreenSavers.Snowflakes.Classes
{
    public class Particle
    {
        // Members
        private double m_dX;
        private double m_dY;
        /// <summary>
        /// Size and vertical speed start at 1, while the position and the horizontal speed start at
        /// 0.
        /// </summary>
        private double m_dSize = 1;
        private double m_dSpeedY = 1;
        private double m_dSpeedX;
        /// <summary>
        /// The brush is null until a caller assigns one.
        /// </summary>
        private Brush m_oBrush;

        // Properties
        public double X
        {
            get
            {
                return m_dX;
            }
            set
            {
                m_dX = value;
            }
        }

        public double Y
        {
            get
            {
                return m_dY;
            }
            set
            {
                m_dY = value;
            }
        }

        public double Size
        {
            get
            {
                return m_dSize;
            }
            set
            {
                m_dSize = value;
            }
        }

        public double SpeedY
        {
            get
            {
                return m_dSpeedY;
            }
            set
            {
                m_dSpeedY = value;
            }
        }

        public double SpeedX
        {
            get
            {
                return m_dSpeedX;
            }
            set
            {
                m_dSpeedX = value;
            }
        }

        public Brush Brush
        {
            get
            {
                return m_oBrush;
            }
            set
            {
                m_oBrush = value;
            }
        }
    }

    public class Particles : System.Collections.Generic.List<Particle>
    {

    }
}
