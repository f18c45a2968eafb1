/*
 * Adds a new bookmark or edits an existing one, then queues the matching requests on the master
 * manager and sends them. The two "add" constructors take the title and URL from the browser's
 * current page. The edit constructor copies the bookmark's fields into the controls. Every
 * constructor records initialFolderId and fills the folder list through FillFolders. On OK, the
 * form validates its inputs and queues an add request, or an edit request followed by an optional
 * move request, then sends the whole queue at once. FillFolderList and FormatFolder are static and
 * take the combo box as a parameter, so other dialogs can fill and display folder lists the same
 * way.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PrideTra;
using Toolbar.Managers;

namespace Toolbar.Dialogs
{
	/// <summary>
	/// Adds the browser's current page as a bookmark, or edits an existing bookmark. Editing
	/// queues an edit request, and a move request when another folder was chosen.
	/// </summary>
	public class AddCalbeniaDialog : ApiForm
	{
		#region Members

		#region Local Members

		/// <summary>
		/// The bookmark being edited; null when a new one is added.
		/// </summary>
		private Bookmark bookmark;
		/// <summary>
		/// The folder the dialog opened with. It is listed even when the user does not own it, so
		/// the choice only moves the bookmark when the user picks another folder.
		/// </summary>
		private ulong initialFolderId;

		#endregion Local Members

		#region Designer Members

		private System.ComponentModel.IContainer components;
		private Label lblTitle;
		private Label lblUrl;
		private Label lblDescription;
		private Label lblLabels;
		private Label lblLabelsHint;
		private Label lblVisibility;
		private Label lblFolder;
		public TextBox txtbTitle;
		public TextBox txtbUrl;
		public TextBox txtbDescription;
		public TextBox txtbLabels;
		private RadioButton rbPublic;
		private RadioButton rbPrivate;
		private ComboBox cmbFolder;
		private Button btnNewFolder;
		private System.Windows.Forms.CheckBox chkbShowOnToolbar;
		private Button btnOK;
		private Button btnCancel;

		#endregion Designer Members

		#endregion Members

		#region Constructors

		/// <summary>
		/// Adds the page the browser shows now, into the root folder.
		/// </summary>
		public AddCalbeniaDialog( MasterManager masterManager ) : base( masterManager )
		{
			InitializeComponent();

			// The title and URL come from the browser's current location; the user can change
			// either before pressing OK.
			this.txtbTitle.Text = masterManager.WebBrowserManager.InternetExplorer.LocationName;
			this.txtbUrl.Text = masterManager.WebBrowserManager.InternetExplorer.LocationURL;
			// The root of the user's tree is both the folder kept in the list and the one
			// selected.
			this.initialFolderId = SessionData.userBookmarksTree.id;
			FillFolders( this.initialFolderId );
		}

		/// <summary>
		/// Adds the page the browser shows now, into the given folder.
		/// </summary>
		public AddCalbeniaDialog( Folder folder, MasterManager masterManager ) : base( masterManager )
		{
			InitializeComponent();

			this.txtbTitle.Text = masterManager.WebBrowserManager.InternetExplorer.LocationName;
			this.txtbUrl.Text = masterManager.WebBrowserManager.InternetExplorer.LocationURL;
			this.initialFolderId = folder.id;
			FillFolders( this.initialFolderId );
		}

		/// <summary>
		/// Edits an existing bookmark. It fills every field from the bookmark, renames the form and
		/// its OK button, and remembers the bookmark's current folder so btnOK_Click can tell
		/// whether a move is needed.
		/// </summary>
		public AddCalbeniaDialog( Bookmark bookmark, MasterManager masterManager ) : base( masterManager )
		{
			InitializeComponent();

			this.bookmark = bookmark;
			this.Text = "Edit Calbenia";
			this.btnOK.Text = "Save";

			this.txtbTitle.Text = bookmark.title;
			this.txtbUrl.Text = bookmark.url;
			this.txtbDescription.Text = bookmark.description;
			// Labels are joined with ", " to match the comma-separated hint; for example ["news",
			// "tech"] becomes "news, tech".
			this.txtbLabels.Text = string.Join( ", ", bookmark.labelList.ToArray() );
			// The match ignores case on the stored value; any other permission string checks
			// Private.
			this.rbPublic.Checked = ( bookmark.permission.ToLower() == Globals.PermissionPublic );
			this.rbPrivate.Checked = !this.rbPublic.Checked;
			// Only toolbarPosition 1 ticks the box, and btnOK_Click sends the choice back as "1"
			// or "0".
			this.chkbShowOnToolbar.Checked = ( bookmark.toolbarPosition == 1 );
			this.initialFolderId = bookmark.linkFolderParentId;
			FillFolders( this.initialFolderId );
		}

		#endregion Constructors

		#region Events

		private void btnOK_Click( object sender, EventArgs e )
		{
			// Only the exact empty string is rejected; a title of spaces passes.
			if( this.txtbTitle.Text == "" )
			{
				MessageBox.Show( "Please enter a title" );

				this.txtbTitle.Focus();
				// btnOK carries DialogResult.OK; None keeps the form open.
				this.DialogResult = System.Windows.Forms.DialogResult.None;

				return;
			}

			if( this.txtbUrl.Text == "" )
			{
				MessageBox.Show( "Please enter a URL" );

				this.txtbUrl.Focus();
				this.DialogResult = System.Windows.Forms.DialogResult.None;

				return;
			}

			// SelectedItem is null only when FillFolderList found neither the selected folder nor
			// a root.
			if( this.cmbFolder.SelectedItem == null )
			{
				MessageBox.Show( "Please choose a folder" );

				this.cmbFolder.Focus();
				this.DialogResult = System.Windows.Forms.DialogResult.None;

				return;
			}

			Folder folder = (Folder)this.cmbFolder.SelectedItem;
			string folderId = folder.id.ToString();
			string permission = ( this.rbPublic.Checked ? Globals.PermissionPublic : Globals.PermissionPrivate );
			string toolbarPosition = ( this.chkbShowOnToolbar.Checked ? "1" : "0" );

			// A null bookmark means the form was opened by one of the add constructors.
			if( this.bookmark == null )
			{
				masterManager.AddNodeActionAddLinkRequest( folderId, this.txtbTitle.Text, this.txtbUrl.Text, permission, this.txtbDescription.Text, this.txtbLabels.Text, toolbarPosition );
			}
			else
			{
				string linkId = this.bookmark.id.ToString();
				masterManager.AddNodeActionEditLinkRequest( linkId, this.txtbTitle.Text, this.txtbUrl.Text, permission, this.txtbDescription.Text, this.txtbLabels.Text, toolbarPosition );

				// The edit is queued before the move, and the single SendRequests call below sends
				// both.
				if( folder.id != this.initialFolderId )
				{
					masterManager.AddNodeActionMoveLinkRequest( linkId, folderId );
				}
			}

			masterManager.SendRequests();
			Close();
		}

		private void btnCancel_Click( object sender, EventArgs e )
		{
			Close();
		}

		/// <summary>
		/// Opens AddFolderDialog for a folder inside the chosen one, then lists the folders again
		/// with the new folder chosen.
		/// </summary>
		private void btnNewFolder_Click( object sender, EventArgs e )
		{
			// With nothing chosen, the new folder goes under the root of the user's tree.
			Folder parentFolder = ( this.cmbFolder.SelectedItem as Folder ) ?? SessionData.userBookmarksTree;

			// The new folder is the one whose id is not among these after the reload.
			List<ulong> oldFolderIds = new List<ulong>();
			foreach( Folder folder in SessionData.userFolders )
			{
				oldFolderIds.Add( folder.id );
			}

			// This constructor sends without threading, and the dialog queues a folder reload
			// behind the add, so SessionData holds the new folder when ShowDialog returns.
			AddFolderDialog dialog = new AddFolderDialog( parentFolder, masterManager );
			if( dialog.ShowDialog( this ) == DialogResult.OK )
			{
				ulong selectedFolderId = parentFolder.id;
				foreach( Folder folder in SessionData.userFolders )
				{
					// If several new ids appear, the last one in userFolders wins; if none appear,
					// the parent stays selected.
					if( !oldFolderIds.Contains( folder.id ) )
					{
						selectedFolderId = folder.id;
					}
				}
				FillFolders( selectedFolderId );
			}
		}

		#endregion Events

		#region Private Methods

		private void FillFolders( ulong selectedFolderId )
		{
			FillFolderList( this.cmbFolder, this.initialFolderId, selectedFolderId, new List<ulong>() );
		}

		/// <summary>
		/// Lists the root, the user's own folders other than the inbox, and the folder with
		/// keptFolderId, leaving out those in excludedIds; chooses the folder with selectedFolderId,
		/// or the root when none has it. Shared with FolderPropertiesDialog.
		/// </summary>
		internal static void FillFolderList( ComboBox list, ulong keptFolderId, ulong selectedFolderId, List<ulong> excludedIds )
		{
			Folder selectedFolder = null;
			Folder rootFolder = null;

			list.Items.Clear();
			foreach( Folder folder in SessionData.userFolders )
			{
				// The inbox is left out even when the user owns it. The root is listed whatever
				// its owner, unless its id is in excludedIds.
				bool ownFolder = ( folder.ownerName == SessionData.username && folder.type != "inbox" );
				if( ( folder.type == "root" || ownFolder || folder.id == keptFolderId ) && !excludedIds.Contains( folder.id ) )
				{
					list.Items.Add( folder );

					if( folder.id == selectedFolderId )
					{
						selectedFolder = folder;
					}
					if( folder.type == "root" )
					{
						rootFolder = folder;
					}
				}
			}

			// For example, if selectedFolderId matches no listed folder, the root is chosen; with
			// no root listed either, nothing is selected.
			list.SelectedItem = selectedFolder ?? rootFolder;
		}

		/// <summary>
		/// The root is shown as "Calbenias", the menu that holds its contents.
		/// </summary>
		internal static void FormatFolder( object sender, ListControlConvertEventArgs e )
		{
			Folder folder = (Folder)e.ListItem;
			e.Value = ( folder.type == "root" ? "Calbenias" : folder.name );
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
			this.lblTitle = new System.Windows.Forms.Label();
			this.txtbTitle = new System.Windows.Forms.TextBox();
			this.lblUrl = new System.Windows.Forms.Label();
			this.txtbUrl = new System.Windows.Forms.TextBox();
			this.lblDescription = new System.Windows.Forms.Label();
			this.txtbDescription = new System.Windows.Forms.TextBox();
			this.lblLabels = new System.Windows.Forms.Label();
			this.txtbLabels = new System.Windows.Forms.TextBox();
			this.lblLabelsHint = new System.Windows.Forms.Label();
			this.lblVisibility = new System.Windows.Forms.Label();
			this.rbPublic = new System.Windows.Forms.RadioButton();
			this.rbPrivate = new System.Windows.Forms.RadioButton();
			this.lblFolder = new System.Windows.Forms.Label();
			this.cmbFolder = new System.Windows.Forms.ComboBox();
			this.btnNewFolder = new System.Windows.Forms.Button();
			this.chkbShowOnToolbar = new System.Windows.Forms.CheckBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.AutoSize = true;
			this.lblTitle.Location = new System.Drawing.Point( 8, 12 );
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size( 30, 13 );
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "Title:";
			// 
			// txtbTitle
			// 
			this.txtbTitle.Location = new System.Drawing.Point( 90, 9 );
			this.txtbTitle.Name = "txtbTitle";
			this.txtbTitle.Size = new System.Drawing.Size( 260, 20 );
			this.txtbTitle.TabIndex = 1;
			// 
			// lblUrl
			// 
			this.lblUrl.AutoSize = true;
			this.lblUrl.Location = new System.Drawing.Point( 8, 38 );
			this.lblUrl.Name = "lblUrl";
			this.lblUrl.Size = new System.Drawing.Size( 32, 13 );
			this.lblUrl.TabIndex = 2;
			this.lblUrl.Text = "URL:";
			// 
			// txtbUrl
			// 
			this.txtbUrl.Location = new System.Drawing.Point( 90, 35 );
			this.txtbUrl.Name = "txtbUrl";
			this.txtbUrl.Size = new System.Drawing.Size( 260, 20 );
			this.txtbUrl.TabIndex = 3;
			// 
			// lblDescription
			// 
			this.lblDescription.AutoSize = true;
			this.lblDescription.Location = new System.Drawing.Point( 8, 64 );
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size( 63, 13 );
			this.lblDescription.TabIndex = 4;
			this.lblDescription.Text = "Description:";
			// 
			// txtbDescription
			// 
			this.txtbDescription.Location = new System.Drawing.Point( 90, 61 );
			this.txtbDescription.Multiline = true;
			this.txtbDescription.Name = "txtbDescription";
			this.txtbDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtbDescription.Size = new System.Drawing.Size( 260, 60 );
			this.txtbDescription.TabIndex = 5;
			// 
			// lblLabels
			// 
			this.lblLabels.AutoSize = true;
			this.lblLabels.Location = new System.Drawing.Point( 8, 130 );
			this.lblLabels.Name = "lblLabels";
			this.lblLabels.Size = new System.Drawing.Size( 41, 13 );
			this.lblLabels.TabIndex = 6;
			this.lblLabels.Text = "Labels:";
			// 
			// txtbLabels
			// 
			this.txtbLabels.Location = new System.Drawing.Point( 90, 127 );
			this.txtbLabels.Name = "txtbLabels";
			this.txtbLabels.Size = new System.Drawing.Size( 260, 20 );
			this.txtbLabels.TabIndex = 7;
			// 
			// lblLabelsHint
			// 
			this.lblLabelsHint.AutoSize = true;
			this.lblLabelsHint.ForeColor = System.Drawing.SystemColors.GrayText;
			this.lblLabelsHint.Location = new System.Drawing.Point( 87, 150 );
			this.lblLabelsHint.Name = "lblLabelsHint";
			this.lblLabelsHint.Size = new System.Drawing.Size( 146, 13 );
			this.lblLabelsHint.TabIndex = 99;
			this.lblLabelsHint.Text = "Separate labels with commas";
			// 
			// lblVisibility
			// 
			this.lblVisibility.AutoSize = true;
			this.lblVisibility.Location = new System.Drawing.Point( 8, 175 );
			this.lblVisibility.Name = "lblVisibility";
			this.lblVisibility.Size = new System.Drawing.Size( 46, 13 );
			this.lblVisibility.TabIndex = 8;
			this.lblVisibility.Text = "Visibility:";
			// 
			// rbPublic
			// 
			this.rbPublic.AutoSize = true;
			this.rbPublic.Location = new System.Drawing.Point( 90, 173 );
			this.rbPublic.Name = "rbPublic";
			this.rbPublic.Size = new System.Drawing.Size( 54, 17 );
			this.rbPublic.TabIndex = 9;
			this.rbPublic.Text = "Public";
			this.rbPublic.UseVisualStyleBackColor = true;
			// 
			// rbPrivate
			// 
			this.rbPrivate.AutoSize = true;
			this.rbPrivate.Checked = true;
			this.rbPrivate.Location = new System.Drawing.Point( 150, 173 );
			this.rbPrivate.Name = "rbPrivate";
			this.rbPrivate.Size = new System.Drawing.Size( 58, 17 );
			this.rbPrivate.TabIndex = 10;
			this.rbPrivate.TabStop = true;
			this.rbPrivate.Text = "Private";
			this.rbPrivate.UseVisualStyleBackColor = true;
			// 
			// lblFolder
			// 
			this.lblFolder.AutoSize = true;
			this.lblFolder.Location = new System.Drawing.Point( 8, 202 );
			this.lblFolder.Name = "lblFolder";
			this.lblFolder.Size = new System.Drawing.Size( 39, 13 );
			this.lblFolder.TabIndex = 11;
			this.lblFolder.Text = "Folder:";
			// 
			// cmbFolder
			// 
			this.cmbFolder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFolder.FormattingEnabled = true;
			this.cmbFolder.Location = new System.Drawing.Point( 90, 199 );
			this.cmbFolder.Name = "cmbFolder";
			this.cmbFolder.Size = new System.Drawing.Size( 175, 21 );
			this.cmbFolder.TabIndex = 12;
			this.cmbFolder.Format += new System.Windows.Forms.ListControlConvertEventHandler( FormatFolder );
			// 
			// btnNewFolder
			// 
			this.btnNewFolder.Location = new System.Drawing.Point( 271, 198 );
			this.btnNewFolder.Name = "btnNewFolder";
			this.btnNewFolder.Size = new System.Drawing.Size( 79, 23 );
			this.btnNewFolder.TabIndex = 13;
			this.btnNewFolder.Text = "New Folder...";
			this.btnNewFolder.UseVisualStyleBackColor = true;
			this.btnNewFolder.Click += new System.EventHandler( this.btnNewFolder_Click );
			// 
			// chkbShowOnToolbar
			// 
			this.chkbShowOnToolbar.AutoSize = true;
			this.chkbShowOnToolbar.Location = new System.Drawing.Point( 90, 228 );
			this.chkbShowOnToolbar.Name = "chkbShowOnToolbar";
			this.chkbShowOnToolbar.Size = new System.Drawing.Size( 107, 17 );
			this.chkbShowOnToolbar.TabIndex = 14;
			this.chkbShowOnToolbar.Text = "Show on Toolbar";
			this.chkbShowOnToolbar.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point( 194, 256 );
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size( 75, 23 );
			this.btnOK.TabIndex = 15;
			this.btnOK.Text = "Add";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler( this.btnOK_Click );
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point( 275, 256 );
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size( 75, 23 );
			this.btnCancel.TabIndex = 16;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler( this.btnCancel_Click );
			// 
			// AddCalbeniaDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size( 362, 289 );
			this.Controls.Add( this.btnCancel );
			this.Controls.Add( this.btnOK );
			this.Controls.Add( this.chkbShowOnToolbar );
			this.Controls.Add( this.btnNewFolder );
			this.Controls.Add( this.cmbFolder );
			this.Controls.Add( this.lblFolder );
			this.Controls.Add( this.rbPrivate );
			this.Controls.Add( this.rbPublic );
			this.Controls.Add( this.lblVisibility );
			this.Controls.Add( this.lblLabelsHint );
			this.Controls.Add( this.txtbLabels );
			this.Controls.Add( this.lblLabels );
			this.Controls.Add( this.txtbDescription );
			this.Controls.Add( this.lblDescription );
			this.Controls.Add( this.txtbUrl );
			this.Controls.Add( this.lblUrl );
			this.Controls.Add( this.txtbTitle );
			this.Controls.Add( this.lblTitle );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "AddCalbeniaDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Add Calbenia";
			this.ResumeLayout( false );
			this.PerformLayout();
		}

		#endregion
	}
}
