namespace MELSALIO.ScreenSavers.Clocks.ClockCalendar.Config
{
	partial class ConfigClockCalendarColors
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
			this.buttonClose = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.numericClockDigits = new System.Windows.Forms.NumericUpDown();
			this.label19 = new System.Windows.Forms.Label();
			this.colorClockDigits = new MELSALIO.ScreenSavers.Matrix.Controls.ColorPicker();
			this.label20 = new System.Windows.Forms.Label();
			this.numericClockArrowSeconds = new System.Windows.Forms.NumericUpDown();
			this.label17 = new System.Windows.Forms.Label();
			this.colorClockArrowSeconds = new MELSALIO.ScreenSavers.Matrix.Controls.ColorPicker();
			this.label18 = new System.Windows.Forms.Label();
			this.numericClockArrowMinute = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.colorClockArrowMinute = new MELSALIO.ScreenSavers.Matrix.Controls.ColorPicker();
			this.label16 = new System.Windows.Forms.Label();
			this.numericClockArrowHour = new System.Windows.Forms.NumericUpDown();
			this.label8 = new System.Windows.Forms.Label();
			this.colorClockArrowHour = new MELSALIO.ScreenSavers.Matrix.Controls.ColorPicker();
			this.label9 = new System.Windows.Forms.Label();
			this.numericClockTicks = new System.Windows.Forms.NumericUpDown();
			this.label10 = new System.Windows.Forms.Label();
			this.colorClockTicks = new MELSALIO.ScreenSavers.Matrix.Controls.ColorPicker();
			this.label11 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.comboBack = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.numericBack2 = new System.Windows.Forms.NumericUpDown();
			this.label4 = new System.Windows.Forms.Label();
			this.colorBack2 = new MELSALIO.ScreenSavers.Matrix.Controls.ColorPicker();
			this.label5 = new System.Windows.Forms.Label();
			this.numericBack1 = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.colorBack1 = new MELSALIO.ScreenSavers.Matrix.Controls.ColorPicker();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.numericCalendarCurrent = new System.Windows.Forms.NumericUpDown();
			this.label23 = new System.Windows.Forms.Label();
			this.colorCalendarCurrent = new MELSALIO.ScreenSavers.Matrix.Controls.ColorPicker();
			this.label24 = new System.Windows.Forms.Label();
			this.numericCalendarNumbers = new System.Windows.Forms.NumericUpDown();
			this.label21 = new System.Windows.Forms.Label();
			this.colorCalendarNumbers = new MELSALIO.ScreenSavers.Matrix.Controls.ColorPicker();
			this.label22 = new System.Windows.Forms.Label();
			this.numericCalendarDays = new System.Windows.Forms.NumericUpDown();
			this.label7 = new System.Windows.Forms.Label();
			this.colorCalendarDays = new MELSALIO.ScreenSavers.Matrix.Controls.ColorPicker();
			this.label12 = new System.Windows.Forms.Label();
			this.numericDateTime = new System.Windows.Forms.NumericUpDown();
			this.label13 = new System.Windows.Forms.Label();
			this.colorDateTime = new MELSALIO.ScreenSavers.Matrix.Controls.ColorPicker();
			this.label14 = new System.Windows.Forms.Label();
			this.comboFont = new System.Windows.Forms.ComboBox();
			this.label15 = new System.Windows.Forms.Label();
			this.viewClock = new MELSALIO.ScreenSavers.Clocks.ClockCalendar.Views.ViewClockCalendar();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericClockDigits)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericClockArrowSeconds)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericClockArrowMinute)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericClockArrowHour)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericClockTicks)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericBack2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericBack1)).BeginInit();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericCalendarCurrent)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericCalendarNumbers)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericCalendarDays)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericDateTime)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonClose
			// 
			this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonClose.Location = new System.Drawing.Point(707, 418);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 6;
			this.buttonClose.Text = "Close";
			this.buttonClose.UseVisualStyleBackColor = true;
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
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.numericClockDigits);
			this.groupBox2.Controls.Add(this.label19);
			this.groupBox2.Controls.Add(this.colorClockDigits);
			this.groupBox2.Controls.Add(this.label20);
			this.groupBox2.Controls.Add(this.numericClockArrowSeconds);
			this.groupBox2.Controls.Add(this.label17);
			this.groupBox2.Controls.Add(this.colorClockArrowSeconds);
			this.groupBox2.Controls.Add(this.label18);
			this.groupBox2.Controls.Add(this.numericClockArrowMinute);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.colorClockArrowMinute);
			this.groupBox2.Controls.Add(this.label16);
			this.groupBox2.Controls.Add(this.numericClockArrowHour);
			this.groupBox2.Controls.Add(this.label8);
			this.groupBox2.Controls.Add(this.colorClockArrowHour);
			this.groupBox2.Controls.Add(this.label9);
			this.groupBox2.Controls.Add(this.numericClockTicks);
			this.groupBox2.Controls.Add(this.label10);
			this.groupBox2.Controls.Add(this.colorClockTicks);
			this.groupBox2.Controls.Add(this.label11);
			this.groupBox2.Location = new System.Drawing.Point(12, 152);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(251, 151);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Clock";
			// 
			// numericClockArrowSeconds
			// 
			this.numericClockArrowSeconds.Location = new System.Drawing.Point(187, 120);
			this.numericClockArrowSeconds.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.numericClockArrowSeconds.Name = "numericClockArrowSeconds";
			this.numericClockArrowSeconds.Size = new System.Drawing.Size(47, 20);
			this.numericClockArrowSeconds.TabIndex = 19;
			this.numericClockArrowSeconds.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(109, 122);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(72, 13);
			this.label17.TabIndex = 18;
			this.label17.Text = "Transparency";
			// 
			// colorClockArrowSeconds
			// 
			this.colorClockArrowSeconds.BackColor = System.Drawing.SystemColors.Control;
			this.colorClockArrowSeconds.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.colorClockArrowSeconds.Location = new System.Drawing.Point(63, 120);
			this.colorClockArrowSeconds.Name = "colorClockArrowSeconds";
			this.colorClockArrowSeconds.SelectedColor = System.Drawing.SystemColors.Control;
			this.colorClockArrowSeconds.Size = new System.Drawing.Size(40, 20);
			this.colorClockArrowSeconds.TabIndex = 17;
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(10, 122);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(44, 13);
			this.label18.TabIndex = 16;
			this.label18.Text = "Second";
			// 
			// numericClockArrowMinute
			// 
			this.numericClockArrowMinute.Location = new System.Drawing.Point(187, 94);
			this.numericClockArrowMinute.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.numericClockArrowMinute.Name = "numericClockArrowMinute";
			this.numericClockArrowMinute.Size = new System.Drawing.Size(47, 20);
			this.numericClockArrowMinute.TabIndex = 15;
			this.numericClockArrowMinute.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(109, 96);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 13);
			this.label1.TabIndex = 14;
			this.label1.Text = "Transparency";
			// 
			// colorClockArrowMinute
			// 
			this.colorClockArrowMinute.BackColor = System.Drawing.SystemColors.Control;
			this.colorClockArrowMinute.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.colorClockArrowMinute.Location = new System.Drawing.Point(63, 94);
			this.colorClockArrowMinute.Name = "colorClockArrowMinute";
			this.colorClockArrowMinute.SelectedColor = System.Drawing.SystemColors.Control;
			this.colorClockArrowMinute.Size = new System.Drawing.Size(40, 20);
			this.colorClockArrowMinute.TabIndex = 13;
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(10, 96);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(39, 13);
			this.label16.TabIndex = 12;
			this.label16.Text = "Minute";
			// 
			// numericClockArrowHour
			// 
			this.numericClockArrowHour.Location = new System.Drawing.Point(187, 68);
			this.numericClockArrowHour.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.numericClockArrowHour.Name = "numericClockArrowHour";
			this.numericClockArrowHour.Size = new System.Drawing.Size(47, 20);
			this.numericClockArrowHour.TabIndex = 11;
			this.numericClockArrowHour.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(109, 70);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(72, 13);
			this.label8.TabIndex = 10;
			this.label8.Text = "Transparency";
			// 
			// colorClockArrowHour
			// 
			this.colorClockArrowHour.BackColor = System.Drawing.SystemColors.Control;
			this.colorClockArrowHour.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.colorClockArrowHour.Location = new System.Drawing.Point(63, 68);
			this.colorClockArrowHour.Name = "colorClockArrowHour";
			this.colorClockArrowHour.SelectedColor = System.Drawing.SystemColors.Control;
			this.colorClockArrowHour.Size = new System.Drawing.Size(40, 20);
			this.colorClockArrowHour.TabIndex = 9;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(10, 70);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(30, 13);
			this.label9.TabIndex = 8;
			this.label9.Text = "Hour";
			// 
			// numericClockDigits
			// 
			this.numericClockDigits.Location = new System.Drawing.Point(187, 42);
			this.numericClockDigits.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.numericClockDigits.Name = "numericClockDigits";
			this.numericClockDigits.Size = new System.Drawing.Size(47, 20);
			this.numericClockDigits.TabIndex = 7;
			this.numericClockDigits.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(109, 44);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(72, 13);
			this.label19.TabIndex = 6;
			this.label19.Text = "Transparency";
			// 
			// colorClockDigits
			// 
			this.colorClockDigits.BackColor = System.Drawing.SystemColors.Control;
			this.colorClockDigits.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.colorClockDigits.Location = new System.Drawing.Point(63, 42);
			this.colorClockDigits.Name = "colorClockDigits";
			this.colorClockDigits.SelectedColor = System.Drawing.SystemColors.Control;
			this.colorClockDigits.Size = new System.Drawing.Size(40, 20);
			this.colorClockDigits.TabIndex = 5;
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(10, 44);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(33, 13);
			this.label20.TabIndex = 4;
			this.label20.Text = "Digits";
			// 
			// numericClockTicks
			// 
			this.numericClockTicks.Location = new System.Drawing.Point(187, 16);
			this.numericClockTicks.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.numericClockTicks.Name = "numericClockTicks";
			this.numericClockTicks.Size = new System.Drawing.Size(47, 20);
			this.numericClockTicks.TabIndex = 3;
			this.numericClockTicks.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(109, 18);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(72, 13);
			this.label10.TabIndex = 2;
			this.label10.Text = "Transparency";
			// 
			// colorClockTicks
			// 
			this.colorClockTicks.BackColor = System.Drawing.SystemColors.Control;
			this.colorClockTicks.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.colorClockTicks.Location = new System.Drawing.Point(63, 16);
			this.colorClockTicks.Name = "colorClockTicks";
			this.colorClockTicks.SelectedColor = System.Drawing.SystemColors.Control;
			this.colorClockTicks.Size = new System.Drawing.Size(40, 20);
			this.colorClockTicks.TabIndex = 1;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(10, 18);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(33, 13);
			this.label11.TabIndex = 0;
			this.label11.Text = "Ticks";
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
			// comboBack
			// 
			this.comboBack.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.comboBack.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBack.FormattingEnabled = true;
			this.comboBack.Items.AddRange(new object[] {
            "Vertical",
            "Horizontal",
            "Diagonal 1",
            "Diagonal 2"});
			this.comboBack.Location = new System.Drawing.Point(63, 19);
			this.comboBack.Name = "comboBack";
			this.comboBack.Size = new System.Drawing.Size(171, 21);
			this.comboBack.TabIndex = 1;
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
			// numericBack2
			// 
			this.numericBack2.Location = new System.Drawing.Point(187, 72);
			this.numericBack2.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.numericBack2.Name = "numericBack2";
			this.numericBack2.Size = new System.Drawing.Size(47, 20);
			this.numericBack2.TabIndex = 9;
			this.numericBack2.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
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
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(10, 74);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(40, 13);
			this.label5.TabIndex = 6;
			this.label5.Text = "Color 2";
			// 
			// numericBack1
			// 
			this.numericBack1.Location = new System.Drawing.Point(187, 46);
			this.numericBack1.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.numericBack1.Name = "numericBack1";
			this.numericBack1.Size = new System.Drawing.Size(47, 20);
			this.numericBack1.TabIndex = 5;
			this.numericBack1.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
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
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.numericCalendarCurrent);
			this.groupBox3.Controls.Add(this.label23);
			this.groupBox3.Controls.Add(this.colorCalendarCurrent);
			this.groupBox3.Controls.Add(this.label24);
			this.groupBox3.Controls.Add(this.numericCalendarNumbers);
			this.groupBox3.Controls.Add(this.label21);
			this.groupBox3.Controls.Add(this.colorCalendarNumbers);
			this.groupBox3.Controls.Add(this.label22);
			this.groupBox3.Controls.Add(this.numericCalendarDays);
			this.groupBox3.Controls.Add(this.label7);
			this.groupBox3.Controls.Add(this.colorCalendarDays);
			this.groupBox3.Controls.Add(this.label12);
			this.groupBox3.Controls.Add(this.numericDateTime);
			this.groupBox3.Controls.Add(this.label13);
			this.groupBox3.Controls.Add(this.colorDateTime);
			this.groupBox3.Controls.Add(this.label14);
			this.groupBox3.Location = new System.Drawing.Point(12, 309);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(251, 132);
			this.groupBox3.TabIndex = 4;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Calendar";
			// 
			// numericCalendarCurrent
			// 
			this.numericCalendarCurrent.Location = new System.Drawing.Point(187, 97);
			this.numericCalendarCurrent.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.numericCalendarCurrent.Name = "numericCalendarCurrent";
			this.numericCalendarCurrent.Size = new System.Drawing.Size(47, 20);
			this.numericCalendarCurrent.TabIndex = 15;
			this.numericCalendarCurrent.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
			// 
			// label23
			// 
			this.label23.AutoSize = true;
			this.label23.Location = new System.Drawing.Point(109, 99);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(72, 13);
			this.label23.TabIndex = 14;
			this.label23.Text = "Transparency";
			// 
			// colorCalendarCurrent
			// 
			this.colorCalendarCurrent.BackColor = System.Drawing.SystemColors.Control;
			this.colorCalendarCurrent.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.colorCalendarCurrent.Location = new System.Drawing.Point(63, 97);
			this.colorCalendarCurrent.Name = "colorCalendarCurrent";
			this.colorCalendarCurrent.SelectedColor = System.Drawing.SystemColors.Control;
			this.colorCalendarCurrent.Size = new System.Drawing.Size(40, 20);
			this.colorCalendarCurrent.TabIndex = 13;
			// 
			// label24
			// 
			this.label24.AutoSize = true;
			this.label24.Location = new System.Drawing.Point(10, 99);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(41, 13);
			this.label24.TabIndex = 12;
			this.label24.Text = "Current";
			// 
			// numericCalendarNumbers
			// 
			this.numericCalendarNumbers.Location = new System.Drawing.Point(187, 71);
			this.numericCalendarNumbers.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.numericCalendarNumbers.Name = "numericCalendarNumbers";
			this.numericCalendarNumbers.Size = new System.Drawing.Size(47, 20);
			this.numericCalendarNumbers.TabIndex = 11;
			this.numericCalendarNumbers.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(109, 73);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(72, 13);
			this.label21.TabIndex = 10;
			this.label21.Text = "Transparency";
			// 
			// colorCalendarNumbers
			// 
			this.colorCalendarNumbers.BackColor = System.Drawing.SystemColors.Control;
			this.colorCalendarNumbers.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.colorCalendarNumbers.Location = new System.Drawing.Point(63, 71);
			this.colorCalendarNumbers.Name = "colorCalendarNumbers";
			this.colorCalendarNumbers.SelectedColor = System.Drawing.SystemColors.Control;
			this.colorCalendarNumbers.Size = new System.Drawing.Size(40, 20);
			this.colorCalendarNumbers.TabIndex = 9;
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.Location = new System.Drawing.Point(10, 73);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(49, 13);
			this.label22.TabIndex = 8;
			this.label22.Text = "Numbers";
			// 
			// numericCalendarDays
			// 
			this.numericCalendarDays.Location = new System.Drawing.Point(187, 45);
			this.numericCalendarDays.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.numericCalendarDays.Name = "numericCalendarDays";
			this.numericCalendarDays.Size = new System.Drawing.Size(47, 20);
			this.numericCalendarDays.TabIndex = 7;
			this.numericCalendarDays.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(109, 47);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(72, 13);
			this.label7.TabIndex = 6;
			this.label7.Text = "Transparency";
			// 
			// colorCalendarDays
			// 
			this.colorCalendarDays.BackColor = System.Drawing.SystemColors.Control;
			this.colorCalendarDays.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.colorCalendarDays.Location = new System.Drawing.Point(63, 45);
			this.colorCalendarDays.Name = "colorCalendarDays";
			this.colorCalendarDays.SelectedColor = System.Drawing.SystemColors.Control;
			this.colorCalendarDays.Size = new System.Drawing.Size(40, 20);
			this.colorCalendarDays.TabIndex = 5;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(10, 47);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(31, 13);
			this.label12.TabIndex = 4;
			this.label12.Text = "Days";
			// 
			// numericDateTime
			// 
			this.numericDateTime.Location = new System.Drawing.Point(187, 19);
			this.numericDateTime.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.numericDateTime.Name = "numericDateTime";
			this.numericDateTime.Size = new System.Drawing.Size(47, 20);
			this.numericDateTime.TabIndex = 3;
			this.numericDateTime.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(109, 21);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(72, 13);
			this.label13.TabIndex = 2;
			this.label13.Text = "Transparency";
			// 
			// colorDateTime
			// 
			this.colorDateTime.BackColor = System.Drawing.SystemColors.Control;
			this.colorDateTime.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.colorDateTime.Location = new System.Drawing.Point(63, 19);
			this.colorDateTime.Name = "colorDateTime";
			this.colorDateTime.SelectedColor = System.Drawing.SystemColors.Control;
			this.colorDateTime.Size = new System.Drawing.Size(40, 20);
			this.colorDateTime.TabIndex = 1;
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(10, 21);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(30, 13);
			this.label14.TabIndex = 0;
			this.label14.Text = "Date";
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
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(22, 15);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(28, 13);
			this.label15.TabIndex = 0;
			this.label15.Text = "Font";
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
			this.viewClock.TabIndex = 5;
			this.viewClock.TabStop = false;
			this.viewClock.Text = "viewClockCalendar";
			// 
			// ConfigClockCalendarColors
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(794, 452);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.viewClock);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.comboFont);
			this.Controls.Add(this.label15);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(800, 480);
			this.Name = "ConfigClockCalendarColors";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Clock & Calendar Colors";
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericClockDigits)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericClockArrowSeconds)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericClockArrowMinute)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericClockArrowHour)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericClockTicks)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericBack2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericBack1)).EndInit();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericCalendarCurrent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericCalendarNumbers)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericCalendarDays)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericDateTime)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private MELSALIO.ScreenSavers.Clocks.ClockCalendar.Views.ViewClockCalendar viewClock;
		private System.Windows.Forms.Button buttonClose;
		private Matrix.Controls.ColorPicker colorBack1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown numericBack1;
		private System.Windows.Forms.NumericUpDown numericBack2;
		private System.Windows.Forms.Label label4;
		private Matrix.Controls.ColorPicker colorBack2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.NumericUpDown numericClockArrowHour;
		private System.Windows.Forms.Label label8;
		private Matrix.Controls.ColorPicker colorClockArrowHour;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.NumericUpDown numericClockTicks;
		private System.Windows.Forms.Label label10;
		private Matrix.Controls.ColorPicker colorClockTicks;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.ComboBox comboBack;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.NumericUpDown numericCalendarDays;
		private System.Windows.Forms.Label label7;
		private Matrix.Controls.ColorPicker colorCalendarDays;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.NumericUpDown numericDateTime;
		private System.Windows.Forms.Label label13;
		private Matrix.Controls.ColorPicker colorDateTime;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.ComboBox comboFont;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.NumericUpDown numericClockArrowMinute;
		private System.Windows.Forms.Label label1;
		private Matrix.Controls.ColorPicker colorClockArrowMinute;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.NumericUpDown numericClockDigits;
		private System.Windows.Forms.Label label19;
		private Matrix.Controls.ColorPicker colorClockDigits;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.NumericUpDown numericClockArrowSeconds;
		private System.Windows.Forms.Label label17;
		private Matrix.Controls.ColorPicker colorClockArrowSeconds;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.NumericUpDown numericCalendarNumbers;
		private System.Windows.Forms.Label label21;
		private Matrix.Controls.ColorPicker colorCalendarNumbers;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.NumericUpDown numericCalendarCurrent;
		private System.Windows.Forms.Label label23;
		private Matrix.Controls.ColorPicker colorCalendarCurrent;
		private System.Windows.Forms.Label label24;
	}
}
