using System;
using System.Drawing;
using System.Reflection;
using MELSALIO.Classes;
using MELSALIO.ScreenSavers.Amoeba.Classes;
using MELSALIO.ScreenSavers.Amoeba.Views.High;
using Xunit;
using AmoebaForm = MELSALIO.ScreenSavers.Amoeba.FormMain;

namespace MELSALIO.Tests
{
	public class AmoebaTests
	{
		[Fact]
		public void FormMainDrawsTheThemeFromTheOptions()
		{
			AmoebaForm oForm = new AmoebaForm();
			oForm.FullScreen = false;
			Options oOptions = new Options();
			oOptions.SetValue("Amoeba-Theme", ((int)Presets.ThreeColors).ToString());
			oForm.FromOptions(oOptions);
			oForm.Show();
			Ui.Pump(1500);
			ViewAmoeba oView = (ViewAmoeba)oForm.Controls["view1"];
			Assert.Equal(Presets.ThreeColors, oView.PresetsManager.Preset);
			Assert.True(oView.IsValid, "a GL context on the control's window");
			using (Bitmap oShot = Ui.Capture(oView))
			{
				// A red, a green and a blue amoeba glow on black.
				int nRed = Ui.Count(oShot, c => c.R > 100 && c.G < 60 && c.B < 60);
				int nGreen = Ui.Count(oShot, c => c.G > 100 && c.R < 60 && c.B < 60);
				int nBlue = Ui.Count(oShot, c => c.B > 100 && c.R < 60 && c.G < 60);
				int nBlack = Ui.Count(oShot, c => c.GetBrightness() < 0.05f);
				int nAll = Ui.Count(oShot, c => true);
				Assert.True(nRed > 10 && nGreen > 10 && nBlue > 10, "red " + nRed + ", green " + nGreen + ", blue " + nBlue);
				Assert.True(nBlack > nAll / 10, "black background: " + nBlack + " of " + nAll);
			}
			oForm.Close();
		}

		[Fact]
		public void LoopAllThemesMovesOnToTheNextTheme()
		{
			AmoebaForm oForm = new AmoebaForm();
			oForm.FullScreen = false;
			oForm.FromOptions(new Options());
			oForm.Show();
			Ui.Pump(1000);
			ViewAmoeba oView = (ViewAmoeba)oForm.Controls["view1"];
			Scene oScene = (Scene)Private(oView, "m_oScene").GetValue(oView);
			// The first theme of the loop is Devil Fish: one slowly cycling amoeba.
			Assert.Single(oScene.ObjectsInfo);
			Assert.Equal(ColorModes.SlowCycling, oScene.ObjectsInfo[0].Color);

			// A minute and more since the last build: the next frame builds Sparkler.
			FieldInfo oBuilt = Private(oView, "m_dTimeBuilt");
			oBuilt.SetValue(oView, (double)oBuilt.GetValue(oView) - 61);
			oView.Refresh();
			Assert.Equal(20, oScene.ObjectsInfo.Count);
			Assert.Equal(ColorModes.Red, oScene.ObjectsInfo[0].Color);
			oForm.Close();
		}

		[Fact]
		public void SmokeLeavesTheSparksAndTheStarAndFallsIntoTheStar()
		{
			Amoeba oAmoeba = NewAmoeba();
			oAmoeba.dTimeDelta = 0.1;
			oAmoeba.Smoke.Update(oAmoeba);

			// 3600 particles a lifetime of 3 s: 120 in a tenth of a second, each where it left
			// a spark or the star.
			int nFromSparks = 0, nFromStar = 0, nElsewhere = 0;
			float[,] fDistance = new float[900, 4];
			ForEachLiving(oAmoeba, (oGroup, i, j) =>
			{
				if (At(oGroup, j, oAmoeba.Star.fPosition))
					nFromStar++;
				else if (At(oGroup, j, oAmoeba.Sparks[0].fPosition) || At(oGroup, j, oAmoeba.Sparks[1].fPosition) || At(oGroup, j, oAmoeba.Sparks[2].fPosition))
				{
					nFromSparks++;
					fDistance[i, j] = Distance(oGroup, j, oAmoeba.Star.fPosition);
				}
				else
					nElsewhere++;
			});
			Assert.InRange(nFromSparks + nFromStar, 110, 121);
			Assert.Equal(0, nElsewhere);
			Assert.True(nFromStar > 0 && nFromSparks > nFromStar, "from sparks " + nFromSparks + ", from the star " + nFromStar);

			// Those from the sparks stream towards the star.
			oAmoeba.dTimeDelta = 0.05;
			oAmoeba.Smoke.Update(oAmoeba);
			int nNearer = 0;
			ForEachLiving(oAmoeba, (oGroup, i, j) =>
			{
				if (fDistance[i, j] > 0)
				{
					Assert.True(Distance(oGroup, j, oAmoeba.Star.fPosition) < fDistance[i, j]);
					nNearer++;
				}
			});
			Assert.True(nNearer > 0);
		}

