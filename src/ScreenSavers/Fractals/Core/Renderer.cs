/*
 * Base for fractal renderers. Subclasses override Create to choose a start Position and Compute to
 * give a value for one point, while Build fills an Image by sampling a rectangle on a regular
 * grid.
 */
namespace MELSALIO.ScreenSavers.Fractals.Core
{
	public class Renderer
	{

		// -------------------------------------------------------------------
		public virtual bool Create(Position oPosition)
		{
			// By default no start position is provided.
			return false;
		}

		// -------------------------------------------------------------------
		public virtual bool Build(Rectangle oRectangle, Image oImage)
		{
			int		nX, nY;
			int		nPixelIndex;
			double	dX, dY;
			double	dStepX, dStepY;

			// --- test params
			if(!oImage.IsValid)
				return false;

			// --- prepare iterations
			dStepX = oRectangle.Width / oImage.Width;
			// The step per pixel, for example a width of 2 over 400 pixels gives 0.005. Sampling
			// starts at Left and Top, so Right and Bottom themselves are never sampled.
			dStepY = oRectangle.Height / oImage.Height;

			// --- iterate it
			nPixelIndex = 0;

			dY = oRectangle.Top;
			for(nY=0; nY<oImage.Height; nY++)
			{
				dX = oRectangle.Left;
				// Pixels are written row by row, matching the row-major index layout of Image.
				for(nX=0; nX<oImage.Width; nX++)
				{
					// --- write it
					oImage[nPixelIndex] = Compute(dX, dY);

					dX += dStepX;
					nPixelIndex ++;
				}

				dY += dStepY;
			}

			return true;
		}

		// -------------------------------------------------------------------
		public virtual int Compute(double dX, double dY)
		{
			return 0; 
		}
	}
}
