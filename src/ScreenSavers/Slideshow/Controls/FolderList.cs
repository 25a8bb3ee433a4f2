/*
 * A user control that keeps an ordered list of folder paths and exchanges them with callers as one
 * semicolon-joined string. Paths come in through the SelectedPaths setter or through Add, which
 * asks the user with a folder browser. Remove drops the selected rows. After each change
 * UpdateNoItems shows a prompt label over the list while it is empty, and clicking that label runs
 * Add.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace MELSALIO.ScreenSavers.Slideshow.Controls
{
	/// <summary>
	/// List of folders
	/// </summary>
	public class FolderList : System.Windows.Forms.UserControl
	{
		#region Private members
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListView listViewFolders;
		private System.Windows.Forms.ColumnHeader columnPath;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.ImageList imageList1;
		private MessageLabel labelNoItems;
		#endregion

		#region Public stuff

		/// <summary>
		/// Get/set selected folders
		/// </summary>
		public string SelectedPaths
		{
			get
			{
				string sPath = "";

				// Joins item texts with no trailing separator, so "C:\A" and "D:\B" give
				// "C:\A;D:\B", and an empty list gives "".
				for (int i = 0; i < listViewFolders.Items.Count; i++)
				{
					if (i > 0)
						sPath += ";";
					sPath += listViewFolders.Items[i].Text;
				}

				return sPath;
			}
			set
			{
				// The setter replaces the whole list, and a null or empty value leaves it empty.
				listViewFolders.Items.Clear();

				if (value != null && value.Length > 0)
				{
					listViewFolders.BeginUpdate();

					// AddItem drops empty pieces, so "a;;b" reads back as "a;b".
					string[] aParam = value.Split(new char[] { ';' });

					for (int i = 0; i < aParam.Length; i++)
					{
						AddItem(aParam[i]);
					}

					if (listViewFolders.Items.Count > 0)
						listViewFolders.SelectedIndices.Add(0);

					listViewFolders.EndUpdate();
				}

				UpdateNoItems();
			}
		}
		#endregion

		/// <summary>
		/// Ctor
		/// </summary>
		public FolderList()
		{
			InitializeComponent();

			listViewFolders.HideSelection = false;
			listViewFolders.FullRowSelect = true;
			listViewFolders.ShowGroups = false;
			listViewFolders.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;

			labelNoItems.Message = "Click here to select folder with images...";
			labelNoItems.Title = "No images and photos";
			labelNoItems.Click += new EventHandler(labelNoItems_Click);
			labelNoItems.BackColor = SystemColors.Window;
			labelNoItems.Icon = System.Drawing.SystemIcons.Exclamation.ToBitmap();

			UpdateNoItems();
		}

		private void labelNoItems_Click(object sender, EventArgs e)
		{
			Add();
		}

		/// <summary>
		/// Browse for folder and add
		/// </summary>
		public void Add()
		{
			if (folderBrowserDialog1.ShowDialog() != DialogResult.OK)
				return;

			AddItem(folderBrowserDialog1.SelectedPath);
			UpdateNoItems();
		}

		/// <summary>
		/// Remove selection
		/// </summary>
		public void Remove()
		{
			if (listViewFolders.SelectedIndices.Count < 1)
				return;

			listViewFolders.BeginUpdate();
			// Keeps the first selected index so a neighbouring row can be selected after removal.
			int iSelect = listViewFolders.SelectedIndices[0];
			while (listViewFolders.SelectedItems.Count > 0)
				listViewFolders.SelectedItems[0].Remove();

			// Clamps to the new last row: removing rows 3 and 4 of five leaves three items, so
			// index 3 becomes 2; an emptied list gives -1 and selects nothing.
			iSelect = Math.Min(listViewFolders.Items.Count - 1, iSelect);
			if (iSelect >= 0)
				listViewFolders.SelectedIndices.Add(iSelect);

			listViewFolders.EndUpdate();
			UpdateNoItems();
		}

		/// <summary>
		/// Adding item
		/// </summary>
		/// <param name="sPath">Path to add</param>
		private void AddItem(string sPath)
		{
			if (sPath.Length < 1)
				return;

			ListViewItem item = new ListViewItem(sPath);
			// Index 0 is the single folder icon loaded into imageList1.
			item.ImageIndex = 0;
			listViewFolders.Items.Add(item);
		}

		private void UpdateNoItems()
		{
			// The label is added to Controls before the list view, so it is drawn above the list
			// and covers it when shown.
			labelNoItems.Visible = (listViewFolders.Items.Count < 1);
		}

		#region Component Designer generated code
		/// <summary>
		/// components owns imageList1, so disposing it releases the icons.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}
		#endregion
		
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FolderList));
			this.listViewFolders = new System.Windows.Forms.ListView();
			this.columnPath = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.labelNoItems = new MELSALIO.ScreenSavers.Slideshow.Controls.MessageLabel();
			this.SuspendLayout();
			// 
			// listViewFolders
			// 
			this.listViewFolders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnPath});
			this.listViewFolders.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewFolders.Location = new System.Drawing.Point(0, 0);
			this.listViewFolders.Name = "listViewFolders";
			this.listViewFolders.Size = new System.Drawing.Size(312, 279);
			this.listViewFolders.SmallImageList = this.imageList1;
			this.listViewFolders.TabIndex = 15;
			this.listViewFolders.UseCompatibleStateImageBehavior = false;
			this.listViewFolders.View = System.Windows.Forms.View.Details;
			// 
			// columnPath
			// 
			this.columnPath.Text = "Path";
			this.columnPath.Width = 285;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "Folder16.png");
			// 
			// folderBrowserDialog1
			// 
			this.folderBrowserDialog1.Description = "Select folder with images";
			// 
			// labelNoItems
			// 
			this.labelNoItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.labelNoItems.BackColor = System.Drawing.SystemColors.Window;
			this.labelNoItems.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labelNoItems.Icon = null;
			this.labelNoItems.Location = new System.Drawing.Point(1, 1);
			this.labelNoItems.Name = "labelNoItems";
			this.labelNoItems.Size = new System.Drawing.Size(310, 277);
			this.labelNoItems.TabIndex = 16;
			// 
			// FolderList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.labelNoItems);
			this.Controls.Add(this.listViewFolders);
			this.Name = "FolderList";
			this.Size = new System.Drawing.Size(312, 279);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
