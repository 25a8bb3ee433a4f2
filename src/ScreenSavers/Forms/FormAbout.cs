/*
 * Shows the application's about box and also lets the user pick which screen saver runs and edit
 * that saver's settings. The constructor fills the list with items that each pair a display name,
 * a preset key, a preview image and, for some savers, a settings panel held in a form field. On
 * load, the stored options are read, pushed into every settings panel, and the item whose preset
 * matches the stored type is selected. Changing the selection shows that item's preview and hosts
 * its panel in panelConfig. On closing, the selected item's settings and preset are written back
 * to the shared options object and saved.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;

using MELSALIO.Classes;
using MELSALIO.ScreenSavers.Forms;
using MELSALIO.ScreenSavers.Classes;

namespace MELSALIO.ScreenSavers.Forms
{
    /// <summary>
    /// App about form.
    /// </summary>
    public class FormAbout : Form
    {
        /// <summary>
        /// One row of the type list: Text is shown, Preset is the key stored under
        /// "ScreenSaverType", and Config is null for savers that have no settings panel.
        /// </summary>
        private class ListBoxItem
        {
            /// <summary>
            /// Item text.
            /// </summary>
            public string Text
            {
                get
                {
                    return(m_sText);
                }
            }
            
            /// <summary>
            /// Preset.
            /// </summary>
            public string Preset
            {
                get
                {
                    return(m_sPreset);
                }
            }            
            
            /// <summary>
            /// Image.
            /// </summary>
            public Image Image
            {
                get
                {
                    return(m_oImage);
                }
            }
            
            /// <summary>
            /// Configuration form.
            /// </summary>
            public BaseConfig Config
            {
                get
                {
                    return(m_oConfig);
                }
            }
            
            private string m_sText = "";
            private string m_sPreset = "";
            private Image m_oImage = null;
            private BaseConfig m_oConfig = null;
            /// <summary>
            /// Leaves Image null, so selecting such an item clears the preview label.
            /// </summary>
            public ListBoxItem(string sText, string sPreset)
            {
                m_sText = sText;
                m_sPreset = sPreset;
            }
            
            /// <summary>
            /// The image is cloned so the item owns its own copy, which the form's Dispose
            /// releases.
            /// </summary>
            public ListBoxItem(string sText, string sPreset, Image oImage)
            {
                m_sText = sText;
                m_sPreset = sPreset;
                if (oImage != null)
                {
                    m_oImage = (Image)oImage.Clone();
                }
            }
            
            /// <summary>
            /// The config panel is stored by reference, so the item and the matching form field
            /// refer to the same panel, and edits made in it are what ToOptions later reads.
            /// </summary>
            public ListBoxItem(string sText, string sPreset, Image oImage, BaseConfig oConfig)
            {
                m_sText = sText;
                m_sPreset = sPreset;
                m_oConfig = oConfig;
                if (oImage != null)
                {
                    m_oImage = (Image)oImage.Clone();
                }
            }
            
            /// <summary>
            /// Retrieves the text in the list box.
            /// </summary>
            public override string ToString()
            {
                return(m_sText);
            }
        }
        
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label labelImage;
        private System.Windows.Forms.Label labelSeparator2;
        private System.Windows.Forms.Label labelSeparator1;
        private System.Windows.Forms.Label labelProduct;
        private System.Windows.Forms.Label labelAbout;
        private System.Windows.Forms.ListBox listBoxTypes;
        private System.Windows.Forms.Label labelPreview;
        private System.Windows.Forms.Panel panelConfig;
        
        /// <summary>
        /// Shared options store: filled by FormAbout_Load, read by every settings panel, then
        /// updated and saved in OnFormClosing.
        /// </summary>
        private Options m_oOptions = new Options();
        /// <summary>
        /// Each settings panel is created once with the form and reused on every selection, so
        /// edits survive switching between items until the form closes.
        /// </summary>
        private MELSALIO.ScreenSavers.Clocks.DigitalSimple.Config.ConfigClockDigitalSimple      m_oConfigClockDigitalSimple = new MELSALIO.ScreenSavers.Clocks.DigitalSimple.Config.ConfigClockDigitalSimple();
        private MELSALIO.ScreenSavers.Clocks.ClockCalendar.Config.ConfigClockCalendar           m_oConfigClockCalendar = new MELSALIO.ScreenSavers.Clocks.ClockCalendar.Config.ConfigClockCalendar();
        private MELSALIO.ScreenSavers.Snowflakes.Config.ConfigSnowflakes                        m_oConfigSnowflakes = new MELSALIO.ScreenSavers.Snowflakes.Config.ConfigSnowflakes();
        private MELSALIO.ScreenSavers.Trees.ConfigTrees                                         m_oConfigTrees = new MELSALIO.ScreenSavers.Trees.ConfigTrees();
        private MELSALIO.ScreenSavers.Amoeba.ConfigAmoeba                                       m_oConfigAmoeba = new MELSALIO.ScreenSavers.Amoeba.ConfigAmoeba();
        private MELSALIO.ScreenSavers.Matrix.ConfigMatrix                                       m_oConfigMatrix = new MELSALIO.ScreenSavers.Matrix.ConfigMatrix();
        private MELSALIO.ScreenSavers.Slideshow.ConfigSlideshow                                 m_oConfigSlideshow = new MELSALIO.ScreenSavers.Slideshow.ConfigSlideshow();
        private MELSALIO.ScreenSavers.Puzzle.ConfigPuzzle                                       m_oConfigPuzzle = new MELSALIO.ScreenSavers.Puzzle.ConfigPuzzle();
        private MELSALIO.ScreenSavers.Kaleidoscope.Config.ConfigKaleidoscope                    m_oConfigKaleidoscope = new MELSALIO.ScreenSavers.Kaleidoscope.Config.ConfigKaleidoscope();
        
        
        /// <summary>
        /// Item order fixes the indices; index 0 is the fallback selection when the stored type
        /// matches no preset.
        /// </summary>
        public FormAbout()
        {
            InitializeComponent();
            
            Icon = MELSALIO.ScreenSavers.Properties.Resources.SE_ScreenSavers;
            
            // The designer gives this label a 3D border; it is removed at run time so only the
            // preview image shows.
            labelPreview.BorderStyle = BorderStyle.None;
                        
            // Preset strings must stay equal (ignoring case) to the values saved under
            // "ScreenSaverType"; renaming one makes a stored choice fall back to the first item.
            listBoxTypes.Items.Add(new ListBoxItem("Animated fractals", "Fractals", MELSALIO.ScreenSavers.Properties.Resources.Preview_Fractals));            
            listBoxTypes.Items.Add(new ListBoxItem("Analogue clock & calendar", "Clocks-Calendar", MELSALIO.ScreenSavers.Properties.Resources.Preview_ClockCalendar, m_oConfigClockCalendar));
            listBoxTypes.Items.Add(new ListBoxItem("Digital clock", "Clocks-DigitalSimple", MELSALIO.ScreenSavers.Properties.Resources.Preview_ClockDigitalSimple, m_oConfigClockDigitalSimple));
            listBoxTypes.Items.Add(new ListBoxItem("Flip clock in 3D", "Clocks-Flip3D", MELSALIO.ScreenSavers.Properties.Resources.Preview_ClockFlip3D));
            listBoxTypes.Items.Add(new ListBoxItem("Growing trees with clock", "Trees", MELSALIO.ScreenSavers.Properties.Resources.Preview_Trees, m_oConfigTrees));
            listBoxTypes.Items.Add(new ListBoxItem("Snowfall with clock", "Snowflakes", MELSALIO.ScreenSavers.Properties.Resources.Preview_Snowfall, m_oConfigSnowflakes));
            listBoxTypes.Items.Add(new ListBoxItem("Kaleidoscope", "Kaleidoscope", MELSALIO.ScreenSavers.Properties.Resources.Preview_Kaleioscope, m_oConfigKaleidoscope));
            listBoxTypes.Items.Add(new ListBoxItem("Amoebas", "Amoeba", MELSALIO.ScreenSavers.Properties.Resources.Preview_Amoebas, m_oConfigAmoeba));
            listBoxTypes.Items.Add(new ListBoxItem("Matrix", "Matrix", MELSALIO.ScreenSavers.Properties.Resources.Preview_Matrix, m_oConfigMatrix));
            listBoxTypes.Items.Add(new ListBoxItem("Slideshow", "Slideshow2D", MELSALIO.ScreenSavers.Properties.Resources.Preview_Slideshow2D, m_oConfigSlideshow));
            listBoxTypes.Items.Add(new ListBoxItem("Puzzle", "Puzzle", MELSALIO.ScreenSavers.Properties.Resources.Preview_Puzzle, m_oConfigPuzzle));
            
            // Attached after the list is filled; the first selection, made in FormAbout_Load, is
            // what first fires it.
            listBoxTypes.SelectedIndexChanged += new EventHandler(listBoxTypes_SelectedIndexChanged);
        }
        
        /// <summary>
        /// Clearing panelConfig only detaches the previous panel and does not dispose it, so
        /// returning to that item shows the same panel with its edits.
        /// </summary>
        private void listBoxTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Null when no item is selected; there is nothing to show.
            if (listBoxTypes.SelectedItem == null)
            {
                return;                
            }
            
            try
            {            
                ListBoxItem oSelectedItem = listBoxTypes.SelectedItem as ListBoxItem;
                
                labelPreview.Image = oSelectedItem.Image;
                
                panelConfig.Controls.Clear();
                
                // Items without a panel leave panelConfig empty.
                if (oSelectedItem.Config != null)
                {
                    oSelectedItem.Config.Location = new Point(0,0);
                    oSelectedItem.Config.Size = panelConfig.Size;
                    oSelectedItem.Config.Dock = DockStyle.Fill;
                    panelConfig.Controls.Add(oSelectedItem.Config);
                }
            }
            catch
            {                
            }
        }
        
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();            
        }
        
        /// <summary>
        /// Options must be loaded and pushed into the panels before an item is selected, so the
        /// panel shown first already holds stored values.
        /// </summary>
        private void FormAbout_Load(object sender, EventArgs e)
        {
            labelProduct.Text = GetAppName();

            // Replaces the placeholder text set in InitializeComponent.
            labelAbout.Text = "Version " + GetVersion() + "\r\n";
            labelAbout.Text += GetCopyright() + "\r\n";
            labelAbout.Text += "All rights reserved";
            
            Classes.Common.OptionsLoad(m_oOptions);
            
            m_oConfigClockCalendar.FromOptions(m_oOptions);
            m_oConfigClockDigitalSimple.FromOptions(m_oOptions);
            m_oConfigSnowflakes.FromOptions(m_oOptions);
            m_oConfigTrees.FromOptions(m_oOptions);
            m_oConfigAmoeba.FromOptions(m_oOptions);
            m_oConfigMatrix.FromOptions(m_oOptions);
            m_oConfigSlideshow.FromOptions(m_oOptions);
            m_oConfigKaleidoscope.FromOptions(m_oOptions);
            m_oConfigPuzzle.FromOptions(m_oOptions);
            
            // Example: a stored value of "snowflakes" matches "Snowflakes" ignoring case and
            // selects index 5; an unknown value matches nothing, SelectedIndex stays -1, and the
            // check below selects index 0.
            string sType = m_oOptions.GetValue("ScreenSaverType", "Fractals");

            for (int iIndex = 0; iIndex < listBoxTypes.Items.Count; iIndex ++)
            {
                if (String.Compare((listBoxTypes.Items[iIndex] as ListBoxItem).Preset, sType, true) == 0)
                {
                    listBoxTypes.SelectedIndex = iIndex;
                    break;
                }
            }
            
            if (listBoxTypes.SelectedIndex < 0)
            {
                listBoxTypes.SelectedIndex = 0;   
            }
        }
        
        /// <summary>
        /// Runs on every way of closing, including the Close button and the title bar.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Used when nothing is selected or when reading the selected item throws.
            string sType = "Fractals";
            
            try
            {
                if (listBoxTypes.SelectedItem != null)
                {
                    ListBoxItem oSelectedItem = listBoxTypes.SelectedItem as ListBoxItem;
                    sType = oSelectedItem.Preset;
                    
                    // Only the selected item's panel is written back; panels of other items are
                    // not read here.
                    if (oSelectedItem.Config != null)
                    {
                        oSelectedItem.Config.ToOptions(m_oOptions);
                    }
                }
            }
            catch
            {
            }
            
            // Stored after the try block, so the type is saved even if ToOptions throws.
            m_oOptions.SetValue("ScreenSaverType", sType);
            
            // Saved before the base call, while the panels are still alive.
            Classes.Common.OptionsSave(m_oOptions);
            
            base.OnFormClosing(e);
        }
        
        /// <summary>
        /// Application.ProductVersion comes from the assembly's attributes; the literal is returned
        /// only if reading it throws.
        /// </summary>
        private string GetVersion()
        {
            try
            {
                return(Application.ProductVersion);
            }
            catch
            {
            }
            
            return("1.10.2.62");
        }
        
        /// <summary>
        /// Same pattern as GetVersion, using the product name.
        /// </summary>
        private string GetAppName()
        {
            try
            {
                return(Application.ProductName);
            }
            catch
            {
            }
            
            return("MELSALIO-ScreenSavers");
        }
        
        private string GetCopyright()
        {
            try
            {
                Attribute oAttribute = Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCopyrightAttribute));
                AssemblyCopyrightAttribute oAuth = oAttribute as AssemblyCopyrightAttribute;
                return(oAuth.Copyright);
            }
            catch
            {
            }
            
            return("Copyright © 2010 MELSALIO-SOFT.COM");
        }
        
        /// <summary>
        /// Runs before base.Dispose, so every item, including the panel currently hosted in
        /// panelConfig, is handled here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            
            // The panels not shown at the time and the items' preview copies are not children
            // of the form, so they are released here.
            if (disposing)
            {
                // Each panel belongs to exactly one item, so each is disposed once by this loop.
                foreach (ListBoxItem oItem in listBoxTypes.Items)
                {
                    if (oItem.Config != null)
                    {
                        oItem.Config.Dispose();
                    }
                    if (oItem.Image != null)
                    {
                        oItem.Image.Dispose();
                    }
                }
            }
            
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the controls and wires the Close button and Load handlers; the list's selection
        /// handler is attached in the constructor instead. IntegralHeight is off so the list keeps
        /// its exact anchored height.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelSeparator2 = new System.Windows.Forms.Label();
            this.labelSeparator1 = new System.Windows.Forms.Label();
            this.labelProduct = new System.Windows.Forms.Label();
            this.labelAbout = new System.Windows.Forms.Label();
            this.listBoxTypes = new System.Windows.Forms.ListBox();
            this.labelPreview = new System.Windows.Forms.Label();
            this.labelImage = new System.Windows.Forms.Label();
            this.panelConfig = new System.Windows.Forms.Panel();
            this.SuspendLayout();            
                       
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(247, 270);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 12;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            
            this.labelSeparator2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSeparator2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelSeparator2.Location = new System.Drawing.Point(12, 254);
            this.labelSeparator2.Name = "labelSeparator2";
            this.labelSeparator2.Size = new System.Drawing.Size(310, 2);
            this.labelSeparator2.TabIndex = 11;
            
            this.labelSeparator1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSeparator1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelSeparator1.Location = new System.Drawing.Point(12, 75);
            this.labelSeparator1.Name = "labelSeparator1";
            this.labelSeparator1.Size = new System.Drawing.Size(310, 2);
            this.labelSeparator1.TabIndex = 3;
            
            this.labelProduct.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelProduct.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelProduct.Location = new System.Drawing.Point(54, 9);
            this.labelProduct.Name = "labelProduct";
            this.labelProduct.Size = new System.Drawing.Size(263, 15);
            this.labelProduct.TabIndex = 1;
            this.labelProduct.Text = "MELSALIO-ScreenSavers";
            
            this.labelAbout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelAbout.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelAbout.Location = new System.Drawing.Point(54, 24);
            this.labelAbout.Name = "labelAbout";
            this.labelAbout.Size = new System.Drawing.Size(263, 41);
            this.labelAbout.TabIndex = 2;
            this.labelAbout.Text = "Version 0.0.6\r\nCopyright © 2009 MELSALIO-SOFT.COM\r\nAll rights reserved";
            
            this.listBoxTypes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.listBoxTypes.FormattingEnabled = true;
            this.listBoxTypes.IntegralHeight = false;
            this.listBoxTypes.Location = new System.Drawing.Point(12, 88);
            this.listBoxTypes.Name = "listBoxTypes";
            this.listBoxTypes.Size = new System.Drawing.Size(146, 154);
            this.listBoxTypes.TabIndex = 14;

            this.labelPreview.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelPreview.Location = new System.Drawing.Point(170, 88);
            this.labelPreview.Name = "labelPreview";
            this.labelPreview.Size = new System.Drawing.Size(153, 86);
            this.labelPreview.TabIndex = 15;

            this.labelImage.Image = global::MELSALIO.ScreenSavers.Properties.Resources.SE_ScreenSaver;
            this.labelImage.Location = new System.Drawing.Point(12, 9);
            this.labelImage.Name = "labelImage";
            this.labelImage.Size = new System.Drawing.Size(36, 36);
            this.labelImage.TabIndex = 0;
            
            this.panelConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelConfig.Location = new System.Drawing.Point(170, 185);
            this.panelConfig.Name = "panelConfig";
            this.panelConfig.Size = new System.Drawing.Size(152, 57);
            this.panelConfig.TabIndex = 16;
            
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(334, 305);
            this.Controls.Add(this.panelConfig);
            this.Controls.Add(this.labelPreview);
            this.Controls.Add(this.listBoxTypes);
            this.Controls.Add(this.labelProduct);
            this.Controls.Add(this.labelAbout);
            this.Controls.Add(this.labelSeparator1);
            this.Controls.Add(this.labelSeparator2);
            this.Controls.Add(this.labelImage);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About";
            this.Load += new System.EventHandler(this.FormAbout_Load);
            this.ResumeLayout(false);
        }
    }
}
