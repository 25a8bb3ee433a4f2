using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MELSALIO.Classes;

namespace MELSALIO.ScreenSavers.Forms
{
	/// <summary>
	/// Base of every saver's main form: windowed or full screen, closed by a click or a key in
	/// full screen, with the HideLabel on it.
	/// </summary>
	public class BaseForm : Form
	{
		private bool m_bFullScreen = false;
		private HideLabel m_oLabel = new HideLabel();
		private List<BlankForm> m_arBlankForms = new List<BlankForm>();

		public HideLabel Label
		{
			get { return m_oLabel; }
		}

		/// <summary>
		/// Windowed: sizable with its boxes. Full screen: borderless, on top, cursor hidden, over
		/// the first screen, with every other monitor blanked.
		/// </summary>
		public bool FullScreen
		{
			get { return m_bFullScreen; }
			set
			{
				m_bFullScreen = value;
				if (!m_bFullScreen)
				{
					FormBorderStyle = FormBorderStyle.Sizable;
					MaximizeBox = true;
					MinimizeBox = true;
					ControlBox = true;
				}
				else
				{
					FormBorderStyle = FormBorderStyle.None;
					MaximizeBox = false;
					MinimizeBox = false;
					ControlBox = false;
					TopMost = true;
					Cursor.Hide();
					StartPosition = FormStartPosition.Manual;
					Bounds = Screen.AllScreens[0].Bounds;
					for (int i = m_arBlankForms.Count + 1; i < Screen.AllScreens.Length; i++)
					{
						m_arBlankForms.Add(new BlankForm(i));
					}
				}
			}
		}

		public virtual bool FromOptions(Options oOptions)
		{
			return true;
		}

		protected void OnMouseDown(object sender, MouseEventArgs e)
		{
			if (m_bFullScreen)
			{
				Close();
			}
		}

		protected void OnKeyDown(object sender, KeyEventArgs e)
		{
			if (m_bFullScreen)
			{
				Close();
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			m_oLabel.AddToForm(this);
			if (m_bFullScreen)
			{
				foreach (BlankForm oBlank in m_arBlankForms)
				{
					oBlank.Show();
				}
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			foreach (BlankForm oBlank in m_arBlankForms)
			{
				oBlank.Close();
			}
			base.OnFormClosed(e);
		}
	}
}
