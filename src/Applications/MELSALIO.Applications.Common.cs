/*
 * Reports whether any element of the array, lowercased, starts with the given prefix; a null or
 * empty array gives false.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;

namespace MELSALIO.Applications
{
	public class Common
	{
		public static bool IsParamUsed(string[] arrParams, string strParam)
		{
			if (arrParams == null || arrParams.Length < 1)
			{
				return false;
			}

			for (int i = 0; i < arrParams.Length; i++)
			{
				string strText = arrParams[i];

				if (strText.ToLower().StartsWith(strParam))
				{
					return true;
				}
			}

			return false;
		}
	}
}
