/*
 * Describes a view by its centre (X, Y) and half-size Size. It can produce the square bounds of
 * that view or a straight-line blend of two views.
 */
namespace MELSALIO.Classes.Fractals.Core
{
  public class Position
  {
    private double m_dX = 0;
    private double m_dY = 0;
    private double m_dSize = 1;

    public double X
    {
      set { m_dX = value; }
      get { return m_dX; }
    }
    public double Y
    {
      set { m_dY = value; }
      get { return m_dY; }
    }
    public double Size
    {
      set { m_dSize = value; }
      get { return m_dSize; }
    }

    public bool ToRectangle(Rectangle oRectangle)
    {
      // The square spans 2*Size on each axis, with Top taken as the smaller y.
      oRectangle.Left = m_dX - m_dSize;
      oRectangle.Top = m_dY - m_dSize;
      oRectangle.Right = m_dX + m_dSize;
      oRectangle.Bottom = m_dY + m_dSize;
      return true;
    }

    public static Position Interpolate(Position oPosition1, Position oPosition2, double dKoef)
    {
      // At the ends the input instances themselves are returned, not new objects.
      if (0 >= dKoef) return oPosition1;
      if (1 <= dKoef) return oPosition2;

      Position oPositionResult = new Position();

      oPositionResult.X = oPosition1.X + (oPosition2.X - oPosition1.X) * dKoef;
      oPositionResult.Y = oPosition1.Y + (oPosition2.Y - oPosition1.Y) * dKoef;
      oPositionResult.Size = oPosition1.Size + (oPosition2.Size - oPosition1.Size) * dKoef;

      return oPositionResult;
    }

  }

}
