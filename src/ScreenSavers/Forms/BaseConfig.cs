using System.Windows.Forms;
using MELSALIO.Classes;

namespace MELSALIO.ScreenSavers.Forms
{
	/// <summary>Base of the settings panels that FormAbout shows for a saver.</summary>
	public class BaseConfig : UserControl
	{
		public virtual bool FromOptions(Options oOptions)
		{
			return true;
		}

		public virtual bool ToOptions(Options oOptions)
		{
			return true;
		}
	}
}
