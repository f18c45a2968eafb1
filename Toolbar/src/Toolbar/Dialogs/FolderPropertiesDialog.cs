/*
 * Edits a folder's name and toolbar flag and can move the folder under another parent. The
 * constructor fills the parent list through AddCalbeniaDialog.FillFolderList, using the current
 * parent as both the kept and the selected folder, and leaves out the ids that AddFolderIds
 * collects. On OK, the form validates its inputs and always queues an edit request. It queues a
 * move only when another parent was picked, then sends everything and closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PrideTra;
using Toolbar.Managers;

namespace Toolbar.Dialogs
{
	/// <summary>
	/// Renames a folder, sets whether it shows on the toolbar, and moves it under another folder.
	/// MenuManager shows it modeless, so both buttons close it themselves.
	/// </summary>
	public class FolderPropertiesDialog : ApiForm
	{
		#region Members

		#region Local Members

		private Folder folder;

		#endregion Local Members

		#region Designer Members

		private System.ComponentModel.IContainer components;
		private Label lblFolderName;
		private Label lblParentFolder;
		public TextBox txtbFolderName;
		private ComboBox cmbParentFolder;
		private System.Windows.Forms.CheckBox chkbShowOnToolbar;
		private Button btnOK;
		private Button btnCancel;

		#endregion Designer Members

		#endregion Members

		#region Constructors

		public FolderPropertiesDialog( Folder folder, MasterManager masterManager ) : base( masterManager )
		{
			InitializeComponent();

			this.folder = folder;
			this.txtbFolderName.Text = folder.name;
			this.chkbShowOnToolbar.Checked = ( folder.toolbarPosition == 1 );
			// The folder itself and everything below it cannot be its parent.
			List<ulong> excludedIds = new List<ulong>();
			AddFolderIds( folder, excludedIds );
			// Passing parentId as the kept folder lists the current parent even when the user does
			// not own it; if the parent is not in userFolders at all, the root is selected.
			AddCalbeniaDialog.FillFolderList( this.cmbParentFolder, folder.parentId, folder.parentId, excludedIds );
		}

		#endregion Constructors

		#region Events

		private void btnOK_Click( object sender, EventArgs e )
		{
			if( this.txtbFolderName.Text == "" )
			{
				MessageBox.Show( "Please enter a folder name" );

				this.txtbFolderName.Focus();
				this.DialogResult = System.Windows.Forms.DialogResult.None;

				return;
			}

			if( this.cmbParentFolder.SelectedItem == null )
			{
				MessageBox.Show( "Please choose a parent folder" );

				this.cmbParentFolder.Focus();
				this.DialogResult = System.Windows.Forms.DialogResult.None;

				return;
			}

			string folderId = this.folder.id.ToString();
			ulong parentFolderId = ( (Folder)this.cmbParentFolder.SelectedItem ).id;

			// The edit request is queued even when neither the name nor the toolbar flag changed.
			masterManager.AddNodeActionEditFolderRequest( folderId, this.txtbFolderName.Text, ( this.chkbShowOnToolbar.Checked ? "1" : "0" ) );

			// Choosing the current parent again queues no move.
			if( parentFolderId != this.folder.parentId )
			{
				masterManager.AddNodeActionMoveFolderRequest( folderId, parentFolderId.ToString() );
			}

			masterManager.SendRequests();
			Close();
		}

		private void btnCancel_Click( object sender, EventArgs e )
		{
			Close();
		}

		#endregion Events

		#region Private Methods

		/// <summary>
		/// Adds the ids of the folder and of all folders below it.
		/// </summary>
		private static void AddFolderIds( Folder folder, List<ulong> ids )
		{
			// The walk is depth-first through childFolders; a folder 5 with child 7 and grandchild
			// 9 yields [5, 7, 9].
			ids.Add( folder.id );
			foreach( Folder child in folder.childFolders )
			{
				AddFolderIds( child, ids );
			}
		}

		#endregion Private Methods

		#region Disposer

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion Disposer

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.lblFolderName = new System.Windows.Forms.Label();
			this.txtbFolderName = new System.Windows.Forms.TextBox();
			this.chkbShowOnToolbar = new System.Windows.Forms.CheckBox();
			this.lblParentFolder = new System.Windows.Forms.Label();
			this.cmbParentFolder = new System.Windows.Forms.ComboBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblFolderName
			// 
			this.lblFolderName.AutoSize = true;
			this.lblFolderName.Location = new System.Drawing.Point( 8, 12 );
			this.lblFolderName.Name = "lblFolderName";
			this.lblFolderName.Size = new System.Drawing.Size( 38, 13 );
			this.lblFolderName.TabIndex = 0;
			this.lblFolderName.Text = "Name:";
			// 
			// txtbFolderName
			// 
			this.txtbFolderName.Location = new System.Drawing.Point( 90, 9 );
			this.txtbFolderName.MaxLength = 128;
			this.txtbFolderName.Name = "txtbFolderName";
			this.txtbFolderName.Size = new System.Drawing.Size( 190, 20 );
			this.txtbFolderName.TabIndex = 1;
			// 
			// chkbShowOnToolbar
			// 
			this.chkbShowOnToolbar.AutoSize = true;
			this.chkbShowOnToolbar.Location = new System.Drawing.Point( 90, 35 );
			this.chkbShowOnToolbar.Name = "chkbShowOnToolbar";
			this.chkbShowOnToolbar.Size = new System.Drawing.Size( 107, 17 );
			this.chkbShowOnToolbar.TabIndex = 2;
			this.chkbShowOnToolbar.Text = "Show on Toolbar";
			this.chkbShowOnToolbar.UseVisualStyleBackColor = true;
			// 
			// lblParentFolder
			// 
			this.lblParentFolder.AutoSize = true;
			this.lblParentFolder.Location = new System.Drawing.Point( 8, 64 );
			this.lblParentFolder.Name = "lblParentFolder";
			this.lblParentFolder.Size = new System.Drawing.Size( 73, 13 );
			this.lblParentFolder.TabIndex = 3;
			this.lblParentFolder.Text = "Parent folder:";
			// 
			// cmbParentFolder
			// 
			this.cmbParentFolder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbParentFolder.FormattingEnabled = true;
			this.cmbParentFolder.Location = new System.Drawing.Point( 90, 61 );
			this.cmbParentFolder.Name = "cmbParentFolder";
			this.cmbParentFolder.Size = new System.Drawing.Size( 190, 21 );
			this.cmbParentFolder.TabIndex = 4;
			this.cmbParentFolder.Format += new System.Windows.Forms.ListControlConvertEventHandler( AddCalbeniaDialog.FormatFolder );
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point( 124, 93 );
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size( 75, 23 );
			this.btnOK.TabIndex = 5;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler( this.btnOK_Click );
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point( 205, 93 );
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size( 75, 23 );
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler( this.btnCancel_Click );
			// 
			// FolderPropertiesDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size( 292, 126 );
			this.Controls.Add( this.btnCancel );
			this.Controls.Add( this.btnOK );
			this.Controls.Add( this.cmbParentFolder );
			this.Controls.Add( this.lblParentFolder );
			this.Controls.Add( this.chkbShowOnToolbar );
			this.Controls.Add( this.txtbFolderName );
			this.Controls.Add( this.lblFolderName );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "FolderPropertiesDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Folder Properties";
			this.ResumeLayout( false );
			this.PerformLayout();
		}

		#endregion
	}
}
