/*
 * A list of a twig's children whose Draw draws each child, and its subtree, from the same start
 * point.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MELSALIO.ScreenSavers.Trees
{
    public class Twigs: List<Twig>
    {
		public void Draw(Graphics oGraphics, double dX, double dY, bool bDrawTwigs, double dAnimation)
		{
			for (int i = 0; i < Count; i++)
			{
				this[i].Draw(oGraphics, dX, dY, bDrawTwigs, dAnimation);
			}

		}

    }
}
