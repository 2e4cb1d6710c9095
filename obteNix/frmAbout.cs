using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace obteNix
{
    /// <summary>
    /// The About box: the product name and the version of the running designer.
    /// </summary>
    public class frmAbout : Form
    {
        Label lblProduct;
        Label lblVersion;
        Label lblDescription;
        Button btnOK;

        public frmAbout()
        {
            // Set before InitializeComponent, which builds the bold product label's font from this
            // font's family.
            Font = SystemFonts.MessageBoxFont;

            InitializeComponent();

            // Shows the version of the assembly holding this form.
            lblVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version;
        }

        void InitializeComponent()
        {
            lblProduct = new Label();
            lblVersion = new Label();
            lblDescription = new Label();
            btnOK = new Button();

            SuspendLayout();

            lblProduct.AutoSize = true;
            lblProduct.Font = new Font(Font.FontFamily, 14F, FontStyle.Bold);
            lblProduct.Location = new Point(12, 12);
            lblProduct.Text = "obteNix";

            lblVersion.AutoSize = true;
            lblVersion.Location = new Point(14, 48);

            lblDescription.Location = new Point(14, 72);
            lblDescription.Size = new Size(266, 36);
            lblDescription.Text = "Builds the updates of your software, the updater that installs them, and uploads them.";

            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(205, 116);
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 0;
            btnOK.Text = "OK";

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AcceptButton = btnOK;
            CancelButton = btnOK;
            ClientSize = new Size(292, 151);
            Controls.Add(lblProduct);
            Controls.Add(lblVersion);
            Controls.Add(lblDescription);
            Controls.Add(btnOK);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "About obteNix";

            ResumeLayout(false);
            PerformLayout();
        }
    }
}
