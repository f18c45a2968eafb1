/*
 * Shows a login dialog that checks the username and password are filled in, saves the host and the
 * keep-logged-in choice to user settings, and queues and sends a login request through the shared
 * master manager. The host box starts from the saved setting. Advanced shows or hides an editable
 * host field. Its default-host button resets that field. The register and forgot links open pages
 * on the saved host in the manager's browser and then close the dialog.
 */
using System;
using System.Windows.Forms;
using Toolbar.Managers;
using PrideTra;
using Toolbar.Dialogs;

namespace Toolbar
{
	public class LoginDialog : ApiForm
	{
		#region Members

		#region Designer Members

		private System.ComponentModel.IContainer components;
		private Label lblDescription;
		private LinkLabel LinkRegister;
		private GroupBox grpbx;
		private Label lblUsername;
		private LinkLabel LinkForgotUsernamePassword;
		private Label lblPassword;
		private Button ButtonCancel;
		private Button ButtonLogin;
		public TextBox TextBoxUsername;
		public TextBox TextBoxPassword;
		public System.Windows.Forms.CheckBox CheckBoxKeepMeLoggedIn;
		private GroupBox grpbxAdvanced;
		private Button ButtonUseDefaultHost;
		private Label lblHost;
		public TextBox TextBoxHost;
		private Button ButtonAdvanced;

		#endregion Designer Members

		#endregion Members

		#region Constructors

		public LoginDialog( MasterManager masterManager ) : base( masterManager )
		{
			InitializeComponent();

			// Overwrites the designer's default host text, so the saved host is what the user sees
			// and edits.
			this.TextBoxHost.Text = masterManager.UserSettingsManager.Settings.Host;			
		}

		#endregion Constructors

		#region Events

		#region Public Events

		private void ButtonLogin_Click( object sender, EventArgs e )
		{
			if( this.TextBoxUsername.Text == "" )
			{
				MessageBox.Show( "Please enter your username" );

				this.TextBoxUsername.Focus();
				// ButtonLogin has DialogResult OK, which would close a modal dialog after this
				// handler. Resetting it to None keeps the form open for correction.
				this.DialogResult = System.Windows.Forms.DialogResult.None;

				return;
			}

			if( this.TextBoxPassword.Text == "" )
			{
				MessageBox.Show( "Please enter your password" );

				this.TextBoxPassword.Focus();
				this.DialogResult = System.Windows.Forms.DialogResult.None;

				return;
			}

			// Reached only after both fields pass the check, so a failed attempt leaves the saved
			// host and Globals.Host unchanged.
			this.masterManager.UserSettingsManager.Settings.Host = this.TextBoxHost.Text;
			Globals.Host = this.TextBoxHost.Text;

			this.masterManager.UserSettingsManager.Settings.SaveLoginInfo = this.CheckBoxKeepMeLoggedIn.Checked;
			this.masterManager.AddLoginRequest( this.TextBoxUsername.Text, this.TextBoxPassword.Text, "no", "no" );
			// Sent threaded with no callback; the dialog closes without waiting for the reply.
			this.masterManager.SendRequests( null );
			this.Close();
		}

		private void ButtonCancel_Click( object sender, EventArgs e )
		{
			this.Close();
		}

		private void ButtonAdvanced_Click( object sender, EventArgs e )
		{
			// The designer creates the group disabled, so the first click enables it. Each click
			// then flips its visibility.
			this.grpbxAdvanced.Enabled = true;
			this.grpbxAdvanced.Visible = !this.grpbxAdvanced.Visible;
		}

		private void ButtonUseDefaultHost_Click( object sender, EventArgs e )
		{
			this.TextBoxHost.Text = "https://www.bookmarks.example";		
		}



		private void LinkRegister_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		{
			// Builds the address from the saved settings host, not the text box, so an unsubmitted
			// host edit is not used here.
			this.masterManager.WebBrowserManager.NavigateToUrl( this.masterManager.UserSettingsManager.Settings.Host + "/Main?target=registration" );
			this.Close();
		}

		private void LinkForgotUsernamePassword_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		{
			this.masterManager.WebBrowserManager.NavigateToUrl( this.masterManager.UserSettingsManager.Settings.Host + "/Main?target=forgottenusernamepassword" );
			this.Close();
		}

		#endregion Public Events

		#endregion Events

