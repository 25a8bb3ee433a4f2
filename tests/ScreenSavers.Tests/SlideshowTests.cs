using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MELSALIO.Classes;
using MELSALIO.ScreenSavers.Forms;
using MELSALIO.ScreenSavers.Slideshow.Classes;
using MELSALIO.ScreenSavers.Slideshow.Views;
using Xunit;
using SlideshowConfig = MELSALIO.ScreenSavers.Slideshow.ConfigSlideshow;
using SlideshowForm = MELSALIO.ScreenSavers.Slideshow.FormMain;

namespace MELSALIO.Tests
{
	public class SlideshowTests
	{
		private static Options SlideshowOptions(string sStyle, string sPaths)
		{
			Options oOptions = new Options();
			oOptions.SetValue("ScreenSaverType", "Slideshow2D");
			oOptions.SetValue("Slideshow-Style", sStyle);
			oOptions.SetValue("Slideshow-Paths", sPaths);
			return oOptions;
		}

		private static ImageManager ImagesOf(Control oView)
		{
			ViewSlideshow2DBase oView2D = oView as ViewSlideshow2DBase;
			return oView2D != null ? oView2D.Images : ((ViewSlideshow3DAlbum)oView).Images;
		}

		[Theory]
		[InlineData("0", typeof(ViewSlideshow2DSimpleDrop))]
		[InlineData("1", typeof(ViewSlideshow2DSlideHorizontal))]
		[InlineData("2", typeof(ViewSlideshow3DAlbum))]
		public void PicturesOfTheFolderShowInEachStyleUntilTheFormCloses(string sStyle, Type oViewType)
		{
			string sFolder = KaleidoscopeTests.MakePictures();
			SlideshowForm oForm = new SlideshowForm();
			oForm.FullScreen = false;
			oForm.FromOptions(SlideshowOptions(sStyle, sFolder));
			oForm.Show();
			Ui.Pump(1500);
			Control oView = oForm.Controls["view1"];
			Assert.IsType(oViewType, oView);
			using (Bitmap oShot = Ui.Capture(oView))
			{
				int nAll = Ui.Count(oShot, c => true);
				int nPicture = Ui.Count(oShot, KaleidoscopeTests.IsPicture);
				Assert.True(nPicture > nAll / 50, "pictures drawn: " + nPicture + " of " + nAll);
			}

			// The loader is a foreground thread: the program ends only once it has stopped.
			Thread oLoader = (Thread)typeof(ImageManager).GetField("m_oThread", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ImagesOf(oView));
			oForm.Close();
			Assert.True(oLoader.Join(1000), "the image loader ends when the form closes");
			Directory.Delete(sFolder, true);
		}

		[Fact]
		public void PanelKeepsTheStyleAndWritesTheFoldersThatTheFormReads()
		{
			string sFolder = KaleidoscopeTests.MakePictures();
			Form oHost = new Form();
			SlideshowConfig oConfig = new SlideshowConfig();
			oHost.Controls.Add(oConfig);
			oConfig.FromOptions(SlideshowOptions("2", "/old"));
			oHost.Show();
			Ui.Pump(100);

			// The dialog is modal: it is filled in and closed from inside its loop.
			string sShown = null;
			Form oDialog = Ui.WhenShown(() => ((Button)oConfig.Controls["buttonFolders"]).PerformClick(), f =>
			{
				sShown = ((FormFolders)f).Paths;
				((FormFolders)f).Paths = sFolder;
				f.Close();
			});
			Assert.IsType<FormFolders>(oDialog);

			Options oOptions = new Options();
			oConfig.ToOptions(oOptions);
			oHost.Close();
			Assert.Equal("/old", sShown);
			Assert.Equal("2", oOptions.GetValue("Slideshow-Style", ""));
			Assert.Equal(sFolder, oOptions.GetValue("Slideshow-Paths", ""));

			SlideshowForm oForm = new SlideshowForm();
			oForm.FromOptions(oOptions);
			ViewSlideshow3DAlbum oView = Assert.IsType<ViewSlideshow3DAlbum>(oForm.Controls["view1"]);
			Assert.Equal(KaleidoscopeTests.Colors.Length, oView.Images.PathsCount);
			oForm.Dispose();
			Directory.Delete(sFolder, true);
		}
	}
}
