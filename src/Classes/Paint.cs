/*
 * Caches the framework's named colors by ARGB value so that a raw color can be turned back into
 * its named equivalent. It also builds GraphicsPath outlines for rectangles, rounded rectangles
 * and polygon-approximated ellipses. The constructor fills the color table once, and the shared
 * static Main instance is the usual entry point for FindColor. The path builders are static and
 * hand the returned GraphicsPath to the caller, who must dispose it; DrawRoundedRectangle shows
 * that pattern with a using block.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace MELSALIO.Classes
{
	public class Paint
	{
		//
		//=====[ members ]============================================
		//
		public static Paint		Main		= new Paint();

		/// <summary>
		/// Maps an ARGB int to the first KnownColor Color with that value; it is filled only in the
		/// constructor and only read afterwards.
		/// </summary>
		private	Hashtable		m_oKnownColors	= new Hashtable();
		

		//
		//=====[ constructor/destructors ]============================
		//
		public Paint()
		{
			try
			{
				// Walks every KnownColor enum value from ActiveBorder through MenuHighlight, which
				// spans the system colors and the named web colors; if a lookup fails part way,
				// the empty catch keeps whatever was added so far.
				for (int i=(int)KnownColor.ActiveBorder; i<=(int)KnownColor.MenuHighlight; ++i)
				{
					Color color	= Color.FromKnownColor((KnownColor)i);
					int nArgb	= color.ToArgb();
					// When two known colors share an ARGB value, the one with the lower enum value
					// stays, because later duplicates are skipped here.
					if (!m_oKnownColors.ContainsKey(nArgb))
					{
						m_oKnownColors.Add(nArgb, color);
					}
				}
			}
			catch
			{
			}
		}

		//
		//=====[ methods ]=============================================
		//
		public Color FindColor(int nArgb)
		{
			try
			{
				// The non-generic Hashtable indexer yields null for a missing key rather than
				// throwing, so an unknown value falls through to the plain FromArgb result below.
				object oColor = m_oKnownColors[nArgb];
				if (oColor != null)
				{
					return (Color)oColor;
				}
			}
			catch
			{
			}
			// The unnamed fallback keeps the same ARGB, so callers always get an equal color
			// value, just without a known name.
			return Color.FromArgb(nArgb);
		}

		public Color FindColor(Color oColor)
		{
			return FindColor(oColor.ToArgb());
		}

		/// <summary>
		/// Create a GraphicsPath of a rect
		/// </summary>
		public static GraphicsPath CreateRectanglePath(Rectangle oRectangle)
		{
			GraphicsPath Path = new GraphicsPath();
			// Three edges are added explicitly, and CloseFigure supplies the fourth, the left edge
			// back to the start point.
			Path.AddLine(oRectangle.X					  , oRectangle.Y						 , oRectangle.Right   , oRectangle.Y);
			Path.AddLine(oRectangle.Right				  , oRectangle.Y						 , oRectangle.Right   , oRectangle.Y + oRectangle.Height);
			Path.AddLine(oRectangle.Right				  , oRectangle.Y + oRectangle.Height	 , oRectangle.Left    , oRectangle.Y + oRectangle.Height);
			Path.CloseFigure();
			return Path;
		}

		/// <summary>
		/// Create a GraphicsPath of a rounded rect
		/// </summary>
		public static GraphicsPath CreateRoundedRectanglePath(Rectangle oRectangle, int nCornerRadius)
		{
			// Each corner is a quarter ellipse in a bounding square of side 2 * nCornerRadius,
			// flush in that corner. Angles run clockwise from the positive x axis, so 180..270 is
			// top-left, 270..360 top-right, 0..90 bottom-right and 90..180 bottom-left.
			// GraphicsPath joins each new segment to the end of the previous one. Example: radius
			// 10 puts every arc in a 20 by 20 square.
			GraphicsPath Path = new GraphicsPath();

			// Top left arc  
			Path.AddArc(oRectangle.X					 , oRectangle.Y, 
				        nCornerRadius * 2	            , nCornerRadius * 2, 180, 90);
			
			// Top right arc  
			Path.AddLine(oRectangle.X + nCornerRadius    , oRectangle.Y					
				       , oRectangle.Right - nCornerRadius * 2, oRectangle.Y);
			Path.AddArc(oRectangle.X + oRectangle.Width  - (nCornerRadius * 2)
					   ,oRectangle.Y                     , nCornerRadius * 2, nCornerRadius * 2
					   , 270, 90);
			
			// Bottom right arc
			Path.AddLine(oRectangle.Right				 , oRectangle.Y + nCornerRadius * 2
						,oRectangle.Right                , oRectangle.Y + oRectangle.Height - nCornerRadius * 2);
			Path.AddArc(oRectangle.X + oRectangle.Width  - (nCornerRadius * 2)
					   ,oRectangle.Y + oRectangle.Height - (nCornerRadius * 2)
					   ,nCornerRadius * 2				 , nCornerRadius * 2
					   ,0								 ,90);

			// Bottom left arc
			Path.AddLine(oRectangle.Right - nCornerRadius * 2, oRectangle.Bottom
					   , oRectangle.X + nCornerRadius * 2, oRectangle.Bottom);
			Path.AddArc(oRectangle.X					 , oRectangle.Bottom - nCornerRadius * 2
					   ,nCornerRadius * 2				 , nCornerRadius * 2
					   ,90								 ,90);

			Path.AddLine(oRectangle.X					 , oRectangle.Bottom - nCornerRadius * 2
						,oRectangle.X                    , oRectangle.Y + nCornerRadius * 2);
			
			// Closing the figure adds the final join back to the start of the top-left arc.
			Path.CloseFigure();
			
			return Path;
		}

		/// <summary>
		/// Create a GraphicsPath of an ellipse
		/// </summary>
		public static GraphicsPath CreateEllipsePath(Rectangle oRectangle, int nPoints)
		{
			return CreateEllipsePath(oRectangle.X, oRectangle.Y, oRectangle.Width, oRectangle.Height, nPoints);
		}

		/// <summary>
		/// Create a GraphicsPath of an ellipse
		/// </summary>
		public static GraphicsPath CreateEllipsePath(int nLeft, int nTop, int nWidth, int nHeight, int nPoints)
		{
			GraphicsPath Path = new GraphicsPath();

			// draw ellipse to estimate
			float a = 0.5F * nWidth, b = 0.5F * nHeight, nX = nLeft + a, nY = nTop + b;
			// At least four vertices are used, so an nPoints below 4 gives a diamond. Example:
			// rectangle (0,0,100,50) with nPoints 0 has a=50, b=25 and center (50,25), and yields
			// about (100,25), (50,50), (0,25), (50,0). Because y grows downward, the points run
			// clockwise on screen.
			PointF[] pts = new PointF[Math.Max(4, nPoints)];
			for (int i=0; i < pts.Length; ++i)
			{
				pts[i].X = nX + a * (float)Math.Cos(2 * Math.PI * i / pts.Length);
				pts[i].Y = nY + b * (float)Math.Sin(2 * Math.PI * i / pts.Length);
			}

			// create path
			Path.AddLines(pts);
			Path.CloseAllFigures();

			return Path;
		}

		public static void DrawRoundedRectangle(Graphics oGraphics, Pen oPen, Rectangle rect, int cornerRadius)
		{
			using (GraphicsPath Path = CreateRoundedRectanglePath(rect, cornerRadius))
			{
				// The caller's smoothing mode is saved and then restored, so the antialiasing used
				// for smooth arcs does not carry over to later drawing on the same Graphics.
				SmoothingMode mode = oGraphics.SmoothingMode;
				oGraphics.SmoothingMode = SmoothingMode.AntiAlias;
				oGraphics.DrawPath(oPen, Path);
				oGraphics.SmoothingMode = mode;
			}
		}

		public static void DrawRoundedRectangle(Graphics oGraphics, Pen oPen, int nLeft, int nTop, int nWidth, int nHeight, int cornerRadius)
		{
			DrawRoundedRectangle(oGraphics, oPen, new Rectangle(nLeft, nTop, nWidth,nHeight), cornerRadius);
		}
	}

}
