/*
 * Shows the user's buddies from SessionData in a checked list and, on OK, stores the checked
 * usernames before closing. FillBuddyList fills the list and attaches FormatBuddy for display.
 * GetCheckedBuddies reads the checks and blocks closing when none are checked. Both helpers
 * receive the list and form as parameters, so the only instance state is selectedBuddies, which is
 * replaced only by a successful OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PrideTra;
using Toolbar.Managers;

namespace Toolbar.Dialogs
{
	/// <summary>
	/// Picks buddies from the user's buddy list. After ShowDialog returns DialogResult.OK,
	/// SelectedBuddies holds the usernames of the checked buddies.
	/// </summary>
	public class SelectBuddiesDialog : ApiForm
	{
		#region Members

		#region Local Members

		/// <summary>
		/// It starts as an empty list rather than null, so SelectedBuddies is still safe to
		/// enumerate after Cancel.
		/// </summary>
		private List<string> selectedBuddies = new List<string>();

		#endregion Local Members

		#region Designer Members

		private System.ComponentModel.IContainer components;
		private Label lblDescription;
		private CheckedListBox clbBuddies;
		private Button btnOK;
		private Button btnCancel;

		#endregion Designer Members

		#endregion Members

		#region Properties

		/// <summary>
		/// Usernames of the buddies checked when OK was pressed; empty until then.
		/// </summary>
		public List<string> SelectedBuddies
		{
			get { return this.selectedBuddies; }
		}

		#endregion Properties

		#region Constructors

		public SelectBuddiesDialog( MasterManager masterManager ) : base( masterManager )
		{
			InitializeComponent();

			FillBuddyList( this.clbBuddies );
		}

		#endregion Constructors

		#region Events

		private void btnOK_Click( object sender, EventArgs e )
		{
			List<string> buddies = GetCheckedBuddies( this, this.clbBuddies );
			// By this point GetCheckedBuddies has already shown the message and set DialogResult
			// to None, so returning keeps the form open with selectedBuddies unchanged.
			if( buddies.Count == 0 )
			{
				return;
			}

			this.selectedBuddies = buddies;
			Close();
		}

		private void btnCancel_Click( object sender, EventArgs e )
		{
			Close();
		}

		#endregion Events

		#region Buddy List

		/// <summary>
		/// Fills a checked list with the user's buddies, each shown as "nickname (username)", or
		/// the username alone when there is no nickname. Shared with SendDialog.
		/// </summary>
		internal static void FillBuddyList( CheckedListBox list )
		{
			list.Items.Clear();
			// The items are Buddy objects, so this handler supplies their displayed text; it only
			// runs because the designer sets FormattingEnabled on the list.
			list.Format += FormatBuddy;

			foreach( Buddy buddy in SessionData.userBuddies )
			{
				list.Items.Add( buddy );
			}
		}

		/// <summary>
		/// Usernames of the checked buddies, in list order. With none checked it asks for one and
		/// keeps the dialog open: its OK button carries DialogResult.OK, and None keeps the form open.
		/// </summary>
		internal static List<string> GetCheckedBuddies( Form dialog, CheckedListBox list )
		{
			List<string> usernames = new List<string>();
			// Each cast succeeds because FillBuddyList adds only Buddy objects.
			foreach( Buddy buddy in list.CheckedItems )
			{
				usernames.Add( buddy.name );
			}

			if( usernames.Count == 0 )
			{
				MessageBox.Show( "Please select at least one buddy" );

				list.Focus();
				dialog.DialogResult = System.Windows.Forms.DialogResult.None;
			}
			return usernames;
		}

		private static void FormatBuddy( object sender, ListControlConvertEventArgs e )
		{
			Buddy buddy = (Buddy)e.ListItem;
			// For example, nickname "Sam" with username "sjones" shows "Sam (sjones)"; an empty
			// nickname shows "sjones".
			e.Value = ( buddy.nickname == "" ? buddy.name : buddy.nickname + " (" + buddy.name + ")" );
		}

		#endregion Buddy List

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
			this.lblDescription = new System.Windows.Forms.Label();
			this.clbBuddies = new System.Windows.Forms.CheckedListBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblDescription
			// 
			this.lblDescription.AutoSize = true;
			this.lblDescription.Location = new System.Drawing.Point( 7, 9 );
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size( 103, 13 );
			this.lblDescription.TabIndex = 0;
			this.lblDescription.Text = "Select your buddies:";
			// 
			// clbBuddies
			// 
			this.clbBuddies.CheckOnClick = true;
			this.clbBuddies.FormattingEnabled = true;
			this.clbBuddies.Location = new System.Drawing.Point( 10, 25 );
			this.clbBuddies.Name = "clbBuddies";
			this.clbBuddies.Size = new System.Drawing.Size( 220, 139 );
			this.clbBuddies.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point( 74, 172 );
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size( 75, 23 );
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler( this.btnOK_Click );
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point( 155, 172 );
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size( 75, 23 );
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler( this.btnCancel_Click );
			// 
			// SelectBuddiesDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size( 242, 203 );
			this.Controls.Add( this.btnCancel );
			this.Controls.Add( this.btnOK );
			this.Controls.Add( this.clbBuddies );
			this.Controls.Add( this.lblDescription );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "SelectBuddiesDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Select Buddies";
			this.ResumeLayout( false );
			this.PerformLayout();
		}

		#endregion
	}
}
