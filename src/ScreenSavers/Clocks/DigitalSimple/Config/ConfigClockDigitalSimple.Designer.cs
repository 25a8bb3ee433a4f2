namespace MELSALIO.ScreenSavers.Clocks.DigitalSimple.Config
{
	partial class ConfigClockDigitalSimple
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.buttonAdvanced = new System.Windows.Forms.Button();
			this.comboBoxPreset = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// buttonAdvanced
			// 
			this.buttonAdvanced.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonAdvanced.Location = new System.Drawing.Point(149, 25);
			this.buttonAdvanced.Name = "buttonAdvanced";
			this.buttonAdvanced.Size = new System.Drawing.Size(75, 23);
			this.buttonAdvanced.TabIndex = 2;
			this.buttonAdvanced.Text = "Advanced...";
			this.buttonAdvanced.UseVisualStyleBackColor = true;
			this.buttonAdvanced.Click += new System.EventHandler(this.buttonAdvanced_Click);
			// 
			// comboBoxPreset
			// 
			this.comboBoxPreset.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxPreset.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPreset.FormattingEnabled = true;
			this.comboBoxPreset.Location = new System.Drawing.Point(0, 0);
			this.comboBoxPreset.Name = "comboBoxPreset";
			this.comboBoxPreset.Size = new System.Drawing.Size(224, 21);
			this.comboBoxPreset.TabIndex = 1;
			// 
			// ConfigClockDigitalSimple
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.comboBoxPreset);
			this.Controls.Add(this.buttonAdvanced);
			this.Name = "ConfigClockDigitalSimple";
			this.Size = new System.Drawing.Size(224, 54);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Button buttonAdvanced;
		private System.Windows.Forms.ComboBox comboBoxPreset;

	}
}
