/*
 * Holds a tree of line-segment twigs and draws it, with leaves on the twigs that have no children.
 * CreateChild grows the subtree from a TwigGenerator. MorphChild gives an existing subtree new
 * angles and lengths but keeps its shape, so AnimateMorphing can blend two such trees child by
 * child. Colours and leaf sizes come from SetDrawSettings(colours), then
 * SetDrawSettings(dAnimation) sets the faded colours that Draw reads, so both must run before
 * Draw.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MELSALIO.ScreenSavers.Trees 
{
	public class Twig
	{
		public Twig()
		{
		}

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

		public double Angle
		{
			get 
			{	
				return m_dAngle;
			}
			set
			{
				m_dAngle = value;
			}
		}

		public double Length
		{
			get 
			{	
				return m_dLength;
			}
			set
			{
				m_dLength = value;
			}
		}


		public double Width
		{
			get 
			{	
				return m_dWidth;
			}
			set
			{
				m_dWidth = value;
			}
		}

		public Color TwigsColor
		{
			get 
			{	
				return m_oTwigsColor;
			}
			set
			{
				m_oTwigsColor = value;
			}
		}

		public Color LeafsColor
		{
			get 
			{	
				return m_oLeafsColor;
			}
			set
			{
				m_oLeafsColor = value;
			}
		}

		public double LeafsWidth
		{
			get 
			{	
				return m_dLeafsWidth;
			}
			set
			{
				m_dLeafsWidth = value;
			}
		}

		public double LeafsLength
		{
			get 
			{	
				return m_dLeafsLength;
			}
			set
			{
				m_dLeafsLength = value;
			}
		}

		public Twigs Twigs
		{
			get 
			{	
				return m_oTwigs;
			}
		}


		public void Draw(Graphics oGraphics, double dX, double dY, bool bDrawTwigs, double dAnimation)
		{
			m_dX = dX;
			m_dY = dY;

			// The width shrinks by 5 units as dAnimation falls to 0. Width 8 at 0.5 gives 5.5, and
			// width 3 at 0.4 gives 0, so that twig and its whole subtree are skipped. The clamp
			// below stops it growing past full width.
			double dW = m_dWidth - 5.0 * (1.0 - dAnimation);
			if (dW < 0.05)
				return;
			if (dW >= m_dWidth)
				dW = m_dWidth;

			// The length follows the square root of the width fraction: 5.5 of 8 is 0.6875, so the
			// twig is drawn at about 0.83 of its length.
			double dL = m_dLength * Math.Sqrt(dW / m_dWidth);

			double dEndX = m_dX + dL * Math.Cos(m_dAngle);
			double dEndY = m_dY + dL * Math.Sin(m_dAngle);

			using (Pen oPen1 = new Pen(m_oTwigsColorCurrent, (float) dW))
			{
				oPen1.StartCap = LineCap.Round;
				oPen1.EndCap = LineCap.Round;
				oGraphics.DrawLine(oPen1, (float) m_dX, (float) m_dY, (float) dEndX, (float) dEndY);
			}

			// Only twigs with no children get a leaf. It is a line through the end point, at right
			// angles to the twig and 2 * dLeafsLength long. dDirX and dDirY are the twig's
			// direction scaled to dLeafsLength, and the swapped, negated pair is the
			// perpendicular.
			if (m_oTwigs.Count < 1) 
			{
				double dLeafsLength = m_dLeafsLength * dAnimation;
				double dLeafsWidth = m_dLeafsWidth * dAnimation;

				double dDirX = dLeafsLength * (dEndX - m_dX) / dL;
				double dDirY = dLeafsLength * (dEndY - m_dY) / dL;

				using (Pen oPen2 = new Pen(m_oLeafsColorCurrent, (float) dLeafsWidth))
				{
					oGraphics.DrawLine(oPen2, (float) (dEndX - dDirY), (float) (dEndY + dDirX), (float) (dEndX + dDirY), (float) (dEndY - dDirX));
				}
			}

			if (bDrawTwigs) 
			{
				// The children start at this twig's drawn end, so a shrunken parent pulls its
				// whole subtree inward.
				m_oTwigs.Draw(oGraphics, dEndX, dEndY, bDrawTwigs, dAnimation);
			}
		}

		//---------------------------------------------------------------------
		public void CreateTwig(double dAngle, double dLength, double dWidth)
		{
			m_dAngle  = dAngle;
			m_dLength = dLength;
			m_dWidth  = dWidth;
		}


		//---------------------------------------------------------------------
		public void CreateChild(TwigGenerator oGenerator)
		{
			// Any old subtree is dropped before it is rebuilt.
			Twigs.Clear();

			// Child angles are spread evenly across dAngleRange, centred on the parent angle plus
			// dAngleOffset. With angle 0, offset 0, range 1.0 and 3 children, the slots are -0.5,
			// 0 and 0.5. There are at least 2 slots, so the divisor is never zero.
			int nChildCount = Math.Max(2, oGenerator.GetChildCount());
			double dAngleOffset = oGenerator.GetAngleOffset();
			double dAngleRange = oGenerator.GetAngleRange();


			for (int i = 0; i < nChildCount; i++)
			{
				double dAngle = m_dAngle + dAngleOffset 
					- dAngleRange * 0.5 + i * dAngleRange / (nChildCount - 1);

				dAngle = oGenerator.GetAngle(dAngle);
				double dWidth = oGenerator.GetWidth(m_dWidth);
				double dLength = oGenerator.GetLength(m_dLength, dWidth);
				// A slot is skipped if its twig is too short or has negative width. Fewer children
				// than slots may be added, and with none the twig draws a leaf. The recursion
				// stops only where every slot is skipped.
				if ((dLength < 0.5) || (dWidth < 0))
					continue;

				Twig oChild = new Twig();
				oChild.CreateTwig(dAngle, dLength, dWidth);
				oChild.CreateChild(oGenerator);
				Twigs.Add(oChild);
			}
		}

		//---------------------------------------------------------------------
		public void MorphChild(TwigGenerator oGenerator)
		{
			double dAngleOffset = oGenerator.GetAngleOffset();
			double dAngleRange = oGenerator.GetAngleRange();

			// The child count and widths stay as they are, so the result still lines up index for
			// index with a clone taken before morphing.
			for (int i = 0; i < Twigs.Count; i++)
			{
				double dAngle = m_dAngle + dAngleOffset 
					- dAngleRange * 0.5 + i * dAngleRange / Math.Max(1, Twigs.Count - 1);

				dAngle = oGenerator.GetAngle(dAngle);
				double dWidth = Twigs[i].Width;
	
				
                double dLength = -1;

                // The length is redrawn until it is at least 0.5, the cutoff CreateChild uses.
                // This way no existing child is dropped.
                while (dLength < 0.5)
                {
					dLength = oGenerator.GetLength(m_dLength, dWidth);
                }

				Twigs[i].CreateTwig(dAngle, dLength, dWidth);
				Twigs[i].MorphChild(oGenerator);
			}
		}


		//---------------------------------------------------------------------
		public Twig Clone()
		{
			// This is a deep copy of the tree. The current (faded) colours are not copied, so they
			// keep their defaults until SetDrawSettings runs on the copy.
			Twig oTwig = new Twig();

			oTwig.X = X;
			oTwig.Y = Y;
			oTwig.Width = Width;

			oTwig.Angle = Angle;
			oTwig.Length = Length;

			oTwig.TwigsColor = TwigsColor;
			oTwig.LeafsColor = LeafsColor;
			oTwig.LeafsLength = LeafsLength;
			oTwig.LeafsWidth = LeafsWidth;

			for (int i = 0; i < Twigs.Count; i++)
			{
				oTwig.Twigs.Add(Twigs[i].Clone());
			}

			return oTwig;
		}


		//---------------------------------------------------------------------
		public void SetDrawSettings(Color oTwigsColor, Color oLeafsColor, double dLeafsWidth, double dLeafsLength)
		{
			// Leaf sizes become 50 to 100 percent of the given values; children get the unscaled
			// values. One generator for all twigs, so each draws its own sizes.
			m_dLeafsWidth  = dLeafsWidth  * (0.5 + 0.5 * m_oRandom.NextDouble());
			m_dLeafsLength = dLeafsLength * (0.5 + 0.5 * m_oRandom.NextDouble());

			m_oTwigsColorCurrent = m_oTwigsColor = oTwigsColor;
			m_oLeafsColorCurrent = m_oLeafsColor = oLeafsColor;

			for (int i = 0; i < m_oTwigs.Count; i++)
			{
				m_oTwigs[i].SetDrawSettings(oTwigsColor, oLeafsColor, dLeafsWidth, dLeafsLength);
			}
		}

		//---------------------------------------------------------------------
		public void SetDrawSettings(double dAnimation)
		{
			// The alpha of each base colour is scaled. Alpha 255 at 0.5 gives 127. dAnimation must
			// keep the alpha within 0 to 255, or FromArgb throws.
			m_oTwigsColorCurrent = Color.FromArgb((int) (m_oTwigsColor.A * dAnimation), m_oTwigsColor);
			m_oLeafsColorCurrent = Color.FromArgb((int) (m_oLeafsColor.A * dAnimation), m_oLeafsColor);

			for (int i = 0; i < m_oTwigs.Count; i++)
			{
				m_oTwigs[i].SetDrawSettings(dAnimation);
			}
		}

		//---------------------------------------------------------------------
		public static Twig AnimateMorphing(Twig oTwig1, Twig oTwig2, double dAnimation)
		{
			// Each position, angle, length and width is blended linearly. For angles 0.2 and 0.6
			// at 0.25 this gives 0.3. Colours and leaf sizes are not blended, so the result keeps
			// the defaults until SetDrawSettings runs.
			double dRatio1 = 1.0 - dAnimation;
			double dRatio2 = dAnimation;

			Twig oTwig = new Twig();
			oTwig.X = oTwig1.X * dRatio1 + oTwig2.X * dRatio2;
			oTwig.Y = oTwig1.Y * dRatio1 + oTwig2.Y * dRatio2;

			oTwig.Angle = oTwig1.Angle * dRatio1 + oTwig2.Angle * dRatio2;
			oTwig.Length = oTwig1.Length * dRatio1 + oTwig2.Length * dRatio2;
			oTwig.Width = oTwig1.Width * dRatio1 + oTwig2.Width * dRatio2;

			// Children are paired by index over oTwig1's count, so oTwig2 needs at least as many
			// children.
			for (int i = 0; i < oTwig1.Twigs.Count; i++)
			{
				oTwig.Twigs.Add(Twig.AnimateMorphing
					(oTwig1.Twigs[i], oTwig2.Twigs[i], dAnimation));
			}

			return oTwig;
		}


		//---------------------------------------------------------------------
		private double m_dX;
		private double m_dY;
		private double m_dAngle;
		private double m_dLength;
		private double m_dWidth;

		private Twigs m_oTwigs = new Twigs();

		private Color  m_oTwigsColor = Color.Black;
		/// <summary>
		/// Leaves are invisible until SetDrawSettings gives them a colour.
		/// </summary>
		private Color  m_oLeafsColor = Color.Transparent;
		private double m_dLeafsWidth = 4;
		private double m_dLeafsLength = 4;

		private Color  m_oTwigsColorCurrent = Color.Black;
		private Color  m_oLeafsColorCurrent = Color.Transparent;

		/// <summary>
		/// One shared generator, used by every twig.
		/// </summary>
		private static Random m_oRandom = new Random();
	}
}
