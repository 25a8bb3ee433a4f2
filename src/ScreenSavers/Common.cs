/*
 * Holds a command-line helper shared by the screen saver entry point.
 */
using System;
using System.Windows.Forms;
using MELSALIO.ScreenSavers.Forms;
using MELSALIO.Classes;


namespace MELSALIO.ScreenSavers
{
	public class Common
	{

		static public bool IsParamUsed(string[] arParams, string sParam)
		{
			if (arParams == null || arParams.Length < 1)
			{
				return false;
			}
			for (int i=0; i<arParams.Length; i++)
			{
				// Only the argument is lowercased, so sParam must be passed in lower case; a
				// prefix match also accepts forms like "/c:123".
				if (arParams[i].ToLower().StartsWith(sParam))
				{
					return true;
				}
			}
			return false;
		}
	}
}
