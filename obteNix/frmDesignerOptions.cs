/*
 * Shows a modal options dialog for proxy, update-check and FTP transfer-mode choices, filled from
 * a Settings object the caller passes in. The constructor loads each value into the controls and
 * then hooks the proxy fields so that editing any of them selects the custom proxy. When OK is
 * clicked, the chosen proxy is applied to WebRequest.DefaultWebProxy and every choice is copied
 * into the same Settings object. If the custom proxy cannot be built, a flag shared with OnClosing
 * keeps the dialog open so the user can correct it. Cancel closes without touching settings or the
 * process proxy.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using EnterpriseDT.Net.Ftp;
using wyDay.Controls;

namespace obteNix
{
    /// <summary>
    /// Options dialog that edits the given Settings object in place; values are written back only
    /// when OK is accepted.
    /// </summary>
    public class frmDesignerOptions : System.Windows.Forms.Form
    {
        /// <summary>
        /// The caller's object, not a copy: btnOK_Click writes into it directly, so the caller
        /// reads the new values from its own reference once the dialog closes.
        /// </summary>
        Settings settings;
        /// <summary>
        /// Set only by btnOK_Click when the custom proxy is rejected; read and cleared by OnClosing
        /// during the close that follows.
        /// </summary>
        bool cancelClose;

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.RadioButton radIEProxy;
        private System.Windows.Forms.RadioButton radDisableProxy;
        private System.Windows.Forms.RadioButton radCustomProxy;
        private System.Windows.Forms.TextBox txtProxyAddr;
        private System.Windows.Forms.Label lblProxyAddr;
        private System.Windows.Forms.Label lblProxyPort;
        private NumericFilterTextBox txtProxyPort;
        private System.Windows.Forms.CheckBox chkBypassProxyLocal;
        private System.Windows.Forms.GroupBox grpProxySettings;
        private System.Windows.Forms.GroupBox grpUpdateSettings;
        private System.Windows.Forms.RadioButton radUpdateInstallAuto;
        private System.Windows.Forms.RadioButton radUpdatesNever;
        private System.Windows.Forms.RadioButton radUpdatesCheck;
        private System.Windows.Forms.RadioButton radUpdatesDown;
        private System.Windows.Forms.GroupBox grpFTPTransferMode;
        private System.Windows.Forms.RadioButton radActive;
        private System.Windows.Forms.RadioButton radPassive;
        private System.Windows.Forms.CheckBox chkAllowFTPFallback;
        private MLLabel lblTransferModeDescr;
        private System.ComponentModel.IContainer components;

        public frmDesignerOptions(Settings sets)
		{
            // Set before InitializeComponent so the controls are laid out with this font.
            this.Font = System.Drawing.SystemFonts.MessageBoxFont;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Builds on the message-box font assigned above, so this option differs from its
            // siblings only in weight.
            radUpdateInstallAuto.Font = new Font(Font, FontStyle.Bold);

            settings = sets;

            // A value matched by no case leaves the designer default checked (IE proxy here, auto
            // install below).
            switch (settings.ProxyType)
            {
                case ProxyType.DefaultIE:
                    radIEProxy.Checked = true;
                    break;
                case ProxyType.NoProxy:
                    radDisableProxy.Checked = true;
                    break;
                case ProxyType.CustomProxy:
                    radCustomProxy.Checked = true;
                    break;
            }
            txtProxyAddr.Text = settings.ProxyAddress;
            txtProxyPort.Text = settings.ProxyPort.ToString();
            chkBypassProxyLocal.Checked = settings.ProxyBypassForLocal;
            switch (settings.DesignerUpdate)
            {
                case UpdateType.AutoInstall:
                    radUpdateInstallAuto.Checked = true;
                    break;
                case UpdateType.AutoDownload:
                    radUpdatesDown.Checked = true;
                    break;
                case UpdateType.CheckOnly:
                    radUpdatesCheck.Checked = true;
                    break;
                case UpdateType.DontCheck:
                    radUpdatesNever.Checked = true;
                    break;
            }

            // Hooked up only after the fields are filled, so loading saved values does not switch
            // the choice to custom proxy; editing any of them afterwards does.
            txtProxyAddr.TextChanged += new EventHandler(CustomChanged);
            txtProxyPort.TextChanged += new EventHandler(CustomChanged);
            chkBypassProxyLocal.CheckedChanged += new EventHandler(CustomChanged);

            // The passive button is the designer default, so this only needs to override it for
            // active mode.
            if (settings.FTPConnectMode == FTPConnectMode.ACTIVE)
                radActive.Checked = true;
            else
                radPassive.Checked = true;

            chkAllowFTPFallback.Checked = settings.AllowFTPConnectionFallback;
        }

        /// <summary>
        /// Runs for any edit to the address, the port or the bypass box. It also runs when
        /// btnOK_Click rewrites the address, but custom is already checked by then, so nothing
        /// changes.
        /// </summary>
        void CustomChanged(object sender, EventArgs e)
        {
            radCustomProxy.Checked = true;
        }

        /// <summary>
        /// Applies the chosen proxy to WebRequest.DefaultWebProxy for the whole process, then
        /// copies every choice into settings.
        /// </summary>
        void btnOK_Click(object sender, System.EventArgs e)
        {
            ProxyType newType;

            // The designer checks one proxy button from the start, so when neither of the first
            // two is checked, the custom one is.
            if (radIEProxy.Checked)
                newType = ProxyType.DefaultIE;
            else if (radDisableProxy.Checked)
                newType = ProxyType.NoProxy;
            else
                newType = ProxyType.CustomProxy;  //if radCustomProxy.Checked == true

            // A custom proxy is rebuilt even when the type is unchanged, because its address, port
            // or bypass flag may have changed.
            if (settings.ProxyType != newType || newType == ProxyType.CustomProxy)
            {
                //only set the proxy if the type have changed. OR if it is a custom proxy (even when nothing have changed) 
                switch (newType)
                {
                    case ProxyType.DefaultIE:
                        // Builds a proxy from the Internet Explorer settings and makes it the
                        // default for later web requests in this process.
                        WebRequest.DefaultWebProxy = WebProxy.GetDefaultProxy();
                        break;
                    case ProxyType.NoProxy:
                        // With no default proxy, web requests connect directly.
                        WebRequest.DefaultWebProxy = null;
                        break;
                    case ProxyType.CustomProxy:
                        //remove "http://" from start of address if the user attached it
                        txtProxyAddr.Text = txtProxyAddr.Text.Trim();

                        if (txtProxyAddr.Text.Length >= 7 && string.Compare(txtProxyAddr.Text.Substring(0, 7), "http://", true) == 0)
                            txtProxyAddr.Text = txtProxyAddr.Text.Substring(7, txtProxyAddr.Text.Length - 7);

                        try
                        {
                            //verify it is an address
                            WebRequest.DefaultWebProxy = new WebProxy(new Uri("http://" + txtProxyAddr.Text + ":" + txtProxyPort.Text), chkBypassProxyLocal.Checked,null,null);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("The proxy isn't valid: \r\n\r\n" + ex.Message, "Invalid Proxy...", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // OK has DialogResult.OK, so the form would close after this handler.
                            // The flag makes OnClosing cancel that close and keep the dialog open.
                            cancelClose = true;
                            return;
                        }
                        break;
                }
            }

            // Reached only once the proxy has been applied, so a rejected proxy leaves settings
            // unchanged.
            // an empty port, or one too large, keeps the port saved before
            int port;
            // Only the port is guarded this way; the address is saved exactly as it stands in the
            // box, including any trimming done above.
            if (int.TryParse(txtProxyPort.Text, out port))
                settings.ProxyPort = port;
            settings.ProxyType = newType;
            settings.ProxyAddress = txtProxyAddr.Text;
            settings.ProxyBypassForLocal = chkBypassProxyLocal.Checked;

            if (radUpdateInstallAuto.Checked)
                settings.DesignerUpdate = UpdateType.AutoInstall;
            else if (radUpdatesDown.Checked)
                settings.DesignerUpdate = UpdateType.AutoDownload;
            else if (radUpdatesCheck.Checked)
                settings.DesignerUpdate = UpdateType.CheckOnly;
            else // radUpdatesNever.Checked
                settings.DesignerUpdate = UpdateType.DontCheck;

            // Any other FTP mode is shown as passive, and saved as PASV.
            settings.FTPConnectMode = radActive.Checked ? FTPConnectMode.ACTIVE : FTPConnectMode.PASV;

            settings.AllowFTPConnectionFallback = chkAllowFTPFallback.Checked;
        }

		/// <summary>
		/// Closing by Cancel, Esc or the title bar also comes here; cancelClose is false then, so
		/// the close goes ahead.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
            e.Cancel = cancelClose;
            // Reset so the next OK or Cancel closes the dialog normally.
            cancelClose = false;

			base.OnClosing (e);
		}
 
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Is true only on an explicit Dispose call; on that path the designer's component
			// container is released along with the form.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.radIEProxy = new System.Windows.Forms.RadioButton();
            this.radDisableProxy = new System.Windows.Forms.RadioButton();
            this.radCustomProxy = new System.Windows.Forms.RadioButton();
            this.txtProxyAddr = new System.Windows.Forms.TextBox();
            this.lblProxyAddr = new System.Windows.Forms.Label();
            this.lblProxyPort = new System.Windows.Forms.Label();
            this.chkBypassProxyLocal = new System.Windows.Forms.CheckBox();
            this.grpProxySettings = new System.Windows.Forms.GroupBox();
            this.txtProxyPort = new wyDay.Controls.NumericFilterTextBox();
            this.grpUpdateSettings = new System.Windows.Forms.GroupBox();
            this.radUpdatesNever = new System.Windows.Forms.RadioButton();
            this.radUpdatesCheck = new System.Windows.Forms.RadioButton();
            this.radUpdatesDown = new System.Windows.Forms.RadioButton();
            this.radUpdateInstallAuto = new System.Windows.Forms.RadioButton();
            this.grpFTPTransferMode = new System.Windows.Forms.GroupBox();
            this.lblTransferModeDescr = new wyDay.Controls.MLLabel();
            this.chkAllowFTPFallback = new System.Windows.Forms.CheckBox();
            this.radActive = new System.Windows.Forms.RadioButton();
            this.radPassive = new System.Windows.Forms.RadioButton();
            this.grpProxySettings.SuspendLayout();
            this.grpUpdateSettings.SuspendLayout();
            this.grpFTPTransferMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(348, 449);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(67, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOK.Location = new System.Drawing.Point(275, 449);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(67, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // radIEProxy
            // 
            this.radIEProxy.AutoSize = true;
            this.radIEProxy.Checked = true;
            this.radIEProxy.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radIEProxy.Location = new System.Drawing.Point(7, 20);
            this.radIEProxy.Name = "radIEProxy";
            this.radIEProxy.Size = new System.Drawing.Size(173, 18);
            this.radIEProxy.TabIndex = 0;
            this.radIEProxy.TabStop = true;
            this.radIEProxy.Text = "Default Internet Explorer proxy";
            this.radIEProxy.UseVisualStyleBackColor = true;
            // 
            // radDisableProxy
            // 
            this.radDisableProxy.AutoSize = true;
            this.radDisableProxy.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radDisableProxy.Location = new System.Drawing.Point(7, 44);
            this.radDisableProxy.Name = "radDisableProxy";
            this.radDisableProxy.Size = new System.Drawing.Size(94, 18);
            this.radDisableProxy.TabIndex = 1;
            this.radDisableProxy.Text = "Disable proxy";
            this.radDisableProxy.UseVisualStyleBackColor = true;
            // 
            // radCustomProxy
            // 
            this.radCustomProxy.AutoSize = true;
            this.radCustomProxy.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radCustomProxy.Location = new System.Drawing.Point(7, 68);
            this.radCustomProxy.Name = "radCustomProxy";
            this.radCustomProxy.Size = new System.Drawing.Size(97, 18);
            this.radCustomProxy.TabIndex = 2;
            this.radCustomProxy.Text = "Custom proxy:";
            this.radCustomProxy.UseVisualStyleBackColor = true;
            // 
            // txtProxyAddr
            // 
            this.txtProxyAddr.Location = new System.Drawing.Point(93, 92);
            this.txtProxyAddr.Name = "txtProxyAddr";
            this.txtProxyAddr.Size = new System.Drawing.Size(179, 20);
            this.txtProxyAddr.TabIndex = 3;
            // 
            // lblProxyAddr
            // 
            this.lblProxyAddr.AutoSize = true;
            this.lblProxyAddr.Location = new System.Drawing.Point(37, 95);
            this.lblProxyAddr.Name = "lblProxyAddr";
            this.lblProxyAddr.Size = new System.Drawing.Size(48, 13);
            this.lblProxyAddr.TabIndex = 17;
            this.lblProxyAddr.Text = "Address:";
            // 
            // lblProxyPort
            // 
            this.lblProxyPort.AutoSize = true;
            this.lblProxyPort.Location = new System.Drawing.Point(278, 95);
            this.lblProxyPort.Name = "lblProxyPort";
            this.lblProxyPort.Size = new System.Drawing.Size(29, 13);
            this.lblProxyPort.TabIndex = 19;
            this.lblProxyPort.Text = "Port:";
            // 
            // chkBypassProxyLocal
            // 
            this.chkBypassProxyLocal.AutoSize = true;
            this.chkBypassProxyLocal.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkBypassProxyLocal.Location = new System.Drawing.Point(40, 119);
            this.chkBypassProxyLocal.Name = "chkBypassProxyLocal";
            this.chkBypassProxyLocal.Size = new System.Drawing.Size(217, 18);
            this.chkBypassProxyLocal.TabIndex = 5;
            this.chkBypassProxyLocal.Text = "Bypass proxy server for local addresses";
            this.chkBypassProxyLocal.UseVisualStyleBackColor = true;
            // 
            // grpProxySettings
            // 
            this.grpProxySettings.Controls.Add(this.radIEProxy);
            this.grpProxySettings.Controls.Add(this.radDisableProxy);
            this.grpProxySettings.Controls.Add(this.radCustomProxy);
            this.grpProxySettings.Controls.Add(this.chkBypassProxyLocal);
            this.grpProxySettings.Controls.Add(this.txtProxyAddr);
            this.grpProxySettings.Controls.Add(this.lblProxyPort);
            this.grpProxySettings.Controls.Add(this.lblProxyAddr);
            this.grpProxySettings.Controls.Add(this.txtProxyPort);
            this.grpProxySettings.Location = new System.Drawing.Point(12, 12);
            this.grpProxySettings.Name = "grpProxySettings";
            this.grpProxySettings.Size = new System.Drawing.Size(403, 148);
            this.grpProxySettings.TabIndex = 0;
            this.grpProxySettings.TabStop = false;
            this.grpProxySettings.Text = "Proxy settings";
            // 
            // txtProxyPort
            // 
            this.txtProxyPort.EnableFiltering = true;
            this.txtProxyPort.Int64Numbers = wyDay.Controls.IntType.OnlyPositive;
            this.txtProxyPort.Location = new System.Drawing.Point(315, 92);
            this.txtProxyPort.Name = "txtProxyPort";
            this.txtProxyPort.Size = new System.Drawing.Size(41, 20);
            this.txtProxyPort.TabIndex = 4;
            // 
            // grpUpdateSettings
            // 
            this.grpUpdateSettings.Controls.Add(this.radUpdatesNever);
            this.grpUpdateSettings.Controls.Add(this.radUpdatesCheck);
            this.grpUpdateSettings.Controls.Add(this.radUpdatesDown);
            this.grpUpdateSettings.Controls.Add(this.radUpdateInstallAuto);
            this.grpUpdateSettings.Location = new System.Drawing.Point(12, 312);
            this.grpUpdateSettings.Name = "grpUpdateSettings";
            this.grpUpdateSettings.Size = new System.Drawing.Size(403, 129);
            this.grpUpdateSettings.TabIndex = 1;
            this.grpUpdateSettings.TabStop = false;
            this.grpUpdateSettings.Text = "Update settings";
            // 
            // radUpdatesNever
            // 
            this.radUpdatesNever.AutoSize = true;
            this.radUpdatesNever.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radUpdatesNever.Location = new System.Drawing.Point(6, 97);
            this.radUpdatesNever.Name = "radUpdatesNever";
            this.radUpdatesNever.Size = new System.Drawing.Size(149, 18);
            this.radUpdatesNever.TabIndex = 3;
            this.radUpdatesNever.Text = "Never check for updates";
            this.radUpdatesNever.UseVisualStyleBackColor = true;
            // 
            // radUpdatesCheck
            // 
            this.radUpdatesCheck.AutoSize = true;
            this.radUpdatesCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radUpdatesCheck.Location = new System.Drawing.Point(6, 73);
            this.radUpdatesCheck.Name = "radUpdatesCheck";
            this.radUpdatesCheck.Size = new System.Drawing.Size(383, 18);
            this.radUpdatesCheck.TabIndex = 2;
            this.radUpdatesCheck.Text = "Check for updates but let me choose whether to download and install them";
            this.radUpdatesCheck.UseVisualStyleBackColor = true;
            // 
            // radUpdatesDown
            // 
            this.radUpdatesDown.AutoSize = true;
            this.radUpdatesDown.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radUpdatesDown.Location = new System.Drawing.Point(7, 49);
            this.radUpdatesDown.Name = "radUpdatesDown";
            this.radUpdatesDown.Size = new System.Drawing.Size(303, 18);
            this.radUpdatesDown.TabIndex = 1;
            this.radUpdatesDown.Text = "Download updates but let me choose when to install them";
            this.radUpdatesDown.UseVisualStyleBackColor = true;
            // 
            // radUpdateInstallAuto
            // 
            this.radUpdateInstallAuto.AutoSize = true;
            this.radUpdateInstallAuto.Checked = true;
            this.radUpdateInstallAuto.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radUpdateInstallAuto.Location = new System.Drawing.Point(7, 25);
            this.radUpdateInstallAuto.Name = "radUpdateInstallAuto";
            this.radUpdateInstallAuto.Size = new System.Drawing.Size(239, 18);
            this.radUpdateInstallAuto.TabIndex = 0;
            this.radUpdateInstallAuto.TabStop = true;
            this.radUpdateInstallAuto.Text = "Install updates automatically (recommended)";
            this.radUpdateInstallAuto.UseVisualStyleBackColor = true;
            // 
            // grpFTPTransferMode
            // 
            this.grpFTPTransferMode.Controls.Add(this.lblTransferModeDescr);
            this.grpFTPTransferMode.Controls.Add(this.chkAllowFTPFallback);
            this.grpFTPTransferMode.Controls.Add(this.radActive);
            this.grpFTPTransferMode.Controls.Add(this.radPassive);
            this.grpFTPTransferMode.Location = new System.Drawing.Point(12, 169);
            this.grpFTPTransferMode.Name = "grpFTPTransferMode";
            this.grpFTPTransferMode.Size = new System.Drawing.Size(403, 134);
            this.grpFTPTransferMode.TabIndex = 4;
            this.grpFTPTransferMode.TabStop = false;
            this.grpFTPTransferMode.Text = "FTP Transfer Mode";
            // 
            // lblTransferModeDescr
            // 
            this.lblTransferModeDescr.Location = new System.Drawing.Point(7, 98);
            this.lblTransferModeDescr.Name = "lblTransferModeDescr";
            this.lblTransferModeDescr.Size = new System.Drawing.Size(388, 26);
            this.lblTransferModeDescr.TabIndex = 35;
            this.lblTransferModeDescr.Text = "If you have problems to retrieve directory listings or to transfer files, try to" +
                " change the default transfer mode.";
            // 
            // chkAllowFTPFallback
            // 
            this.chkAllowFTPFallback.AutoSize = true;
            this.chkAllowFTPFallback.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkAllowFTPFallback.Location = new System.Drawing.Point(7, 73);
            this.chkAllowFTPFallback.Name = "chkAllowFTPFallback";
            this.chkAllowFTPFallback.Size = new System.Drawing.Size(252, 18);
            this.chkAllowFTPFallback.TabIndex = 6;
            this.chkAllowFTPFallback.Text = "Allow fall back to other transfer mode on failure";
            this.chkAllowFTPFallback.UseVisualStyleBackColor = true;
            // 
            // radActive
            // 
            this.radActive.AutoSize = true;
            this.radActive.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radActive.Location = new System.Drawing.Point(7, 49);
            this.radActive.Name = "radActive";
            this.radActive.Size = new System.Drawing.Size(61, 18);
            this.radActive.TabIndex = 1;
            this.radActive.Text = "Active";
            this.radActive.UseVisualStyleBackColor = true;
            // 
            // radPassive
            // 
            this.radPassive.AutoSize = true;
            this.radPassive.Checked = true;
            this.radPassive.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radPassive.Location = new System.Drawing.Point(7, 25);
            this.radPassive.Name = "radPassive";
            this.radPassive.Size = new System.Drawing.Size(144, 18);
            this.radPassive.TabIndex = 0;
            this.radPassive.TabStop = true;
            this.radPassive.Text = "Passive (recommended)";
            this.radPassive.UseVisualStyleBackColor = true;
            // 
            // frmDesignerOptions
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(427, 484);
            this.Controls.Add(this.grpFTPTransferMode);
            this.Controls.Add(this.grpUpdateSettings);
            this.Controls.Add(this.grpProxySettings);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDesignerOptions";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.grpProxySettings.ResumeLayout(false);
            this.grpProxySettings.PerformLayout();
            this.grpUpdateSettings.ResumeLayout(false);
            this.grpUpdateSettings.PerformLayout();
            this.grpFTPTransferMode.ResumeLayout(false);
            this.grpFTPTransferMode.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
	}
}
