/*
 * Wraps a FolderList in a small dialog. Paths passes the ';'-joined list straight through to the
 * control, and Add and Remove are forwarded to it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MELSALIO.ScreenSavers.Slideshow.Controls;

namespace MELSALIO.ScreenSavers.Forms
{
	/// <summary>
	/// Dialog that edits a list of picture folders with the FolderList control. The kaleidoscope
	/// and slideshow settings panels open it; Paths holds the folders joined by ';'.
	/// </summary>
	public class FormFolders : Form
	{
		public FormFolders()
		{
			this.InitializeComponent();
		}

		public string Paths
		{
			get { return this.folderList.SelectedPaths; }
			set { this.folderList.SelectedPaths = value; }
		}

		/// <summary>
		/// Opens the dialog beside the panel's form on the given folders and returns its list,
		/// however it is closed.
		/// </summary>
		public static string Edit(BaseConfig oPanel, string sPaths)
		{
			FormFolders formFolders = new FormFolders();
			formFolders.StartPosition = FormStartPosition.Manual;
			// Offsets the dialog by 32 pixels from the panel form's top-left corner, so a form at
			// (100, 50) places it at (132, 82). oPanel must already sit on a form, because
			// ParentForm is dereferenced here.
			formFolders.Left = oPanel.ParentForm.Left + 32;
			formFolders.Top = oPanel.ParentForm.Top + 32;
			formFolders.Paths = sPaths;
			formFolders.ShowDialog();
			// The result is read after ShowDialog returns, so it reflects every Add and Remove
			// made while the dialog was open.
			return formFolders.Paths;
		}

		private void buttonAdd_Click(object sender, EventArgs e)
		{
			this.folderList.Add();
		}

		private void buttonRemove_Click(object sender, EventArgs e)
		{
			this.folderList.Remove();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.folderList = new MELSALIO.ScreenSavers.Slideshow.Controls.FolderList();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.buttonRemove = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.folderList.Anchor = (AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom);
			this.folderList.Location = new System.Drawing.Point(12, 12);
			this.folderList.Name = "folderList";
			this.folderList.Size = new System.Drawing.Size(312, 279);
			this.folderList.TabIndex = 0;
			this.buttonAdd.Anchor = (AnchorStyles.Left | AnchorStyles.Bottom);
			this.buttonAdd.Location = new System.Drawing.Point(12, 301);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(75, 23);
			this.buttonAdd.TabIndex = 1;
			this.buttonAdd.Text = "Add...";
			this.buttonAdd.UseVisualStyleBackColor = true;
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			this.buttonRemove.Anchor = (AnchorStyles.Left | AnchorStyles.Bottom);
			this.buttonRemove.Location = new System.Drawing.Point(93, 301);
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Size = new System.Drawing.Size(75, 23);
			this.buttonRemove.TabIndex = 2;
			this.buttonRemove.Text = "Remove";
			this.buttonRemove.UseVisualStyleBackColor = true;
			this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
			// The panels take Paths however the dialog is closed, as the calendar colours dialog
			// does.
			this.buttonClose.Anchor = (AnchorStyles.Right | AnchorStyles.Bottom);
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonClose.Location = new System.Drawing.Point(249, 301);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 3;
			this.buttonClose.Text = "Close";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(336, 336);
			this.Controls.Add(this.folderList);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.buttonRemove);
			this.Controls.Add(this.buttonClose);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(300, 200);
			this.Name = "FormFolders";
			this.ShowInTaskbar = false;
			this.Text = "Folders with pictures";
			this.ResumeLayout(false);
		}

		private IContainer components = null;

		private FolderList folderList;

		private Button buttonAdd;

		private Button buttonRemove;

		private Button buttonClose;
	}
}
