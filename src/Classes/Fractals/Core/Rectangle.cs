/*
 * Holds the double-precision bounds of a view region. Width, Height and the centre are derived
 * from them on each read, never stored.
 */
namespace MELSALIO.Classes.Fractals.Core
{
  public class Rectangle
  {
    private double m_dLeft, m_dRight, m_dTop, m_dBottom;

    public double Left
    {
      set { m_dLeft = value; }
      get { return m_dLeft; }
    }
    public double Top
    {
      set { m_dTop = value; }
      get { return m_dTop; }
    }
    public double Right
    {
      set { m_dRight = value; }
      get { return m_dRight; }
    }
    public double Bottom
    {
      set { m_dBottom = value; }
      get { return m_dBottom; }
    }
    public double Width
    {
      get { return (m_dRight - m_dLeft); }
    }
    public double Height
    {
      get { return (m_dBottom - m_dTop); }
    }
    public double CenterX
    {
      get { return (0.5 * (m_dLeft + m_dRight)); }
    }
    public double CenterY
    {
      get { return (0.5 * (m_dTop + m_dBottom)); }
    }
	  
  }

}
