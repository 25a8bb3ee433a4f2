/*
 * Starts the snowflakes program, with command-line switches choosing the outcome: the about form,
 * an immediate exit, or the main form, windowed or full screen.
 */
using System.Windows.Forms;

using MELSALIO.ScreenSavers.Forms;

namespace MELSALIO.Applications.ScreenSavers
{
	public class Snowflakes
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
				// A /p or -p switch exits before any form exists.
				return;
			}

			MELSALIO.ScreenSavers.Snowflakes.FormMain oFormMain = new MELSALIO.ScreenSavers.Snowflakes.FormMain();
			// FullScreen is true only when /s or -s is present.
			oFormMain.FullScreen = Common.IsParamUsed(arrParams, "/s") ||
				Common.IsParamUsed(arrParams, "-s");

			Application.Run(oFormMain);
		}
	}
}
