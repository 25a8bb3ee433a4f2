using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MELSALIO.Classes;
using MELSALIO.ScreenSavers.Forms;
using Xunit;

namespace MELSALIO.Tests
{
	/// <summary>The program's start, run in this process: the options file is where the program keeps it.</summary>
	public class AppTests : IDisposable
	{
		/// <summary>
		/// Runs a Main as the program's start does; once a form of its own shows, hands it to the
		/// action, which closes it.
		/// </summary>
		public static Form RunMain(Type oProgram, string[] arParams, Action<Form> fOnShown)
		{
			return Ui.WhenShown(() => oProgram.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(null, new object[] { arParams }), fOnShown);
		}

		private static Form RunApp(params string[] arParams)
		{
			return RunMain(typeof(BaseForm).Assembly.GetType("MELSALIO.ScreenSavers.App"), arParams, f => f.Close());
		}

		public void Dispose()
		{
			File.Delete(Path.Combine(Application.StartupPath, "MELSALIO-ScreenSavers.scr.Options"));
		}

		[Theory]
		[InlineData("Trees", "/s", typeof(MELSALIO.ScreenSavers.Trees.FormMain), true)]
		[InlineData("Nonsense", "", typeof(MELSALIO.ScreenSavers.Fractals.FormMain), false)]
		public void StartRunsTheSaverOfTheOptionsFile(string sType, string sSwitch, Type oForm, bool bFullScreen)
		{
			Options oOptions = new Options();
			oOptions.SetValue("ScreenSaverType", sType);
			Assert.True(MELSALIO.ScreenSavers.Classes.Common.OptionsSave(oOptions));
			BaseForm oShown = (BaseForm)RunApp(sSwitch);
			Assert.IsType(oForm, oShown);
			Assert.Equal(bFullScreen, oShown.FullScreen);
		}

		[Fact]
		public void SettingsWindowSavesTheChosenSaverForTheNextStart()
		{
			Type oApp = typeof(BaseForm).Assembly.GetType("MELSALIO.ScreenSavers.App");
			string sChosen = null;
			Form oAbout = RunMain(oApp, new[] { "/c" }, f =>
			{
				// The trees, and in their panel the clock turned off.
				ListBox oTypes = (ListBox)f.Controls["listBoxTypes"];
				oTypes.SelectedIndex = 4;
				sChosen = oTypes.SelectedItem.ToString();
				Control oPanel = f.Controls["panelConfig"].Controls[0];
				((CheckBox)oPanel.Controls["checkBoxShowClock"]).Checked = false;
				f.Close();
			});
			Assert.IsType<FormAbout>(oAbout);
			Assert.Equal("Growing trees with clock", sChosen);

			bool bShowTime = true;
			Form oNext = RunMain(oApp, new string[0], f =>
			{
				bShowTime = ((MELSALIO.ScreenSavers.Trees.ViewTrees)f.Controls["view1"]).ShowTime;
				f.Close();
			});
			Assert.IsType<MELSALIO.ScreenSavers.Trees.FormMain>(oNext);
			Assert.False(bShowTime);
		}

		[Fact]
		public void PreviewReturnsAtOnce()
		{
			Assert.Null(RunMain(typeof(BaseForm).Assembly.GetType("MELSALIO.ScreenSavers.App"), new[] { "/p:1234" }, f => f.Close()));
		}
	}
}
