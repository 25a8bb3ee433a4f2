/*
 * Computes Mandelbrot escape-time values on top of Renderer and picks a random starting centre
 * from a fixed table. Create writes one table entry into the given Position. Renderer.Build then
 * calls Compute once for each pixel.
 */
using System;

namespace MELSALIO.ScreenSavers.Fractals.Core
{
	public class Mandelbrot : Renderer
	{
		/// <summary>
		/// A flat list of x, y pairs. Entry k is at indices 2k and 2k+1, so the table length must
		/// stay even.
		/// </summary>
		double[]		c_arrPositions =
			new double[]
			{
				 0.31847416723646,  0.440271075657839,
				-1.37231558605333,  0.0845665959919016,
				-0.99283944528367, -0.304908099636301,
				-0.25809158554503, -0.847664966372882, 
				-1.26764826958932,  0.3554062324973,
				 0.363574605471969,  0.664556974037461,
				-1.03892431888249, -0.349301854895661,
				-0.544506145629121,  0.654265691796885,
				-0.309517963845028, -0.650974731068574,
				 0.412833496539656, -0.15303266880295,
				-0.361268394032105,  0.601004166768098,
				-0.724433566899289, -0.202606516066759,
				-0.523135479953887, -0.598743426851313,
				-0.65965778894943,  0.335864859977735,
				-0.296317769429607,  0.624363027100837,

				 0.108363300030597,  0.598798128383935,
				 0.368462175953103, -0.150266020273243,
				 0.251297142124686,  6.87641148779662e-05,
				 0.250442533499293, -1.48410760704415e-05,
				-1.36818596159276, -0.00425346898250497,
				-1.25577755604576, -0.0351883249324511,
				-0.228175808632711, -1.11520459925003,
				 0.179421133976987,  0.568643375375552,
				-0.745857296207373,  0.13600167445121,
				-1.78644150982804,  9.73201248208003e-09,
				-0.605965983687933, -0.683991842724802,
				 0.410886853554635,  0.135194684308763,
				 0.236874845316466, -0.539309494289082,
				-0.176902165258379, -0.650665942066807,
				 0.289257374761307, -0.0133911789369903,
				-0.163648632101968, -1.03291096049732,
				-0.751931273518958, -0.0389808178158338
			};

		/// <summary>
		/// The iteration cap per point. It limits the loop in Compute but does not change the scale
		/// of its result.
		/// </summary>
		private int			m_nIterations = 500;

		public int Iterations { get { return m_nIterations; } set { m_nIterations = value; } }

		public override bool Create(Position oPosition)
		{
			System.Random		oRandom = new System.Random();
			// Next(n) returns 0..n−1, so any pair in the table can be chosen.
			int					nPosition = oRandom.Next(c_arrPositions.Length / 2);

			// Only X and Y are set; Size keeps whatever value it already had.
			oPosition.X = c_arrPositions[2*nPosition];
			oPosition.Y = c_arrPositions[2*nPosition+1];

			return true;
		}

		public override int Compute(double dX, double dY)
		{
			int			i = 0;
			double		x = 0;
			double		y = 0;

			double		xp = 0;
			double		yp = 0;
			double		xt = 0;

			// Iterates z = z² + c from z = 0 with c = (dX, dY), stopping once |z|² reaches 4, the
			// point at which the orbit is known to escape.
			while(i < m_nIterations)
			{
				xp = x * x;
				yp = y * y;
				if(xp + yp >= 4.0)
					break;

				i ++;
				xt = xp - yp + dX;
				y = 2.0 * x * y + dY;
				x = xt;
			}

			// The count is scaled by a fixed 500: i = 100 gives 51 and i = 500 gives 255. With the
			// default cap the result stays within 0..255.
			return 255 * i / 500;
		}
	}
}
