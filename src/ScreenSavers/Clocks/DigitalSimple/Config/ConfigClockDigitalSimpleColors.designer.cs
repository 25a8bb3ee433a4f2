namespace MELSALIO.ScreenSavers.Clocks.DigitalSimple.Config
{
	partial class ConfigClockDigitalSimpleColors
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.comboBack = new System.Windows.Forms.ComboBox();
			this.colorBack1 = new MELSALIO.ScreenSavers.Matrix.Controls.ColorPicker();
			this.numericBack1 = new System.Windows.Forms.NumericUpDown();
			this.colorBack2 = new MELSALIO.ScreenSavers.Matrix.Controls.ColorPicker();
			this.numericBack2 = new System.Windows.Forms.NumericUpDown();
			this.label6 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.comboFore = new System.Windows.Forms.ComboBox();
			this.colorFore1 = new MELSALIO.ScreenSavers.Matrix.Controls.ColorPicker();
			this.numericFore1 = new System.Windows.Forms.NumericUpDown();
			this.colorFore2 = new MELSALIO.ScreenSavers.Matrix.Controls.ColorPicker();
			this.numericFore2 = new System.Windows.Forms.NumericUpDown();
			this.label11 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.comboFont = new System.Windows.Forms.ComboBox();
			this.label12 = new System.Windows.Forms.Label();
			this.viewClock = new MELSALIO.ScreenSavers.Clocks.DigitalSimple.Views.ViewClockDigitalSimple();
			this.buttonClose = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericBack1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericBack2)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericFore1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericFore2)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.comboBack);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.numericBack2);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.colorBack2);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.numericBack1);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.colorBack1);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Location = new System.Drawing.Point(12, 39);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(251, 107);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Background";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(10, 22);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(47, 13);
			this.label6.TabIndex = 0;
			this.label6.Text = "Gradient";
			// 
			// comboBack
			// 
			this.comboBack.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.comboBack.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBack.FormattingEnabled = true;
			this.comboBack.Items.AddRange(new object[] { "Vertical", "Horizontal", "Diagonal 1", "Diagonal 2" });
			this.comboBack.Location = new System.Drawing.Point(63, 19);
			this.comboBack.Name = "comboBack";
			this.comboBack.Size = new System.Drawing.Size(171, 21);
			this.comboBack.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(10, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Color 1";
			// 
			// colorBack1
			// 
			this.colorBack1.BackColor = System.Drawing.SystemColors.Control;
			this.colorBack1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.colorBack1.Location = new System.Drawing.Point(63, 46);
			this.colorBack1.Name = "colorBack1";
			this.colorBack1.SelectedColor = System.Drawing.SystemColors.Control;
			this.colorBack1.Size = new System.Drawing.Size(40, 20);
			this.colorBack1.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(109, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 13);
			this.label3.TabIndex = 4;
			this.label3.Text = "Transparency";
			// 
			// numericBack1
			// 
			this.numericBack1.Location = new System.Drawing.Point(187, 46);
			this.numericBack1.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
			this.numericBack1.Name = "numericBack1";
			this.numericBack1.Size = new System.Drawing.Size(47, 20);
			this.numericBack1.TabIndex = 5;
			this.numericBack1.Value = new decimal(new int[] { 255, 0, 0, 0 });
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(10, 74);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(40, 13);
			this.label5.TabIndex = 6;
			this.label5.Text = "Color 2";
			// 
			// colorBack2
			// 
			this.colorBack2.BackColor = System.Drawing.SystemColors.Control;
			this.colorBack2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.colorBack2.Location = new System.Drawing.Point(63, 72);
			this.colorBack2.Name = "colorBack2";
			this.colorBack2.SelectedColor = System.Drawing.SystemColors.Control;
			this.colorBack2.Size = new System.Drawing.Size(40, 20);
			this.colorBack2.TabIndex = 7;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(109, 74);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 13);
			this.label4.TabIndex = 8;
			this.label4.Text = "Transparency";
			// 
			// numericBack2
			// 
			this.numericBack2.Location = new System.Drawing.Point(187, 72);
			this.numericBack2.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
			this.numericBack2.Name = "numericBack2";
			this.numericBack2.Size = new System.Drawing.Size(47, 20);
			this.numericBack2.TabIndex = 9;
			this.numericBack2.Value = new decimal(new int[] { 255, 0, 0, 0 });
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.comboFore);
			this.groupBox2.Controls.Add(this.label11);
			this.groupBox2.Controls.Add(this.numericFore2);
			this.groupBox2.Controls.Add(this.label10);
			this.groupBox2.Controls.Add(this.colorFore2);
			this.groupBox2.Controls.Add(this.label9);
			this.groupBox2.Controls.Add(this.numericFore1);
			this.groupBox2.Controls.Add(this.label8);
			this.groupBox2.Controls.Add(this.colorFore1);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Location = new System.Drawing.Point(12, 152);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(251, 107);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Text";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(10, 22);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(47, 13);
			this.label11.TabIndex = 0;
			this.label11.Text = "Gradient";
			// 
			// comboFore
			// 
			this.comboFore.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.comboFore.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboFore.FormattingEnabled = true;
			this.comboFore.Items.AddRange(new object[] { "Vertical", "Horizontal", "Diagonal 1", "Diagonal 2" });
			this.comboFore.Location = new System.Drawing.Point(63, 19);
			this.comboFore.Name = "comboFore";
			this.comboFore.Size = new System.Drawing.Size(171, 21);
			this.comboFore.TabIndex = 1;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(10, 48);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(40, 13);
			this.label7.TabIndex = 2;
			this.label7.Text = "Color 1";
			// 
			// colorFore1
			// 
			this.colorFore1.BackColor = System.Drawing.SystemColors.Control;
			this.colorFore1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.colorFore1.Location = new System.Drawing.Point(63, 46);
			this.colorFore1.Name = "colorFore1";
			this.colorFore1.SelectedColor = System.Drawing.SystemColors.Control;
			this.colorFore1.Size = new System.Drawing.Size(40, 20);
			this.colorFore1.TabIndex = 3;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(109, 48);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(72, 13);
			this.label8.TabIndex = 4;
			this.label8.Text = "Transparency";
			// 
			// numericFore1
			// 
			this.numericFore1.Location = new System.Drawing.Point(187, 46);
			this.numericFore1.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
			this.numericFore1.Name = "numericFore1";
			this.numericFore1.Size = new System.Drawing.Size(47, 20);
			this.numericFore1.TabIndex = 5;
			this.numericFore1.Value = new decimal(new int[] { 255, 0, 0, 0 });
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(10, 74);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(40, 13);
			this.label9.TabIndex = 6;
			this.label9.Text = "Color 2";
			// 
			// colorFore2
			// 
			this.colorFore2.BackColor = System.Drawing.SystemColors.Control;
			this.colorFore2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.colorFore2.Location = new System.Drawing.Point(63, 72);
			this.colorFore2.Name = "colorFore2";
			this.colorFore2.SelectedColor = System.Drawing.SystemColors.Control;
			this.colorFore2.Size = new System.Drawing.Size(40, 20);
			this.colorFore2.TabIndex = 7;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(109, 74);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(72, 13);
			this.label10.TabIndex = 8;
			this.label10.Text = "Transparency";
			// 
			// numericFore2
			// 
			this.numericFore2.Location = new System.Drawing.Point(187, 72);
			this.numericFore2.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
			this.numericFore2.Name = "numericFore2";
			this.numericFore2.Size = new System.Drawing.Size(47, 20);
			this.numericFore2.TabIndex = 9;
			this.numericFore2.Value = new decimal(new int[] { 255, 0, 0, 0 });
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(22, 15);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(28, 13);
			this.label12.TabIndex = 0;
			this.label12.Text = "Font";
			// 
			// comboFont
			// 
			this.comboFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboFont.FormattingEnabled = true;
			this.comboFont.Location = new System.Drawing.Point(75, 12);
			this.comboFont.Name = "comboFont";
			this.comboFont.Size = new System.Drawing.Size(171, 21);
			this.comboFont.TabIndex = 1;
			// 
			// viewClock
			// 
			this.viewClock.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.viewClock.Location = new System.Drawing.Point(273, 12);
			this.viewClock.MinimumSize = new System.Drawing.Size(32, 32);
			this.viewClock.Name = "viewClock";
			this.viewClock.Size = new System.Drawing.Size(509, 398);
			this.viewClock.TabIndex = 4;
			this.viewClock.TabStop = false;
			this.viewClock.Text = "viewClockDigitalSimple";
			// 
			// buttonClose
			// 
			this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonClose.Location = new System.Drawing.Point(707, 418);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 5;
			this.buttonClose.Text = "Close";
			this.buttonClose.UseVisualStyleBackColor = true;
			// 
			// ConfigClockDigitalSimpleColors
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(794, 452);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.viewClock);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.comboFont);
			this.Controls.Add(this.label12);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(800, 480);
			this.Name = "ConfigClockDigitalSimpleColors";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Digital Clock Colors";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericBack1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericBack2)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericFore1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericFore2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox comboBack;
		private Matrix.Controls.ColorPicker colorBack1;
		private System.Windows.Forms.NumericUpDown numericBack1;
		private Matrix.Controls.ColorPicker colorBack2;
		private System.Windows.Forms.NumericUpDown numericBack2;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ComboBox comboFore;
		private Matrix.Controls.ColorPicker colorFore1;
		private System.Windows.Forms.NumericUpDown numericFore1;
		private Matrix.Controls.ColorPicker colorFore2;
		private System.Windows.Forms.NumericUpDown numericFore2;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ComboBox comboFont;
		private System.Windows.Forms.Label label12;
		private MELSALIO.ScreenSavers.Clocks.DigitalSimple.Views.ViewClockDigitalSimple viewClock;
		private System.Windows.Forms.Button buttonClose;
	}
}
