/*
 * A square view onto the plane, made of a centre X, Y and a half-side Size that defaults to 1.
 * ToRectangle turns it into edge coordinates, and Interpolate blends two views linearly.
 */
namespace MELSALIO.ScreenSavers.Fractals.Core
{
	public class Position
	{
		private double m_dX;
		private double m_dY;
		private double m_dSize = 1.0;

		public double X { get { return m_dX; } set { m_dX = value; } }
		public double Y { get { return m_dY; } set { m_dY = value; } }
		public double Size { get { return m_dSize; } set { m_dSize = value; } }

		public bool ToRectangle(Rectangle oRectangle)
		{
			// Size is a half-width, so the rectangle spans 2·Size in each direction.
			oRectangle.Left = m_dX - m_dSize;
			oRectangle.Top = m_dY - m_dSize;

			oRectangle.Right = m_dX + m_dSize;
			oRectangle.Bottom = m_dY + m_dSize;

			return true;
		}

		public static Position Interpolate(Position oPosition1, Position oPosition2, double dKoef)
		{
			Position	oPosition;

			// --- correct values :)
			if(dKoef <= 0.0)
				return oPosition1;
			// At or beyond either end the input objects themselves are returned rather than a new
			// Position, so changing the result also changes them.
			if(dKoef >= 1.0)
				return oPosition2;

			oPosition = new Position();

			// All three fields are blended linearly. For example, dKoef 0.25 between sizes 1 and
			// 0.2 gives 0.8.
			oPosition.X = oPosition1.X + (oPosition2.X - oPosition1.X) * dKoef;
			oPosition.Y = oPosition1.Y + (oPosition2.Y - oPosition1.Y) * dKoef;
			oPosition.Size = oPosition1.Size + (oPosition2.Size - oPosition1.Size) * dKoef;

			return oPosition;
		}
	}
}
