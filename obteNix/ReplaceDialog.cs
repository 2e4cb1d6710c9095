using System;
using System.Drawing;
using System.Windows.Forms;

namespace obteNix
{
    /// <summary>
    /// Asks whether an item that clashes with an existing one replaces it. Replace answers Yes,
    /// Skip answers No (SkipAll when "do this for the next conflicts" is ticked), and Cancel, Esc
    /// or the close box answer Cancel. The tick is kept in DoForNextConflicts.
    /// </summary>
    public class ReplaceDialog : Form
    {
        ReplaceResult m_DialogResult = ReplaceResult.NoneSelected;

        PictureBox picIcon;
        Label lblMessage;
        CheckBox chkDoForNext;
        Button btnReplace;
        Button btnSkip;
        Button btnCancel;

        /// <summary>
        /// FilesAndFolders is the only type: the message speaks of a file or folder.
        /// </summary>
        public ReplaceDialog(ReplaceType type)
        {
            Font = SystemFonts.MessageBoxFont;

            InitializeComponent();
        }

        /// <summary>
        /// The name of the item already there.
        /// </summary>
        public string ConflictName { get; set; }

        /// <summary>
        /// How many conflicts are left, this one included.
        /// </summary>
        public int NumberOfConflicts { get; set; }

        public bool DoForNextConflicts
        {
            get { return chkDoForNext.Checked; }
            set { chkDoForNext.Checked = value; }
        }

        /// <summary>
        /// The last answer given, NoneSelected until the dialog has been shown.
        /// </summary>
        public new ReplaceResult DialogResult
        {
            get { return m_DialogResult; }
        }

        public new ReplaceResult ShowDialog(IWin32Window owner)
        {
            lblMessage.Text = "A file or folder named \"" + ConflictName + "\" is already in this folder." +
                              Environment.NewLine + Environment.NewLine + "Do you want to replace it?";

            chkDoForNext.Text = "Do this for the next " + NumberOfConflicts +
                                (NumberOfConflicts == 1 ? " conflict" : " conflicts");

            switch (base.ShowDialog(owner))
            {
                case System.Windows.Forms.DialogResult.Yes:
                    m_DialogResult = ReplaceResult.Yes;
                    break;
                case System.Windows.Forms.DialogResult.No:
                    m_DialogResult = chkDoForNext.Checked ? ReplaceResult.SkipAll : ReplaceResult.No;
                    break;
                default:
                    m_DialogResult = ReplaceResult.Cancel;
                    break;
            }

            return m_DialogResult;
        }

        void InitializeComponent()
        {
            picIcon = new PictureBox();
            lblMessage = new Label();
            chkDoForNext = new CheckBox();
            btnReplace = new Button();
            btnSkip = new Button();
            btnCancel = new Button();

            SuspendLayout();

            picIcon.Image = SystemIcons.Question.ToBitmap();
            picIcon.Location = new Point(12, 12);
            picIcon.Size = new Size(32, 32);
            picIcon.SizeMode = PictureBoxSizeMode.CenterImage;

            lblMessage.Location = new Point(56, 12);
            lblMessage.Size = new Size(296, 64);

            chkDoForNext.AutoSize = true;
            chkDoForNext.Location = new Point(56, 84);
            chkDoForNext.TabIndex = 0;

            btnReplace.Location = new Point(115, 116);
            btnReplace.Size = new Size(75, 23);
            btnReplace.TabIndex = 1;
            btnReplace.Text = "&Replace";
            btnReplace.DialogResult = System.Windows.Forms.DialogResult.Yes;

            btnSkip.Location = new Point(196, 116);
            btnSkip.Size = new Size(75, 23);
            btnSkip.TabIndex = 2;
            btnSkip.Text = "&Skip";
            btnSkip.DialogResult = System.Windows.Forms.DialogResult.No;

            btnCancel.Location = new Point(277, 116);
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AcceptButton = btnReplace;
            CancelButton = btnCancel;
            ClientSize = new Size(364, 151);
            Controls.Add(picIcon);
            Controls.Add(lblMessage);
            Controls.Add(chkDoForNext);
            Controls.Add(btnReplace);
            Controls.Add(btnSkip);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Replace";

            ResumeLayout(false);
            PerformLayout();
        }
    }
}
