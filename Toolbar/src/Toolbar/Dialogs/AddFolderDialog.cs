/*
 * Shows a dialog that asks for a folder name and a show-on-toolbar flag, then creates the folder
 * under a given parent folder through the shared master manager. On Add, it queues an add-folder
 * request and then a folders-and-links fetch, and sends both in one batch. The constructor chosen
 * decides whether that batch is sent threaded with a callback or sent non-threaded. Cancel only
 * closes the form.
 */
using System;
using System.Windows.Forms;
using PrideTra;
using Toolbar.Managers;

namespace Toolbar.Dialogs
{
	public class AddFolderDialog : ApiForm
	{
		#region Members

		#region Local Members

		/// <summary>
		/// Folder whose id becomes the parent of the new folder; every constructor requires it and
		/// btnAdd_Click dereferences it.
		/// </summary>
		private Folder parentFolder;
		/// <summary>
		/// Handed to SendRequests on the threaded path; it stays null unless the callback
		/// constructor was used.
		/// </summary>
		private EventHandler callback;
		private bool threaded;

		#endregion Local Members

		#region Designer Members

		private System.ComponentModel.IContainer components;
		private Label lblFolderName;
		private Button btnAdd;
		private Button btnCancel;
		public TextBox txtbFolderName;
		private System.Windows.Forms.CheckBox chkbShowOnToolbar;

		#endregion Designer Members

		#endregion Members


		#region Constructors

		public AddFolderDialog( Folder parentFolder, MasterManager masterManager ) : base( masterManager )
		{
			InitializeComponent();

			this.parentFolder = parentFolder;
		}

		public AddFolderDialog( Folder parentFolder, EventHandler callback, MasterManager masterManager )
			: base( masterManager )
		{
			InitializeComponent();

			this.parentFolder = parentFolder;
			this.callback = callback;
			this.threaded = true;
		}

		public AddFolderDialog( Folder parentFolder, bool threaded, MasterManager masterManager ) 
			: base( masterManager )
		{
			InitializeComponent();

			this.parentFolder = parentFolder;
			this.threaded = threaded;
		}

		#endregion Constructors

		#region Events

		private void btnCancel_Click( object sender, EventArgs e )
		{
			Close();
		}

		private void btnAdd_Click( object sender, EventArgs e )
		{
			// The parent id goes as a string and the checkbox as "1" or "0"; the name box text is
			// passed as typed, limited to 128 characters by the designer.
			masterManager.AddNodeActionAddFolderRequest( parentFolder.id.ToString(), txtbFolderName.Text, ( this.chkbShowOnToolbar.Checked ? "1" : "0" ) );
			// Queued after the add request, so both go out together in the single send below.
			masterManager.AddGetFoldersAndLinksRequest();

			// The callback constructor sends threaded, the bool one as its argument says and the
			// first one not; callback is passed only on the threaded path.
			if( threaded )
			{
				masterManager.SendRequests( callback );
			}
			else
			{
				masterManager.SendRequestsNonThreaded();
			}
			// btnAdd also carries DialogResult OK, so a modal caller sees OK once this returns.
			Close();
		}

		#endregion Events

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddFolderDialog));
			this.lblFolderName = new System.Windows.Forms.Label();
			this.txtbFolderName = new System.Windows.Forms.TextBox();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.chkbShowOnToolbar = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// lblFolderName
			// 
			this.lblFolderName.AutoSize = true;
			this.lblFolderName.Location = new System.Drawing.Point( 7, 9 );
			this.lblFolderName.Name = "lblFolderName";
			this.lblFolderName.Size = new System.Drawing.Size( 168, 13 );
			this.lblFolderName.TabIndex = 0;
			this.lblFolderName.Text = "Please enter the new folder name:";
			// 
			// txtbFolderName
			// 
			this.txtbFolderName.Location = new System.Drawing.Point( 10, 25 );
			this.txtbFolderName.MaxLength = 128;
			this.txtbFolderName.Name = "txtbFolderName";
			this.txtbFolderName.Size = new System.Drawing.Size( 165, 20 );
			this.txtbFolderName.TabIndex = 1;
			// 
			// btnAdd
			// 
			this.btnAdd.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnAdd.Location = new System.Drawing.Point( 10, 71 );
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size( 75, 23 );
			this.btnAdd.TabIndex = 3;
			this.btnAdd.Text = "Add";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler( this.btnAdd_Click );
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point( 100, 71 );
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size( 75, 23 );
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler( this.btnCancel_Click );
			// 
			// chkbShowOnToolbar
			// 
			this.chkbShowOnToolbar.AutoSize = true;
			this.chkbShowOnToolbar.Location = new System.Drawing.Point( 12, 50 );
			this.chkbShowOnToolbar.Name = "chkbShowOnToolbar";
			this.chkbShowOnToolbar.Size = new System.Drawing.Size( 107, 17 );
			this.chkbShowOnToolbar.TabIndex = 2;
			this.chkbShowOnToolbar.Text = "Show on Toolbar";
			this.chkbShowOnToolbar.UseVisualStyleBackColor = true;
			// 
			// AddFolderDialog
			// 
			this.AcceptButton = this.btnAdd;
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size( 187, 100 );
			this.Controls.Add( this.chkbShowOnToolbar );
			this.Controls.Add( this.btnCancel );
			this.Controls.Add( this.btnAdd );
			this.Controls.Add( this.txtbFolderName );
			this.Controls.Add( this.lblFolderName );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ));
			this.Name = "AddFolderDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Add Folder";
			this.ResumeLayout( false );
			this.PerformLayout();
		}

		#endregion
	}
}
