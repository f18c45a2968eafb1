/*
 * A dialog that sends one link to chosen buddies. Either constructor fills the fields, from the
 * browser's current page or from a bookmark, and fills the buddy list. Send queues a single
 * request on the MasterManager with the edited fields and the checked buddies, then sends it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PrideTra;
using Toolbar.Managers;

namespace Toolbar.Dialogs
{
	/// <summary>
	/// Sends a link, the browser's current page or a bookmark, to buddies checked in the list.
	/// </summary>
	public class SendDialog : ApiForm
	{
		#region Members

		#region Designer Members

		private System.ComponentModel.IContainer components;
		private Label lblTitle;
		private Label lblUrl;
		private Label lblDescription;
		private Label lblBuddies;
		public TextBox txtbTitle;
		public TextBox txtbUrl;
		public TextBox txtbDescription;
		private CheckedListBox clbBuddies;
		private Button btnSend;
		private Button btnCancel;

		#endregion Designer Members

		#endregion Members

		#region Constructors

		/// <summary>
		/// Sends the page the browser shows now.
		/// </summary>
		public SendDialog( MasterManager masterManager ) : base( masterManager )
		{
			InitializeComponent();

			// Title and URL come from the browser's current location; the description starts
			// empty.
			this.txtbTitle.Text = masterManager.WebBrowserManager.InternetExplorer.LocationName;
			this.txtbUrl.Text = masterManager.WebBrowserManager.InternetExplorer.LocationURL;
			SelectBuddiesDialog.FillBuddyList( this.clbBuddies );
		}

		public SendDialog( Bookmark bookmark, MasterManager masterManager ) : base( masterManager )
		{
			InitializeComponent();

			this.txtbTitle.Text = bookmark.title;
			this.txtbUrl.Text = bookmark.url;
			this.txtbDescription.Text = bookmark.description;
			SelectBuddiesDialog.FillBuddyList( this.clbBuddies );
		}

		#endregion Constructors

		#region Events

		private void btnSend_Click( object sender, EventArgs e )
		{
			List<string> buddies = SelectBuddiesDialog.GetCheckedBuddies( this, this.clbBuddies );
			// Nothing is queued or sent when no buddy is checked.
			if( buddies.Count == 0 )
			{
				return;
			}

			// The checked buddies are joined with commas, so "ann" and "bo" become "ann,bo". The
			// Add call only queues the request, and SendRequests sends it on a worker thread, so
			// Close does not wait for the reply.
			masterManager.AddSendCalbeniaRequest( string.Join( ",", buddies.ToArray() ), this.txtbTitle.Text, this.txtbUrl.Text, this.txtbDescription.Text );
			masterManager.SendRequests();
			Close();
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
			this.lblTitle = new System.Windows.Forms.Label();
			this.txtbTitle = new System.Windows.Forms.TextBox();
			this.lblUrl = new System.Windows.Forms.Label();
			this.txtbUrl = new System.Windows.Forms.TextBox();
			this.lblDescription = new System.Windows.Forms.Label();
			this.txtbDescription = new System.Windows.Forms.TextBox();
			this.lblBuddies = new System.Windows.Forms.Label();
			this.clbBuddies = new System.Windows.Forms.CheckedListBox();
			this.btnSend = new System.Windows.Forms.Button();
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
			this.txtbDescription.Size = new System.Drawing.Size( 260, 48 );
			this.txtbDescription.TabIndex = 5;
			// 
			// lblBuddies
			// 
			this.lblBuddies.AutoSize = true;
			this.lblBuddies.Location = new System.Drawing.Point( 8, 118 );
			this.lblBuddies.Name = "lblBuddies";
			this.lblBuddies.Size = new System.Drawing.Size( 46, 13 );
			this.lblBuddies.TabIndex = 6;
			this.lblBuddies.Text = "Send to:";
			// 
			// clbBuddies
			// 
			this.clbBuddies.CheckOnClick = true;
			this.clbBuddies.FormattingEnabled = true;
			this.clbBuddies.Location = new System.Drawing.Point( 90, 118 );
			this.clbBuddies.Name = "clbBuddies";
			this.clbBuddies.Size = new System.Drawing.Size( 260, 94 );
			this.clbBuddies.TabIndex = 7;
			// 
			// btnSend
			// 
			this.btnSend.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnSend.Location = new System.Drawing.Point( 194, 222 );
			this.btnSend.Name = "btnSend";
			this.btnSend.Size = new System.Drawing.Size( 75, 23 );
			this.btnSend.TabIndex = 8;
			this.btnSend.Text = "Send";
			this.btnSend.UseVisualStyleBackColor = true;
			this.btnSend.Click += new System.EventHandler( this.btnSend_Click );
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point( 275, 222 );
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size( 75, 23 );
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler( this.btnCancel_Click );
			// 
			// SendDialog
			// 
			this.AcceptButton = this.btnSend;
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size( 362, 255 );
			this.Controls.Add( this.btnCancel );
			this.Controls.Add( this.btnSend );
			this.Controls.Add( this.clbBuddies );
			this.Controls.Add( this.lblBuddies );
			this.Controls.Add( this.txtbDescription );
			this.Controls.Add( this.lblDescription );
			this.Controls.Add( this.txtbUrl );
			this.Controls.Add( this.lblUrl );
			this.Controls.Add( this.txtbTitle );
			this.Controls.Add( this.lblTitle );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "SendDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Send Calbenia";
			this.ResumeLayout( false );
			this.PerformLayout();
		}

		#endregion
	}
}
