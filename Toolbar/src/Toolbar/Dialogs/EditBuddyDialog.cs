/*
 * Shows a buddy's username as a read-only label and its nickname for editing. Save queues an edit
 * request with the typed nickname. Remove asks for confirmation and, on Yes, queues a remove
 * request. After queuing, both paths send the queue and close the form.
 */
using System;
using System.Windows.Forms;
using PrideTra;
using Toolbar.Managers;

namespace Toolbar.Dialogs
{
	/// <summary>
	/// Changes a buddy's nickname or removes the buddy.
	/// </summary>
	public class EditBuddyDialog : ApiForm
	{
		#region Members

		#region Local Members

		private Buddy buddy;

		#endregion Local Members

		#region Designer Members

		private System.ComponentModel.IContainer components;
		private Label lblUsername;
		private Label lblUsernameValue;
		private Label lblNickname;
		public TextBox txtbNickname;
		private Button btnRemove;
		private Button btnSave;
		private Button btnCancel;

		#endregion Designer Members

		#endregion Members

		#region Constructors

		public EditBuddyDialog( Buddy buddy, MasterManager masterManager ) : base( masterManager )
		{
			InitializeComponent();

			this.buddy = buddy;
			this.lblUsernameValue.Text = buddy.name;
			this.txtbNickname.Text = buddy.nickname;
		}

		#endregion Constructors

		#region Events

		private void btnSave_Click( object sender, EventArgs e )
		{
			// The buddy is identified by its username. The nickname is sent as typed, even when it
			// is empty or unchanged.
			masterManager.AddBuddyListEditBuddyRequest( this.buddy.name, this.txtbNickname.Text );
			masterManager.SendRequests();
			Close();
		}

		/// <summary>
		/// Unlike Save and Cancel, the Remove button carries no DialogResult, so the form closes
		/// only through the Close call below.
		/// </summary>
		private void btnRemove_Click( object sender, EventArgs e )
		{
			DialogResult confirmResult = MessageBox.Show( "Are you sure you want to remove " + this.buddy.name + " from your buddies?",
														"Confirm",
														MessageBoxButtons.YesNo, MessageBoxIcon.Question );

			// On No the dialog stays open.
			if( confirmResult == DialogResult.Yes )
			{
				masterManager.AddBuddyListRemoveBuddyRequest( this.buddy.name );
				masterManager.SendRequests();
				Close();
			}
		}

		private void btnCancel_Click( object sender, EventArgs e )
		{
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
			this.lblUsername = new System.Windows.Forms.Label();
			this.lblUsernameValue = new System.Windows.Forms.Label();
			this.lblNickname = new System.Windows.Forms.Label();
			this.txtbNickname = new System.Windows.Forms.TextBox();
			this.btnRemove = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblUsername
			// 
			this.lblUsername.AutoSize = true;
			this.lblUsername.Location = new System.Drawing.Point( 8, 12 );
			this.lblUsername.Name = "lblUsername";
			this.lblUsername.Size = new System.Drawing.Size( 58, 13 );
			this.lblUsername.TabIndex = 0;
			this.lblUsername.Text = "Username:";
			// 
			// lblUsernameValue
			// 
			this.lblUsernameValue.AutoSize = true;
			this.lblUsernameValue.Location = new System.Drawing.Point( 72, 12 );
			this.lblUsernameValue.Name = "lblUsernameValue";
			this.lblUsernameValue.Size = new System.Drawing.Size( 0, 13 );
			this.lblUsernameValue.TabIndex = 1;
			// 
			// lblNickname
			// 
			this.lblNickname.AutoSize = true;
			this.lblNickname.Location = new System.Drawing.Point( 8, 38 );
			this.lblNickname.Name = "lblNickname";
			this.lblNickname.Size = new System.Drawing.Size( 58, 13 );
			this.lblNickname.TabIndex = 2;
			this.lblNickname.Text = "Nickname:";
			// 
			// txtbNickname
			// 
			this.txtbNickname.Location = new System.Drawing.Point( 72, 35 );
			this.txtbNickname.MaxLength = 128;
			this.txtbNickname.Name = "txtbNickname";
			this.txtbNickname.Size = new System.Drawing.Size( 188, 20 );
			this.txtbNickname.TabIndex = 3;
			// 
			// btnRemove
			// 
			this.btnRemove.Location = new System.Drawing.Point( 8, 66 );
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size( 75, 23 );
			this.btnRemove.TabIndex = 6;
			this.btnRemove.Text = "Remove";
			this.btnRemove.UseVisualStyleBackColor = true;
			this.btnRemove.Click += new System.EventHandler( this.btnRemove_Click );
			// 
			// btnSave
			// 
			this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnSave.Location = new System.Drawing.Point( 104, 66 );
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size( 75, 23 );
			this.btnSave.TabIndex = 4;
			this.btnSave.Text = "Save";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler( this.btnSave_Click );
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point( 185, 66 );
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size( 75, 23 );
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler( this.btnCancel_Click );
			// 
			// EditBuddyDialog
			// 
			this.AcceptButton = this.btnSave;
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size( 272, 97 );
			this.Controls.Add( this.btnCancel );
			this.Controls.Add( this.btnSave );
			this.Controls.Add( this.btnRemove );
			this.Controls.Add( this.txtbNickname );
			this.Controls.Add( this.lblNickname );
			this.Controls.Add( this.lblUsernameValue );
			this.Controls.Add( this.lblUsername );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "EditBuddyDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Edit Buddy";
			this.ResumeLayout( false );
			this.PerformLayout();
		}

		#endregion
	}
}
