/*
 * Axis-aligned bounds in plane coordinates, with width, height and centre derived from the four
 * edges. No edge order is enforced, so Width is negative when Right < Left, and likewise for
 * Height.
 */
namespace MELSALIO.ScreenSavers.Fractals.Core
{
	public class Rectangle
	{
		private double m_dLeft;
		private double m_dRight;
		private double m_dTop;
		private double m_dBottom;

		public double Left { get { return m_dLeft; } set { m_dLeft = value; } }
		public double Top { get { return m_dTop; } set { m_dTop = value; } }
		public double Right { get { return m_dRight; } set { m_dRight = value; } }
		public double Bottom { get { return m_dBottom; } set { m_dBottom = value; } }

		public double Width { get { return this.m_dRight - this.m_dLeft; } }
		public double Height { get { return this.m_dBottom - this.m_dTop; } }

		public double CenterX { get { return 0.5 * (this.m_dLeft + this.m_dRight); } }
		public double CenterY { get { return 0.5 * (this.m_dTop + this.m_dBottom); } }
	}
}
