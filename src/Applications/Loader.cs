using System;
using System.Windows.Forms;
using MELSALIO.Classes;

namespace MELSALIO.Applications
{
	/// <summary>
	/// Base loader
	/// </summary>
    internal static class Loader
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        private static void Main(string[] arrParams)
        {
			//determine which application to start
			string strGeneralStartUp = System.Windows.Forms.Application.ExecutablePath + "." + "Options";
			MELSALIO.Classes.Options oOptions = new MELSALIO.Classes.Options();
			//check general setup
			if (!oOptions.FromXmlFile(strGeneralStartUp))
			{
				//check direct application setup
				oOptions.FromXmlFile(System.Windows.Forms.Application.StartupPath + @"\MELSALIO-ScreenSavers.scr.Options");
			}
			// Only the exact value "Clocks" picks the clock. Anything else, or no options file at
			// all, starts the fractals.
			string strValue = oOptions.GetValue("ScreenSaverType", "Fractals");
			if (strValue == "Clocks")
			{
				//start clock
				MELSALIO.Applications.ScreenSavers.Clocks.Main(arrParams);
			}
			else
			{
				//start fractals
				MELSALIO.Applications.ScreenSavers.Fractals.Main(arrParams);
			}
        }
    }
}
