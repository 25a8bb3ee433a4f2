/*
 * Entry point that chooses what to run from the command line. A configuration switch opens the
 * about form, a preview switch ends without showing anything, and any other call loads the saved
 * options and runs one screen saver form. The form type comes from the ScreenSaverType option, the
 * /s switch makes it full screen, and the options are applied before the message loop starts.
 */
using System;
using System.Windows.Forms;
using MELSALIO.Classes;
using MELSALIO.ScreenSavers.Classes;
using MELSALIO.ScreenSavers.Forms;
using MELSALIO.ScreenSavers.Fractals;
using MELSALIO.ScreenSavers.Clocks.ClockCalendar;
using MELSALIO.ScreenSavers.Clocks.DigitalSimple;
using MELSALIO.ScreenSavers.Clocks.Flip3D;
using MELSALIO.ScreenSavers.Trees;
using MELSALIO.ScreenSavers.Snowflakes;
using MELSALIO.ScreenSavers.Kaleidoscope;
using MELSALIO.ScreenSavers.Amoeba;
using MELSALIO.ScreenSavers.Matrix;
using MELSALIO.ScreenSavers.Slideshow;
using MELSALIO.ScreenSavers.Puzzle;

namespace MELSALIO.ScreenSavers
{
	internal static class App
	{
		/// <summary>The main entry point for the application.</summary>
		[STAThread]
		static void Main(string[] arrParams)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			// IsParamUsed matches by prefix, so an argument such as "/c:1234" also counts as the
			// configuration switch; both slash and dash spellings are accepted.
			if (Common.IsParamUsed(arrParams, "/c") || Common.IsParamUsed(arrParams, "-c"))
			{
				FormAbout oForm = new FormAbout();
				Application.Run(oForm);
			}
			else if (Common.IsParamUsed(arrParams, "/p") || Common.IsParamUsed(arrParams, "-p"))
			{
			}
			else
			{
				Options oOptions = new Options();
				Classes.Common.OptionsLoad(oOptions);
				
				// A missing or unrecognized type falls through to the final else, so Fractals is
				// the default.
				string sType = oOptions.GetValue("ScreenSaverType", "Fractals");

				BaseForm oForm = null;
				if (sType == "Clocks-Calendar")
				{
					// Calendar clock
					oForm = new Clocks.ClockCalendar.FormMain();
				}
				else if (sType == "Clocks-DigitalSimple")
				{
					// Simple digital clock
					oForm = new Clocks.DigitalSimple.FormMain();
				}
				else if (sType == "Clocks-Flip3D")
				{
					// Flip clock
					oForm = new Clocks.Flip3D.FormMain();
				}
				else if (sType == "Trees")
				{
					// Tree
					oForm = new Trees.FormMain();
				}
				else if (sType == "Snowflakes")
				{
					// Snowflakes
					oForm = new Snowflakes.FormMain();
				}
				else if (sType == "Kaleidoscope")
				{
					// Kaleidoscope
					oForm = new Kaleidoscope.FormMain();
				}
				else if (sType == "Amoeba")
				{
					// Amoeba
					oForm = new Amoeba.FormMain();
				}
				else if (sType == "Matrix")
				{
					// Matrix
					oForm = new Matrix.FormMain();
				}
				else if (sType == "Slideshow2D")
				{
					// Slideshow
					oForm = new Slideshow.FormMain();
				}
				else if (sType == "Puzzle")
				{
					// Puzzle
					oForm = new Puzzle.FormMain();
				}
				else
				{
					// Fractals
					oForm = new Fractals.FormMain();
				}

				if (oForm != null)
				{
					// FullScreen and FromOptions must be set before Application.Run, which blocks
					// until the form closes.
					oForm.FullScreen = Common.IsParamUsed(arrParams, "/s") || Common.IsParamUsed(arrParams, "-s");
					oForm.FromOptions(oOptions);
					Application.Run(oForm);
				}
			}
		}
	}
}