		#region Disposer

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( this.components != null ) )
			{
				this.components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion Disposer

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginDialog));
			this.lblDescription = new System.Windows.Forms.Label();
			this.LinkRegister = new System.Windows.Forms.LinkLabel();
			this.grpbx = new System.Windows.Forms.GroupBox();
			this.CheckBoxKeepMeLoggedIn = new System.Windows.Forms.CheckBox();
			this.LinkForgotUsernamePassword = new System.Windows.Forms.LinkLabel();
			this.TextBoxPassword = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.TextBoxUsername = new System.Windows.Forms.TextBox();
			this.lblUsername = new System.Windows.Forms.Label();
			this.ButtonCancel = new System.Windows.Forms.Button();
			this.ButtonLogin = new System.Windows.Forms.Button();
			this.grpbxAdvanced = new System.Windows.Forms.GroupBox();
			this.ButtonUseDefaultHost = new System.Windows.Forms.Button();
			this.lblHost = new System.Windows.Forms.Label();
			this.TextBoxHost = new System.Windows.Forms.TextBox();
			this.ButtonAdvanced = new System.Windows.Forms.Button();
			this.grpbx.SuspendLayout();
			this.grpbxAdvanced.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(4, 9);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(288, 29);
			this.lblDescription.TabIndex = 99;
			this.lblDescription.Text = "Fill in your Calbenia Username and Password below.  If you have not signed up yet, you can ";
			// 
			// LinkRegister
			// 
			this.LinkRegister.AutoSize = true;
			this.LinkRegister.Location = new System.Drawing.Point(192, 22);
			this.LinkRegister.Name = "LinkRegister";
			this.LinkRegister.Size = new System.Drawing.Size(80, 13);
			this.LinkRegister.TabIndex = 10;
			this.LinkRegister.TabStop = true;
			this.LinkRegister.Text = "register for free.";
			this.LinkRegister.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkRegister_LinkClicked);
			// 
			// grpbx
			// 
			this.grpbx.Controls.Add(this.CheckBoxKeepMeLoggedIn);
			this.grpbx.Controls.Add(this.LinkForgotUsernamePassword);
			this.grpbx.Controls.Add(this.TextBoxPassword);
			this.grpbx.Controls.Add(this.lblPassword);
			this.grpbx.Controls.Add(this.TextBoxUsername);
			this.grpbx.Controls.Add(this.lblUsername);
			this.grpbx.Location = new System.Drawing.Point(7, 41);
			this.grpbx.Name = "grpbx";
			this.grpbx.Size = new System.Drawing.Size(285, 127);
			this.grpbx.TabIndex = 0;
			this.grpbx.TabStop = false;
			this.grpbx.Text = "Login";
			// 
			// CheckBoxKeepMeLoggedIn
			// 
			this.CheckBoxKeepMeLoggedIn.AutoSize = true;
			this.CheckBoxKeepMeLoggedIn.Location = new System.Drawing.Point(72, 102);
			this.CheckBoxKeepMeLoggedIn.Name = "CheckBoxKeepMeLoggedIn";
			this.CheckBoxKeepMeLoggedIn.Size = new System.Drawing.Size(114, 17);
			this.CheckBoxKeepMeLoggedIn.TabIndex = 3;
			this.CheckBoxKeepMeLoggedIn.Text = "Keep me logged in";
			this.CheckBoxKeepMeLoggedIn.UseVisualStyleBackColor = true;
			// 
			// LinkForgotUsernamePassword
			// 
			this.LinkForgotUsernamePassword.AutoSize = true;
			this.LinkForgotUsernamePassword.BackColor = System.Drawing.Color.Transparent;
			this.LinkForgotUsernamePassword.Location = new System.Drawing.Point(70, 80);
			this.LinkForgotUsernamePassword.Name = "LinkForgotUsernamePassword";
			this.LinkForgotUsernamePassword.Size = new System.Drawing.Size(172, 13);
			this.LinkForgotUsernamePassword.TabIndex = 14;
			this.LinkForgotUsernamePassword.TabStop = true;
			this.LinkForgotUsernamePassword.Text = "Forgot your username && password?";
			this.LinkForgotUsernamePassword.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkForgotUsernamePassword_LinkClicked);
			// 
			// TextBoxPassword
			// 
			this.TextBoxPassword.AcceptsTab = true;
			this.TextBoxPassword.Location = new System.Drawing.Point(72, 53);
			this.TextBoxPassword.MaxLength = 32;
			this.TextBoxPassword.Name = "TextBoxPassword";
			this.TextBoxPassword.Size = new System.Drawing.Size(205, 20);
			this.TextBoxPassword.TabIndex = 1;
			this.TextBoxPassword.UseSystemPasswordChar = true;
			// 
			// lblPassword
			// 
			this.lblPassword.AutoSize = true;
			this.lblPassword.Location = new System.Drawing.Point(8, 56);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(56, 13);
			this.lblPassword.TabIndex = 2;
			this.lblPassword.Text = "Password:";
			// 
			// TextBoxUsername
			// 
			this.TextBoxUsername.AcceptsTab = true;
			this.TextBoxUsername.Location = new System.Drawing.Point(72, 20);
			this.TextBoxUsername.MaxLength = 32;
			this.TextBoxUsername.Name = "TextBoxUsername";
			this.TextBoxUsername.Size = new System.Drawing.Size(205, 20);
			this.TextBoxUsername.TabIndex = 0;
			// 
			// lblUsername
			// 
			this.lblUsername.AutoSize = true;
			this.lblUsername.Location = new System.Drawing.Point(8, 23);
			this.lblUsername.Name = "lblUsername";
			this.lblUsername.Size = new System.Drawing.Size(58, 13);
			this.lblUsername.TabIndex = 0;
			this.lblUsername.Text = "Username:";
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonCancel.Location = new System.Drawing.Point(150, 176);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.Size = new System.Drawing.Size(64, 23);
			this.ButtonCancel.TabIndex = 5;
			this.ButtonCancel.Text = "Cancel";
			this.ButtonCancel.UseVisualStyleBackColor = true;
			this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
			// 
			// ButtonLogin
			// 
			this.ButtonLogin.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ButtonLogin.Location = new System.Drawing.Point(80, 176);
			this.ButtonLogin.Name = "ButtonLogin";
			this.ButtonLogin.Size = new System.Drawing.Size(64, 23);
			this.ButtonLogin.TabIndex = 4;
			this.ButtonLogin.Text = "Login";
			this.ButtonLogin.UseVisualStyleBackColor = true;
			this.ButtonLogin.Click += new System.EventHandler(this.ButtonLogin_Click);
			// 
			// grpbxAdvanced
			// 
			this.grpbxAdvanced.Controls.Add(this.ButtonUseDefaultHost);
			this.grpbxAdvanced.Controls.Add(this.lblHost);
			this.grpbxAdvanced.Controls.Add(this.TextBoxHost);
			this.grpbxAdvanced.Enabled = false;
			this.grpbxAdvanced.Location = new System.Drawing.Point(13, 205);
			this.grpbxAdvanced.Name = "grpbxAdvanced";
			this.grpbxAdvanced.Size = new System.Drawing.Size(279, 82);
			this.grpbxAdvanced.TabIndex = 7;
			this.grpbxAdvanced.TabStop = false;
			this.grpbxAdvanced.Text = "Advanced";
			this.grpbxAdvanced.Visible = false;
			// 
			// ButtonUseDefaultHost
			// 
			this.ButtonUseDefaultHost.Location = new System.Drawing.Point(163, 50);
			this.ButtonUseDefaultHost.Name = "ButtonUseDefaultHost";
			this.ButtonUseDefaultHost.Size = new System.Drawing.Size(110, 23);
			this.ButtonUseDefaultHost.TabIndex = 9;
			this.ButtonUseDefaultHost.Text = "Use Default Host";
			this.ButtonUseDefaultHost.UseVisualStyleBackColor = true;
			this.ButtonUseDefaultHost.Click += new System.EventHandler(this.ButtonUseDefaultHost_Click);
			// 
			// lblHost
			// 
			this.lblHost.AutoSize = true;
			this.lblHost.Location = new System.Drawing.Point(26, 28);
			this.lblHost.Name = "lblHost";
			this.lblHost.Size = new System.Drawing.Size(32, 13);
			this.lblHost.TabIndex = 1;
			this.lblHost.Text = "Host:";
			this.lblHost.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TextBoxHost
			// 
			this.TextBoxHost.Location = new System.Drawing.Point(66, 24);
			this.TextBoxHost.Name = "TextBoxHost";
			this.TextBoxHost.Size = new System.Drawing.Size(207, 20);
			this.TextBoxHost.TabIndex = 8;
			this.TextBoxHost.Text = "https://www.bookmarks.example/";
			// 
			// ButtonAdvanced
			// 
			this.ButtonAdvanced.Location = new System.Drawing.Point(220, 176);
			this.ButtonAdvanced.Name = "ButtonAdvanced";
			this.ButtonAdvanced.Size = new System.Drawing.Size(75, 23);
			this.ButtonAdvanced.TabIndex = 6;
			this.ButtonAdvanced.Text = "Advanced";
			this.ButtonAdvanced.UseVisualStyleBackColor = true;
			this.ButtonAdvanced.Click += new System.EventHandler(this.ButtonAdvanced_Click);
			// 
			// LoginDialog
			// 
			this.AcceptButton = this.ButtonLogin;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.CancelButton = this.ButtonCancel;
			this.ClientSize = new System.Drawing.Size(304, 297);
			this.Controls.Add(this.ButtonAdvanced);
			this.Controls.Add(this.grpbxAdvanced);
			this.Controls.Add(this.ButtonLogin);
			this.Controls.Add(this.ButtonCancel);
			this.Controls.Add(this.grpbx);
			this.Controls.Add(this.LinkRegister);
			this.Controls.Add(this.lblDescription);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "LoginDialog";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Calbenia Login";
			this.TopMost = true;
			this.grpbx.ResumeLayout(false);
			this.grpbx.PerformLayout();
			this.grpbxAdvanced.ResumeLayout(false);
			this.grpbxAdvanced.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
