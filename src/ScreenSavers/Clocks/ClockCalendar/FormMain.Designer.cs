namespace MELSALIO.ScreenSavers.Clocks.ClockCalendar
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;

    using MELSALIO.Classes;
    using MELSALIO.ScreenSavers;
    using MELSALIO.ScreenSavers.Clocks;
    using MELSALIO.ScreenSavers.Clocks.ClockCalendar.Views;
    using MELSALIO.ScreenSavers.Forms;

    public class FormMain : BaseForm
    {
        private System.ComponentModel.IContainer components = null;
        private MELSALIO.ScreenSavers.Clocks.ClockCalendar.Views.ViewClockCalendar view1;

        //----------------------------------------
        //
        public FormMain()
        {
            this.InitializeComponent();

            view1.MouseDown += new MouseEventHandler(this.OnMouseDown);
            view1.KeyDown += new KeyEventHandler(this.OnKeyDown);
        }

        //----------------------------------------
        //
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            view1.Focus();
        }

        //----------------------------------------
        //
        public override bool FromOptions(Options oOptions)
        {
            try
            {
                Options oClock = oOptions.GetOptions("Clock");
                Options oClockCalendar = oClock.GetOptions("ClockCalendar");
                view1.Preset.FromOptions(oClockCalendar);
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
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.view1 = new MELSALIO.ScreenSavers.Clocks.ClockCalendar.Views.ViewClockCalendar();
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
