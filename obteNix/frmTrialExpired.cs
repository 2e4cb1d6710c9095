/*
 * Shows a fixed-size dialog saying the trial has ended, with its body text taken from
 * Trial.ExpiredDescription once the controls exist. Two links pass a web address or a pre-filled
 * mail message to the shell through Process.Start, and OK closes the dialog.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using wyDay.Controls;

namespace obteNix
{
    public class frmTrialExpired : Form
    {
        private IContainer components;
        private Label lblTitle;
        private Button btnOK;
        private LinkLabel2 linkWebsite;
        private MLLabel lblDescription;
        private LinkLabel2 linkRequestMoreDays;

        public frmTrialExpired()
        {
            // Set before InitializeComponent so font-based auto-scaling lays out against the
            // message-box font; the title then takes a bold copy of it.
            Font = SystemFonts.MessageBoxFont;

            InitializeComponent();

            lblTitle.Font = new Font(Font, FontStyle.Bold);
            lblDescription.Text = Trial.ExpiredDescription;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void linkWebsite_LinkClicked(object sender, EventArgs e)
        {
            Process.Start("https://wyday.com/obtenix/buy/");
        }

        private void linkRequestMoreDays_Click(object sender, EventArgs e)
        {
            // The mailto URI fills in only the subject; the default mail handler opens it.
            Process.Start("mailto:support@zalderio.com?subject=Request more trial days for obteNix");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton and CancelButton both point at OK, so Enter and Esc each close the dialog
        /// with DialogResult.OK.
        /// </summary>
        private void InitializeComponent()
        {
            lblTitle = new Label();
            btnOK = new Button();
            lblDescription = new MLLabel();
            linkWebsite = new LinkLabel2();
            linkRequestMoreDays = new LinkLabel2();
            SuspendLayout();

            // lblTitle
            lblTitle.AutoSize = true;
            lblTitle.Location = new Point(12, 9);
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new Size(123, 13);
            lblTitle.TabIndex = 0;
            lblTitle.Text = "obteNix trial has expired";

            // btnOK
            btnOK.DialogResult = DialogResult.OK;
            btnOK.FlatStyle = FlatStyle.System;
            btnOK.Location = new Point(233, 131);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(67, 23);
            btnOK.TabIndex = 25;
            btnOK.Text = "&OK";
            btnOK.Click += btnOK_Click;

            // lblDescription
            lblDescription.Location = new Point(11, 36);
            lblDescription.Name = "lblDescription";
            lblDescription.Size = new Size(289, 0);
            lblDescription.TabIndex = 29;

            // linkWebsite
            linkWebsite.ForeColor = Color.FromArgb(0, 102, 204);
            linkWebsite.Location = new Point(10, 94);
            linkWebsite.Name = "linkWebsite";
            linkWebsite.Size = new Size(65, 14);
            linkWebsite.TabIndex = 27;
            linkWebsite.Text = "Buy obteNix";
            linkWebsite.Click += linkWebsite_LinkClicked;

            // linkRequestMoreDays
            linkRequestMoreDays.ForeColor = Color.FromArgb(0, 102, 204);
            linkRequestMoreDays.Location = new Point(10, 116);
            linkRequestMoreDays.Name = "linkRequestMoreDays";
            linkRequestMoreDays.Size = new Size(122, 14);
            linkRequestMoreDays.TabIndex = 30;
            linkRequestMoreDays.Text = "Request more trial days";
            linkRequestMoreDays.Click += linkRequestMoreDays_Click;

            // frmTrialExpired
            AcceptButton = btnOK;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnOK;
            ClientSize = new Size(312, 166);
            Controls.Add(linkRequestMoreDays);
            Controls.Add(lblDescription);
            Controls.Add(linkWebsite);
            Controls.Add(btnOK);
            Controls.Add(lblTitle);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmTrialExpired";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Trial has expired...";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
