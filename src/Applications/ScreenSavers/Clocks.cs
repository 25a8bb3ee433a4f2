using System;
using System.Windows.Forms;

namespace MELSALIO.Applications.ScreenSavers
{
	/// <summary>
	/// Clocks screensaver loader
	/// </summary>
	public class Clocks
	{
        /// <summary>
        /// Program entry point
        /// </summary>
        /// <param name="arrParams">Command line parameters</param>
        public static void Main(string[] arrParams)
        {
			// Must run before any form is created.
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			//determine how to start
			if (
				IsParamUsed(arrParams, "/c") ||
				IsParamUsed(arrParams, "-c"))
            {
				//configure
				MELSALIO.ScreenSavers.Forms.FormAbout oForm = new MELSALIO.ScreenSavers.Forms.FormAbout();
				Application.Run(oForm);
            }
            else if (
				IsParamUsed(arrParams, "/p") ||
				IsParamUsed(arrParams, "-p"))
            {
				//preview is not supported
            }
            else
            {
				//create and run screen saver
				MELSALIO.ScreenSavers.Clocks.FormMain oForm = new MELSALIO.ScreenSavers.Clocks.FormMain();
				// Reached only without /c or /p, so the about box takes precedence. Without /s the
				// clock opens in a sizable window.
				oForm.FullScreen = 
					IsParamUsed(arrParams, "/s") ||
					IsParamUsed(arrParams, "-s");
				Application.Run(oForm);
            }
        }

		/// <summary>
		/// Determine if specific parameter is used
		/// </summary>
		/// <param name="arrParams">All parameters</param>
		/// <param name="strParam">Parameter to find</param>
		/// <returns>True if specified param is found</returns>
		private static bool IsParamUsed(string[] arrParams, string strParam)
		{
			// Null or empty arguments match nothing, so the saver then starts windowed.
			if ((arrParams == null) ||
				(arrParams.Length < 1))
			{
				return false;
			}
			for (int i = 0; i < arrParams.Length; i++)
			{
				// Prefix match on the lowercased argument, so "/S" and "/s:5" both match "/s".
				// strParam must be lowercase.
				if (arrParams[i].ToLower().StartsWith(strParam))
				{
					return true;
				}
			}
			return false;
		}
	}
}
