namespace MELSALIO.ScreenSavers.Clocks.DigitalSimple
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using MELSALIO.Classes;
    using MELSALIO.ScreenSavers.Forms;

    /// <summary>
    /// Main form of the simple digital clock. The view is named in full: inside this namespace the
    /// short name ViewClockDigitalSimple is the older copy without a Preset.
    /// </summary>
    public class FormMain : BaseForm
    {
        private System.ComponentModel.IContainer components = null;
        private MELSALIO.ScreenSavers.Clocks.DigitalSimple.Views.ViewClockDigitalSimple view1;

        //----------------------------------------
        //
        public FormMain()
        {
            this.InitializeComponent();
        }

        //----------------------------------------
        //
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            view1.Focus();
        }

        //----------------------------------------
        // Must run before the window is shown: the view decides on its desktop background when
        // its handle is created.
        public override bool FromOptions(Options oOptions)
        {
            try
            {
                Options oClock = oOptions.GetOptions("Clock");
                Options oDigitalSimple = oClock.GetOptions("DigitalSimple");
                view1.Preset.FromOptions(oDigitalSimple);
            }
            catch { }

            return true;
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.view1 = new MELSALIO.ScreenSavers.Clocks.DigitalSimple.Views.ViewClockDigitalSimple();
            this.SuspendLayout();
            // 
            // view1
            // 
            this.view1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.view1.Location = new System.Drawing.Point(0, 0);
            this.view1.Name = "view1";
            this.view1.Size = new System.Drawing.Size(776, 480);
            this.view1.TabIndex = 0;
            this.view1.Text = "view1";
            this.view1.MouseDown += new MouseEventHandler(this.OnMouseDown);
            this.view1.KeyDown += new KeyEventHandler(this.OnKeyDown);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(776, 480);
            this.Controls.Add(this.view1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimumSize = new System.Drawing.Size(270, 180);
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MELSALIO-ScreenSavers-Clock";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
