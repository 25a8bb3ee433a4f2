/*
 * Shows a color as a 24×24 swatch. A click opens a color dialog, and pressing OK stores the chosen
 * color, sets Selected and raises SelectedColorChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace MELSALIO.ScreenSavers.Matrix.Controls
{
    public class ColorPicker : Label
    {
        /// <summary>
        /// Sent when this control's value changed 
        /// </summary>
        public event EventHandler  SelectedColorChanged;

        /// <summary>
        /// This becomes true only after a dialog is confirmed. Setting SelectedColor directly
        /// neither sets it nor raises the event.
        /// </summary>
        private bool               m_bSelected      = false;
        private Color              m_oSelectedColor = Color.Empty;



        public bool Selected
        {
            get { return m_bSelected; }
            set { m_bSelected = value; }
        }

        public Color SelectedColor
        {
            get { return m_oSelectedColor; }
            set 
            { 
                m_oSelectedColor = value;
                // Color.Empty has alpha 0, so an unset picker, or any color that is not fully
                // opaque, shows the default control background.
                if(m_oSelectedColor.A < 255)
                {
                    BackColor = SystemColors.Control;
                }
                else
                {
                    BackColor = m_oSelectedColor;
                }
            }
        }

        public ColorPicker()
        {
            Text = "";
            
            AutoSize = false;
            Size = new Size(24, 24);
            BorderStyle = BorderStyle.Fixed3D;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick (e);

            using(ColorDialog oDialog = new ColorDialog())
            {
                oDialog.Color = SelectedColor;

                // Cancelling leaves the color and the flag unchanged and raises nothing.
                if(oDialog.ShowDialog() != DialogResult.OK)
                    return;

                SelectedColor = oDialog.Color;

                m_bSelected = true;
                // Handlers receive null event arguments, not EventArgs.Empty.
                if(SelectedColorChanged != null)
                    SelectedColorChanged(this, null);
            }
        }
    }
}
