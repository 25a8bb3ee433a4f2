/*
 * Tests the slideshow. Each style opens its own view and shows the folder's pictures, and the
 * image loader thread ends with the form. Each image manager must load every file exactly once
 * while images are taken out and put back, and the 2D view must render many frames while loading
 * runs. The panel must write a style and folders that the form reads. Pictures come from
 * KaleidoscopeTests.MakePictures, and each test deletes its folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MELSALIO.Classes;
using MELSALIO.ScreenSavers.Forms;
using MELSALIO.ScreenSavers.Slideshow.Classes;
using MELSALIO.ScreenSavers.Slideshow.Views;
using Slideshow2DView = MELSALIO.ScreenSavers.Slideshow2D.ViewSlideshow2D;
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

		/// <summary>The pictures of MakePictures and as many copies of the first.</summary>
		private static string MakeCopies(int nCopies)
		{
			// The folder holds three pictures plus nCopies copies, so MakeCopies(40) gives 43
			// files.
			string sFolder = KaleidoscopeTests.MakePictures();
			for (int i = 0; i < nCopies; i++)
			{
				File.Copy(Path.Combine(sFolder, "picture0.png"), Path.Combine(sFolder, "copy" + i + ".png"));
			}
			return sFolder;
		}

		private static ImageManager ImagesOf(Control oView)
		{
			ViewSlideshow2DBase oView2D = oView as ViewSlideshow2DBase;
			// Views of the 2D base type and the 3D album expose their images through different
			// types, and any other view type fails the cast.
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
				// Only a 2% share is required here, far below the half that the kaleidoscope tests
				// ask for.
				Assert.True(nPicture > nAll / 50, "pictures drawn: " + nPicture + " of " + nAll);
			}

			// The loader is a foreground thread: the program ends only once it has stopped.
			Thread oLoader = (Thread)typeof(ImageManager).GetField("m_oThread", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ImagesOf(oView));
			oForm.Close();
			Assert.True(oLoader.Join(1000), "the image loader ends when the form closes");
			Directory.Delete(sFolder, true);
		}

		[Theory]
		[InlineData(typeof(ImageManager))]
		[InlineData(typeof(MELSALIO.ScreenSavers.Slideshow2D.Classes.ImageManager))]
		[InlineData(typeof(MELSALIO.ScreenSavers.Slideshow2D.ImageManager))]
		public void EachPictureLoadsOnceWhileTheStripTakesAndGivesBackImages(Type oManagerType)
		{
			string sFolder = MakeCopies(40);
			string[] arFiles = Directory.GetFiles(sFolder).OrderBy(s => s).ToArray();
			// dynamic lets the same calls bind at run time on whichever of the three manager types
			// is created.
			dynamic oImages = Activator.CreateInstance(oManagerType);
			// A cap of 1000 is far above the 43 files, so the cap cannot be what keeps a file from
			// loading.
			oImages.MaxLoadedImages = 1000;
			oImages.AddFromFolder(sFolder);

			// Like the strip, the UI thread takes the first image out and gives it back at the end
			// while the loader thread adds what it loads.
			DateTime oEnd = DateTime.Now.AddSeconds(10);
			// The loop ends when every file is in, or after 10 s. Rotating an image leaves the
			// count unchanged, so only the loader raises it.
			while (oImages.ImagesCount < arFiles.Length && DateTime.Now < oEnd)
			{
				if (oImages.ImagesCount > 0)
				{
					dynamic oFirst = oImages[0];
					oImages.RemoveAt(0);
					oImages.AddImage(oFirst);
				}
			}
			oImages.Stop();
			string[] arLoaded = new string[oImages.ImagesCount];
			for (int i = 0; i < arLoaded.Length; i++)
			{
				// A null entry gives a null path, which cannot match any file name.
				arLoaded[i] = oImages[i] == null ? null : oImages[i].Path;
			}
			// Sorting both sides makes the loading order irrelevant, while a file loaded twice or
			// lost still gives a different list.
			Assert.Equal(arFiles, arLoaded.OrderBy(s => s));
			Directory.Delete(sFolder, true);
		}

		[Fact]
		public void Slideshow2DViewDrawsAWholeCycleWhileTheLoaderAddsImages()
		{
			string sFolder = MakeCopies(20);
			Slideshow2DView oView = new Slideshow2DView();
			oView.Size = new Size(776, 480);
			// MakeCopies(20) gives 23 pictures for the loader to add.
			oView.Images.AddFromFolder(sFolder);

			// The loader thread adds the pictures while the frames are drawn. After 610 frames the
			// shown picture goes back to the strip.
			using (Bitmap oFrame = new Bitmap(776, 480))
			using (Graphics oGraphics = Graphics.FromImage(oFrame))
			{
				// 700 frames go past the 610 after which the shown picture returns, so a whole
				// cycle runs. There is no assertion: the test passes if Render never throws.
				for (int i = 0; i < 700; i++)
				{
					oView.Render(oGraphics);
				}
			}
			oView.Images.Stop();
			oView.Dispose();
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
			// The form is never shown, so FromOptions alone must create the album view and its
			// list of paths, one per picture.
			oForm.FromOptions(oOptions);
			ViewSlideshow3DAlbum oView = Assert.IsType<ViewSlideshow3DAlbum>(oForm.Controls["view1"]);
			Assert.Equal(KaleidoscopeTests.Colors.Length, oView.Images.PathsCount);
			oForm.Dispose();
			Directory.Delete(sFolder, true);
		}
	}
}
