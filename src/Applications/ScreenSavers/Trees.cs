/*
 * Starts the trees program: /c or -c shows the about form, /p or -p exits at once, and otherwise
 * the trees main form runs, full screen only when /s or -s is given.
 */
using System.Windows.Forms;

using MELSALIO.Classes.OpenGL.Utility;
using MELSALIO.Applications.ScreenSavers;
using MELSALIO.ScreenSavers.Forms;

namespace MELSALIO.Applications.ScreenSavers
{
	public class Trees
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
				// Returning here leaves no window and no message loop.
				return;
			}

			MELSALIO.ScreenSavers.Trees.FormMain oFormMain = new MELSALIO.ScreenSavers.Trees.FormMain();
			oFormMain.FullScreen = Common.IsParamUsed(arrParams, "/s") ||
				Common.IsParamUsed(arrParams, "-s");

			// Application.Run returns only when the main form closes.
			Application.Run(oFormMain);
		}
	}
}
