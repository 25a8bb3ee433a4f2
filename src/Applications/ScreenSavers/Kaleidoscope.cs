/*
 * Starts the kaleidoscope program, with command-line switches choosing the outcome: the about
 * form, an immediate exit, or the main form, windowed or full screen.
 */
using System.Windows.Forms;

using MELSALIO.ScreenSavers.Forms;

namespace MELSALIO.Applications.ScreenSavers
{
	public class Kaleidoscope
	{
		public static void Main(string[] arrParams)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			if(Common.IsParamUsed(arrParams, "/c") ||
				Common.IsParamUsed(arrParams, "-c"))
			{
				Application.Run(new FormAbout());
				return;
			}

			if(Common.IsParamUsed(arrParams, "/p") ||
				Common.IsParamUsed(arrParams, "-p"))
			{
				// A /p or -p switch ends the program here, before any form is created.
				return;
			}

			MELSALIO.ScreenSavers.Kaleidoscope.FormMain oFormMain = new MELSALIO.ScreenSavers.Kaleidoscope.FormMain();
			// Without /s or -s, the main form runs with FullScreen false.
			oFormMain.FullScreen = Common.IsParamUsed(arrParams, "/s") ||
				Common.IsParamUsed(arrParams, "-s");

			Application.Run(oFormMain);
		}
	}
}
