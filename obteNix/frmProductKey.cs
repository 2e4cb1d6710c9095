/*
 * Shows a fixed dialog where the user types either a product key or a trial-extension code. The
 * constructor lays out the controls built by InitializeComponent relative to each other and sizes
 * the window to fit them. While the user types, txtProductKey_TextChanged updates a check mark.
 * Pressing OK registers a recognised key through ProductKey, or applies a trial extension through
 * the Settings passed in, and then closes the dialog. The outcome is left in the public fields
 * CurrentPKeyType and TrialExtended.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using wyDay.Controls;
using System.Diagnostics;

namespace obteNix
{
    public class frmProductKey : Form
    {
        public const string obteNixLearnMore = "http://wyday.com/obtenix/";
        public const string obteNixBuyWebsite = "https://wyday.com/obtenix/buy/";
        /// <summary>
        /// Assigned only when OK is pressed with text of at least 28 characters; otherwise it keeps
        /// its default enum value.
        /// </summary>
        public ProductKeyType CurrentPKeyType;

        private readonly Settings settings;
        /// <summary>
        /// Set true only when ApplyTrialExtension reports success; nothing here resets it.
        /// </summary>
        public bool TrialExtended;

        private IContainer components;
        private Label lblProductTitle;
        private PictureBox picKey;
        private TextBox txtProductKey;
        private Button btnOK;
        private LinkLabel2 linkWebsite;
        private PictureBox picCheck;
        private MLLabel lblDescription;

        public frmProductKey(Settings settings)
        {
            // Set before the controls are built, so controls that take the form's font, and the
            // bold title font below, use the system message-box font.
            Font = SystemFonts.MessageBoxFont;

            InitializeComponent();

            lblProductTitle.Font = new Font(Font, FontStyle.Bold);

            // Each control is placed relative to the one before it, so keep this order.
            picKey.Size = new Size(48, 48);
            picKey.Location = new Point(5, 5);
            lblProductTitle.Location = new Point(picKey.Right + 5, 5);

            lblDescription.Location = new Point(picKey.Right + 5, lblProductTitle.Bottom + 5);

            txtProductKey.Location = new Point(lblProductTitle.Left, lblDescription.Bottom + 5);
            // Right-aligns btnOK with the text box. With the designer sizes, picKey.Right is 53,
            // so the title and box start at 58. The 232-wide box then ends at 290, and the 67-wide
            // button lands at x 223.
            btnOK.Location = new Point(txtProductKey.Right - btnOK.Width, txtProductKey.Bottom + 5);


            picCheck.Size = new Size(16, 16);
            picCheck.Location = new Point(txtProductKey.Right + 5, txtProductKey.Top);

            // Bottom-aligns the link with btnOK at a fixed left margin.
            linkWebsite.Location = new Point(15, btnOK.Bottom - linkWebsite.Height);

            // Window size is the border and title-bar overhead plus a client area ending 5 px past
            // picCheck and 10 px below btnOK.
            Size = new Size(Width - ClientRectangle.Width + picCheck.Right + 5, Height - ClientRectangle.Height + btnOK.Bottom + 10);

            // Kept only for btnOK_Click, which applies trial extensions through it.
            this.settings = settings;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only text of 28 or more characters is checked, and CurrentPKeyType is assigned only
            // then; a key registers only if its type ranks above TrialExpired in enum order.
            if (txtProductKey.Text.Length >= 28 && (CurrentPKeyType = ProductKey.GetProductType(txtProductKey.Text)) > ProductKeyType.Nothing)
                ProductKey.RegisterProduct(txtProductKey.Text);
            else if (txtProductKey.Text.Length > 8 && txtProductKey.Text.Substring(0, 8).Equals("TrialExt", StringComparison.CurrentCultureIgnoreCase))
            {
                // Reached for text over eight characters starting with "TrialExt" in any letter
                // case; other input is ignored.
                if (!settings.Trial.ApplyTrialExtension(txtProductKey.Text))
                    MessageBox.Show("The trial extension failed.", "Extension failed...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    TrialExtended = true;
            }

            // Closes on every path, including a failed extension or unrecognised text.
            Close();
        }

        private void linkWebsite_LinkClicked(object sender, EventArgs e)
        {
            // Opens the purchase address with the system's default handler for it.
            Process.Start(obteNixBuyWebsite);
        }

        private void txtProductKey_TextChanged(object sender, EventArgs e)
        {
            // Must mirror the registration test in btnOK_Click so the check mark shows exactly
            // when OK would register the key.
            picCheck.Visible = txtProductKey.Text.Length >= 28 && ProductKey.GetProductType(txtProductKey.Text) > ProductKeyType.Nothing;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Positions set here are replaced by the constructor, but sizes, texts, images, event
        /// wiring and dialog settings come from here. Because btnOK is also the CancelButton,
        /// pressing Escape runs btnOK_Click as well.
        /// </summary>
        private void InitializeComponent()
        {
            lblProductTitle = new Label();
            txtProductKey = new TextBox();
            btnOK = new Button();
            picCheck = new PictureBox();
            picKey = new PictureBox();
            lblDescription = new MLLabel();
            linkWebsite = new LinkLabel2();
            ((ISupportInitialize)picCheck).BeginInit();
            ((ISupportInitialize)picKey).BeginInit();
            SuspendLayout();

            // lblProductTitle
            lblProductTitle.AutoSize = true;
            lblProductTitle.Location = new Point(56, 9);
            lblProductTitle.Name = "lblProductTitle";
            lblProductTitle.Size = new Size(65, 13);
            lblProductTitle.TabIndex = 0;
            lblProductTitle.Text = "Product Key";

            // txtProductKey
            txtProductKey.Location = new Point(56, 58);
            txtProductKey.Name = "txtProductKey";
            txtProductKey.Size = new Size(232, 21);
            txtProductKey.TabIndex = 2;
            txtProductKey.TextChanged += txtProductKey_TextChanged;

            // btnOK
            btnOK.DialogResult = DialogResult.OK;
            btnOK.FlatStyle = FlatStyle.System;
            btnOK.Location = new Point(221, 90);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(67, 23);
            btnOK.TabIndex = 25;
            btnOK.Text = "&OK";
            btnOK.Click += btnOK_Click;

            // picCheck
            picCheck.BackgroundImage = Properties.Resources.check;
            picCheck.BackgroundImageLayout = ImageLayout.None;
            picCheck.Location = new Point(294, 58);
            picCheck.Name = "picCheck";
            picCheck.Size = new Size(16, 16);
            picCheck.TabIndex = 28;
            picCheck.TabStop = false;
            picCheck.Visible = false;

            // picKey
            picKey.BackgroundImage = Properties.Resources.register_48;
            picKey.BackgroundImageLayout = ImageLayout.None;
            picKey.Location = new Point(2, 6);
            picKey.Name = "picKey";
            picKey.Size = new Size(48, 48);
            picKey.TabIndex = 1;
            picKey.TabStop = false;

            // lblDescription
            lblDescription.Location = new Point(56, 28);
            lblDescription.Name = "lblDescription";
            lblDescription.Size = new Size(232, 26);
            lblDescription.TabIndex = 29;
            lblDescription.Text = "Enter your product key to enable full functionality in obteNix:";

            // linkWebsite
            linkWebsite.ForeColor = Color.FromArgb(0, 102, 204);
            linkWebsite.Location = new Point(12, 95);
            linkWebsite.Name = "linkWebsite";
            linkWebsite.Size = new Size(139, 14);
            linkWebsite.TabIndex = 27;
            linkWebsite.Text = "Buy obteNix";
            linkWebsite.Click += linkWebsite_LinkClicked;

            // frmProductKey
            AcceptButton = btnOK;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnOK;
            ClientSize = new Size(314, 121);
            Controls.Add(lblDescription);
            Controls.Add(picCheck);
            Controls.Add(linkWebsite);
            Controls.Add(btnOK);
            Controls.Add(txtProductKey);
            Controls.Add(picKey);
            Controls.Add(lblProductTitle);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmProductKey";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Enter Product Key";
            ((ISupportInitialize)picCheck).EndInit();
            ((ISupportInitialize)picKey).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
