/*
 * Keeps one "Show clock" check box in step with the "Trees-ShowClock" option. ToOptions writes the
 * box and FromOptions reads it back.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MELSALIO.Classes;
using MELSALIO.ScreenSavers.Forms;

namespace MELSALIO.ScreenSavers.Trees
{
	/// <summary>
	/// Settings panel with a single check box. The choice is stored under "Trees-ShowClock" as "1"
	/// or "0", which FormMain reads.
	/// </summary>
	public class ConfigTrees : MELSALIO.ScreenSavers.Forms.BaseConfig
	{
		public ConfigTrees()
		{
			this.InitializeComponent();
		}

		public override bool ToOptions(Options oOptions)
		{
			if (oOptions == null)
			{
				// Null options write nothing and report failure.
				return false;
			}
			// Only "1" or "0" is ever written, so a value stored here always reads back as the
			// same state.
			oOptions.SetValue("Trees-ShowClock", this.checkBoxShowClock.Checked ? "1" : "0");
			return true;
		}

		public override bool FromOptions(Options oOptions)
		{
			if (oOptions == null)
			{
				return false;
			}
			// The same test as FormMain: a missing key counts as "1", any other text as unchecked.
			this.checkBoxShowClock.Checked = ("1" == oOptions.GetValue("Trees-ShowClock", "1"));
			return true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The box starts checked, which matches the "1" that FromOptions assumes for a missing
		/// key.
		/// </summary>
		private void InitializeComponent()
		{
			this.checkBoxShowClock = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			this.checkBoxShowClock.AutoSize = true;
			this.checkBoxShowClock.Checked = true;
			this.checkBoxShowClock.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxShowClock.Location = new System.Drawing.Point(0, 0);
			this.checkBoxShowClock.Name = "checkBoxShowClock";
			this.checkBoxShowClock.Size = new System.Drawing.Size(80, 17);
			this.checkBoxShowClock.TabIndex = 1;
			this.checkBoxShowClock.Text = "Show clock";
			this.checkBoxShowClock.UseVisualStyleBackColor = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.checkBoxShowClock);
			base.Name = "ConfigTrees";
			base.Size = new System.Drawing.Size(224, 54);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private IContainer components = null;

		private CheckBox checkBoxShowClock;
	}
}
