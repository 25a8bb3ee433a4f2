namespace MELSALIO.ScreenSavers.Kaleidoscope
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;

    using MELSALIO.Classes;
    using MELSALIO.Classes.OpenGL.Utility;
    using MELSALIO.ScreenSavers;
    using MELSALIO.ScreenSavers.Properties;
    using MELSALIO.ScreenSavers.Forms;
    using MELSALIO.ScreenSavers.Kaleidoscope.Views;

    public partial class FormMain : BaseForm
    {
        private System.ComponentModel.IContainer components = null;
        private MELSALIO.ScreenSavers.Kaleidoscope.Views.ViewKaleidoscope view;

        //----------------------------------------
        //
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.view = new MELSALIO.ScreenSavers.Kaleidoscope.Views.ViewKaleidoscope();
            this.SuspendLayout();
            // 
            // viewKaleidoscope1
            // 
            this.view.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.view.BackColor = System.Drawing.Color.Black;
            this.view.CurrentTextureNext = 1;
            this.view.DoubleSurfaces = true;
            this.view.Location = new System.Drawing.Point(1, 1);
            this.view.Name = "viewKaleidoscope1";
            this.view.Size = new System.Drawing.Size(774, 478);
            this.view.TabIndex = 0;
            this.view.Text = "viewKaleidoscope1";
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(776, 480);
            this.Controls.Add(this.view);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimumSize = new System.Drawing.Size(270, 180);
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MELSALIO-ScreenSavers-Kaleidoscope";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
