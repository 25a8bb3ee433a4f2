/*
 * Holds the per-frame state of one amoeba animation: timing values, a color mode, a fixed-size
 * array of sparks, and one smoke and one star object, all created when the instance is built.
 */
using MELSALIO.ScreenSavers.Amoeba.Views.High;


namespace MELSALIO.ScreenSavers.Amoeba.Classes
{
	public class Amoeba
	{
		public float  fStreamWidth;
		public int    nSparksCount;
		public double dTimeOffset;
		public double dTimeCurrent;
		public double dTimePrev;
		public double dTimeDelta;
		public double dBriteFactor;
		public float  fSlowParticles;
		public int    nCurrentFrame;

		public ColorModes ColorMode = ColorModes.White;

		public Spark[] Sparks=new Spark[Common.c_nSparksCount];
		public Smoke   Smoke = new Smoke();
		public Star    Star  = new Star();

		public Amoeba()
		{
			// Fills every slot, so no element of Sparks is null after construction; the array
			// length is fixed by Common.c_nSparksCount.
			for(int i=0; i<Common.c_nSparksCount; i++)
			{
				Sparks[i] = new Spark();
			}
		}

	}//end of class

}//end of file
