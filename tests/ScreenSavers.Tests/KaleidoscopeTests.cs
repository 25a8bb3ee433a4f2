/*
 * Tests that the kaleidoscope saver loads the right number of textures for each image set and
 * draws them. It also checks that its views go on when a picture change is due with no pictures.
 * Finally, it checks that the settings panel keeps the set and passes folder paths through the
 * folders dialog into Options that the form then reads. MakePictures and IsPicture are shared with
 * the slideshow tests: the first writes one solid PNG per entry of Colors, the second accepts
 * pixels near those colours.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MELSALIO.Classes;
using MELSALIO.ScreenSavers.Forms;
using Xunit;
using KaleidoscopeConfig = MELSALIO.ScreenSavers.Kaleidoscope.Config.ConfigKaleidoscope;
using KaleidoscopeForm = MELSALIO.ScreenSavers.Kaleidoscope.FormMain;
using KaleidoscopeView = MELSALIO.ScreenSavers.Kaleidoscope.Views.ViewKaleidoscope;

namespace MELSALIO.Tests
{
	public class KaleidoscopeTests
	{
		/// <summary>The colours of the pictures that MakePictures writes.</summary>
		internal static readonly Color[] Colors = { Color.FromArgb(255, 0, 0), Color.FromArgb(0, 255, 0), Color.FromArgb(0, 0, 255) };

		/// <summary>A temporary folder with one small solid picture of each colour.</summary>
		internal static string MakePictures()
		{
			// A GUID suffix gives each call its own folder, so tests never share files; each
			// caller deletes its folder.
			string sFolder = Path.Combine(Path.GetTempPath(), "pictures-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(sFolder);
			for (int i = 0; i < Colors.Length; i++)
			{
				using (Bitmap oBitmap = new Bitmap(160, 120))
				{
					using (Graphics oGraphics = Graphics.FromImage(oBitmap))
					{
						oGraphics.Clear(Colors[i]);
					}
					// Files are named picture0 to picture2 in the order of Colors; MakeCopies
					// relies on picture0.
					oBitmap.Save(Path.Combine(sFolder, "picture" + i + ".png"), ImageFormat.Png);
				}
			}
			return sFolder;
		}

		/// <summary>True for a pixel within a small distance of one of the pictures' colours.</summary>
		internal static bool IsPicture(Color oColor)
		{
			// The sum of absolute channel differences must be below 60. For example, (230,20,10)
			// against red gives 25+20+10=55 and passes, while (200,40,0) gives 55+40=95 and fails.
			return Colors.Any(c => Math.Abs(c.R - oColor.R) + Math.Abs(c.G - oColor.G) + Math.Abs(c.B - oColor.B) < 60);
		}

		private static KaleidoscopeView ShowForm(Options oOptions, out KaleidoscopeForm oForm)
		{
			oForm = new KaleidoscopeForm();
			oForm.FullScreen = false;
			oForm.FromOptions(oOptions);
			oForm.Show();
			Ui.Pump(700);
			// The view is looked up by its control name; with no control of that name, the cast
			// yields null.
			return (KaleidoscopeView)oForm.Controls["viewKaleidoscope1"];
		}

		private static Options KaleidoscopeOptions(string sImagesSet, string sPaths)
		{
			Options oOptions = new Options();
			oOptions.GetOptions("Kaleidoscope").SetValue("ImagesSet", sImagesSet);
			oOptions.GetOptions("Kaleidoscope").SetValue("PathsImages", sPaths);
			return oOptions;
		}

		[Theory]
		[InlineData("1", 29)]	// built-in pictures, K01
		[InlineData("2", 12)]	// built-in icons, K02
		[InlineData("0", 29)]	// pictures from folders with no folder: the built-in pictures
		public void BuiltInSetsShowInTheWindow(string sImagesSet, int nTextures)
		{
			KaleidoscopeForm oForm;
			KaleidoscopeView oView = ShowForm(KaleidoscopeOptions(sImagesSet, ""), out oForm);
			// Expected texture counts come from the inline data. Set 0 with an empty path must
			// fall back to the same count as set 1.
			Assert.Equal(nTextures, oView.TextureManager.Count);
			using (Bitmap oShot = Ui.Capture(oView))
			{
				// The placeholder pictures are white.
				int nAll = Ui.Count(oShot, c => true);
				int nWhite = Ui.Count(oShot, c => c.GetBrightness() > 0.9f);
				Assert.True(nWhite > nAll / 2, "pictures drawn: " + nWhite + " of " + nAll);
			}
			oForm.Close();
		}

		[Theory]
		[InlineData(typeof(KaleidoscopeView))]
		[InlineData(typeof(MELSALIO.ScreenSavers.Kaleidoscope.ViewKaleidoscope))]
		public void ViewWithoutPicturesGoesOnWhenThePictureChangeIsDue(Type oViewType)
		{
			Form oForm = new Form();
			Control oView = (Control)Activator.CreateInstance(oViewType);
			oView.Dock = DockStyle.Fill;
			oForm.Controls.Add(oView);
			oForm.Show();
			Ui.Pump(300);
			// The change interval of 60 s has passed.
			oViewType.GetField("m_oTextureChangeTime", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(oView, DateTime.Now.AddSeconds(-61));
			Ui.Pump(300);
			oForm.Close();
		}

		[Fact]
		public void FolderSetShowsThePicturesOfTheFolder()
		{
			string sFolder = MakePictures();
			KaleidoscopeForm oForm;
			KaleidoscopeView oView = ShowForm(KaleidoscopeOptions("0", sFolder), out oForm);
			// There is one texture per picture in the folder, three in all.
			Assert.Equal(Colors.Length, oView.TextureManager.Count);
			using (Bitmap oShot = Ui.Capture(oView))
			{
				int nAll = Ui.Count(oShot, c => true);
				int nPicture = Ui.Count(oShot, IsPicture);
				Assert.True(nPicture > nAll / 2, "pictures drawn: " + nPicture + " of " + nAll);
			}
			oForm.Close();
			Directory.Delete(sFolder, true);
		}

		[Fact]
		public void PanelKeepsTheSetAndWritesTheFoldersOfTheDialog()
		{
			string sFolder = MakePictures();
			Form oHost = new Form();
			KaleidoscopeConfig oConfig = new KaleidoscopeConfig();
			oHost.Controls.Add(oConfig);
			// "/old" matters only as a value: it must reach the dialog unchanged.
			oConfig.FromOptions(KaleidoscopeOptions("0", "/old"));
			oHost.Show();
			Ui.Pump(100);

			// The dialog is modal: it is filled in and closed from inside its loop.
			string sShown = null;
			Form oDialog = Ui.WhenShown(() => ((Button)oConfig.Controls["buttonFolders"]).PerformClick(), f =>
			{
				// The dialog's Paths is read before being overwritten, so sShown shows what the
				// panel passed in.
				sShown = ((FormFolders)f).Paths;
				((FormFolders)f).Paths = sFolder;
				f.Close();
			});
			Assert.IsType<FormFolders>(oDialog);

			Options oOptions = new Options();
			oConfig.ToOptions(oOptions);
			oHost.Close();
			Assert.Equal("/old", sShown);
			// The set stays 0 while only the folders change.
			Assert.Equal("0", oOptions.GetOptions("Kaleidoscope").GetValue("ImagesSet", ""));
			Assert.Equal(sFolder, oOptions.GetOptions("Kaleidoscope").GetValue("PathsImages", ""));

			KaleidoscopeForm oForm;
			KaleidoscopeView oView = ShowForm(oOptions, out oForm);
			Assert.Equal(Colors.Length, oView.TextureManager.Count);
			oForm.Close();
			Directory.Delete(sFolder, true);
		}
	}
}
