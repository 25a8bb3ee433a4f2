/*
 * Tests which saver form the loader opens for the ScreenSaverType read from an options file next
 * to the running executable.
 */
using System;
using System.IO;
using System.Windows.Forms;
using MELSALIO.Classes;
using Xunit;

namespace MELSALIO.Tests
{
	public class LoaderTests
	{
		[Theory]
		[InlineData("Clocks", typeof(MELSALIO.ScreenSavers.Clocks.FormMain))]
		[InlineData("Clocks-Calendar", typeof(MELSALIO.ScreenSavers.Fractals.FormMain))]
		public void LoaderStartsTheOlderClockOnlyForClocks(string sType, Type oForm)
		{
			// The loader reads the options beside its own executable.
			string sPath = Application.ExecutablePath + ".Options";
			Options oOptions = new Options();
			oOptions.SetValue("ScreenSaverType", sType);
			Assert.True(oOptions.ToXmlFile(sPath));
			try
			{
				// Loader is looked up by name in the assembly of Common. The form that RunMain
				// returns must have the type given in the inline data, and the finally block
				// deletes the options file even when the assertion fails.
				Type oLoader = typeof(MELSALIO.Applications.Common).Assembly.GetType("MELSALIO.Applications.Loader");
				Assert.IsType(oForm, AppTests.RunMain(oLoader, new string[0], f => f.Close()));
			}
			finally
			{
				File.Delete(sPath);
			}
		}
	}
}
