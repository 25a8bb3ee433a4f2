/*
 * Base for fractal renderers: subclasses override Compute, and Build samples it once per pixel.
 * The base Create returns false and the base Compute returns 0.
 */
namespace MELSALIO.Classes.Fractals.Core
{
  public class Renderer
  {
    public virtual bool Create(Position oPosition)
    {
      return false;
    }
    public virtual  bool Build(Rectangle oRectangle, Image oImage)
    {
      if (!oImage.IsValid) return false;

      // Each sample is taken at the top-left corner of its pixel, stepping right along a row and
      // then down.
      double rPixelWidth = oRectangle.Width / oImage.Width;
      double rPixelHeight = oRectangle.Height / oImage.Height;
      int i, j;
      int nIndex = 0;
      double rI = oRectangle.Top;
      for (j=0; j<oImage.Height; j++)
      {
        double rJ = oRectangle.Left;
        for (i=0; i<oImage.Width; i++)
        {
          oImage[nIndex] = Compute(rJ, rI);
          rJ += rPixelWidth;
          nIndex++;
        }
        rI += rPixelHeight;
      }
      return true;
    }

    public virtual int Compute(double dX, double dY)
    {
      return 0;
    }
  }
}