		[Fact]
		public void SmokeRetiresWhatFallsIntoTheStarOrOutlivesItsTime()
		{
			Amoeba oAmoeba = NewAmoeba();
			float[] fStar = oAmoeba.Star.fPosition;
			ParticleGroup oGroup = oAmoeba.Smoke.arParticles[0];
			// Falling in, 3 units off the star at 450 a second; old, far off; young, far off and
			// falling; young, just leaving the star.
			float[] fOffset = { 3, 500, 500, 0 };
			float[] fSpeed = { -450, -450, -450, 450 };
			float[] fTime = { 0, 100, 0, 0 };
			for (int j = 0; j < 4; j++)
			{
				oGroup.nParticleDead[j] = 0;
				oGroup.fPosition[j, 0] = fStar[0] + fOffset[j];
				oGroup.fPosition[j, 1] = fStar[1];
				oGroup.fPosition[j, 2] = fStar[2];
				oGroup.fSpeed[j, 0] = fSpeed[j];
				oGroup.fTime[j] = fTime[j];
			}
			oAmoeba.dTimeDelta = 0.01;
			oAmoeba.Smoke.Update(oAmoeba);
			Assert.Equal(new int[] { 1, 1, 0, 0 }, oGroup.nParticleDead);
		}

		[Fact]
		public void SparksWanderAndTakeTheAmoebasColours()
		{
			Amoeba oAmoeba = NewAmoeba();
			Spark oSpark = oAmoeba.Sparks[0];
			float fX = oSpark.fPosition[0], fY = oSpark.fPosition[1];
			oAmoeba.dTimeCurrent += 10;
			oSpark.Update(oAmoeba);
			Assert.True(fX != oSpark.fPosition[0] || fY != oSpark.fPosition[1], "moved in 10 s");

			// White leaves Scene's white; Red is red.
			Assert.Equal(new float[] { 1, 1, 1, 1 }, oSpark.fColor);
			oAmoeba.ColorMode = ColorModes.Red;
			oSpark.Update(oAmoeba);
			Assert.True(oSpark.fColor[0] == 1 && oSpark.fColor[1] < 0.2f && oSpark.fColor[2] < 0.2f);

			// Cycling turns with time; Rainbow gives the sparks different colours.
			oAmoeba.ColorMode = ColorModes.Cycling;
			oSpark.Update(oAmoeba);
			float[] fBefore = (float[])oSpark.fColor.Clone();
			oAmoeba.dTimeCurrent += 3;
			oSpark.Update(oAmoeba);
			Assert.NotEqual(fBefore, oSpark.fColor);
			oAmoeba.ColorMode = ColorModes.Rainbow;
			oAmoeba.Sparks[0].Update(oAmoeba);
			oAmoeba.Sparks[3].Update(oAmoeba);
			Assert.NotEqual(oAmoeba.Sparks[0].fColor, oAmoeba.Sparks[3].fColor);
		}

		/// <summary>
		/// A white amoeba of three sparks with its smoke all dead, set up as Scene builds one and
		/// with the star and the sparks in place as at the start of a frame.
		/// </summary>
		private static Amoeba NewAmoeba()
		{
			Amoeba oAmoeba = new Amoeba();
			oAmoeba.dTimeCurrent = 100;
			oAmoeba.nSparksCount = 3;
			oAmoeba.fStreamWidth = 100;
			oAmoeba.fSlowParticles = 1;
			oAmoeba.Star.RotationSpeed = 0.5f;
			oAmoeba.Star.Update(oAmoeba);
			for (int i = 0; i < 64; i++)
			{
				oAmoeba.Sparks[i].Phase = 1800.0 * (i + 1) / 13.0;
				oAmoeba.Sparks[i].Update(oAmoeba);
			}
			foreach (ParticleGroup oGroup in oAmoeba.Smoke.arParticles)
				for (int j = 0; j < 4; j++)
					oGroup.nParticleDead[j] = 1;
			return oAmoeba;
		}

		private static void ForEachLiving(Amoeba oAmoeba, Action<ParticleGroup, int, int> fAction)
		{
			for (int i = 0; i < oAmoeba.Smoke.arParticles.Length; i++)
				for (int j = 0; j < 4; j++)
					if (oAmoeba.Smoke.arParticles[i].nParticleDead[j] == 0)
						fAction(oAmoeba.Smoke.arParticles[i], i, j);
		}

		private static bool At(ParticleGroup oGroup, int j, float[] fPoint)
		{
			return oGroup.fPosition[j, 0] == fPoint[0] && oGroup.fPosition[j, 1] == fPoint[1] && oGroup.fPosition[j, 2] == fPoint[2];
		}

		private static float Distance(ParticleGroup oGroup, int j, float[] fPoint)
		{
			float fX = oGroup.fPosition[j, 0] - fPoint[0], fY = oGroup.fPosition[j, 1] - fPoint[1], fZ = oGroup.fPosition[j, 2] - fPoint[2];
			return (float)Math.Sqrt(fX * fX + fY * fY + fZ * fZ);
		}

		private static FieldInfo Private(object oObject, string sName)
		{
			return oObject.GetType().GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic);
		}
	}
}
