/*
 * Shows a label at the bottom-left of a form during odd minutes and hides it during even ones. A
 * one-second timer rechecks the clock, and AddToForm attaches the label only once per form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MELSALIO.ScreenSavers.Forms
{
	/// <summary>Label class for hiden showing (on/off by turns with timer) website address.</summary>
	public class HideLabel : Label
	{
        private Timer m_oTimer = new Timer();

		public HideLabel()
			: base()
		{
			Name = "labelHide";
			Text = "http://screensavers.example";
			Size = new Size(100, 18);
			BackColor = Color.Black;
			ForeColor = Color.White;
            Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			TextAlign = ContentAlignment.MiddleCenter;
			Visible = false;
            m_oTimer.Interval = 1000;
            m_oTimer.Tick += new System.EventHandler(timer_Tick);
            m_oTimer.Enabled = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				m_oTimer.Dispose();
			base.Dispose(disposing);
		}

		private void timer_Tick(object sender, System.EventArgs e)
		{
            bool bVisible = Visible;
            if (!DesignMode)
            { // normal mode
                // Odd minutes show the label and even ones hide it: at 10:31 it is visible, at
                // 10:32 hidden. In design mode the current visibility is kept.
                bVisible = DateTime.Now.Minute % 2 == 1;
            }
            if (bVisible != Visible)
                Visible = bVisible;
		}

        public bool AddToForm(Form oForm)
        {
            // Any control with the same Name means the label is already there, so nothing is added
            // and false is returned.
            for (int i = 0; i < oForm.Controls.Count; i++)
                if (oForm.Controls[i].Name == Name)
                    return false;
            // Sits flush with the bottom-left of the client area, and the bottom-left anchor keeps
            // it there when the form resizes.
            Location = new Point(0, oForm.ClientSize.Height - Height);
            oForm.Controls.Add(this);
            BringToFront();
            return true;
        }
	}
}
