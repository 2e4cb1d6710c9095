// Stand-in for the VistaApi TreeView control: a System.Windows.Forms.TreeView with the members the
// designer calls beyond the WinForms ones: an insertion mark (a line drawn before or after a node
// while a node is dragged), LabelEditText (the text a label edit starts from) and
// FileNodeValidation (label edits drop the characters a Windows file name cannot hold).
using System.Drawing;
using System.Windows.Forms;

namespace VistaApi
{
    public class TreeView : System.Windows.Forms.TreeView
    {
        const int WM_PAINT = 0x000F;

        /// <summary>Where the insertion mark goes; Above is Before and Below is After.</summary>
        public enum InsertType
        {
            Before,
            After,
            Above = Before,
            Below = After
        }

        TreeNode markNode;
        InsertType markType;

        /// <summary>Label edits of this tree name files and folders.</summary>
        public bool FileNodeValidation { get; set; }

        /// <summary>
        /// Set in a BeforeLabelEdit handler: the text the edit starts from (by default the node's
        /// text).
        /// </summary>
        public string LabelEditText { get; set; }

        /// <summary>Shows the insertion mark before or after node, or removes it (null node).</summary>
        public void SetInsertionMark(TreeNode node, InsertType type)
        {
            if (node == markNode && (node == null || type == markType))
                return;

            markNode = node;
            markType = type;
            Invalidate();
        }

        // The tree is painted natively on Windows and in the tree's own code on Mono, neither of
        // which calls OnPaint, so the mark is drawn after the tree has painted.
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            if (m.Msg == WM_PAINT && markNode != null && markNode.TreeView == this)
                DrawInsertionMark();
        }

        void DrawInsertionMark()
        {
            Rectangle bounds = markNode.Bounds;
            int y = markType == InsertType.Before ? bounds.Top : bounds.Bottom - 1;
            int left = bounds.Left;
            int right = ClientRectangle.Right - 2;

            using (Graphics g = CreateGraphics())
            using (Pen pen = new Pen(ForeColor, 2))
            {
                g.DrawLine(pen, left, y, right, y);
                g.DrawLine(pen, left, y - 3, left, y + 3);
                g.DrawLine(pen, right, y - 3, right, y + 3);
            }
        }

        protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e)
        {
            LabelEditText = null;
            base.OnBeforeLabelEdit(e);

            if (e.CancelEdit || LabelEditText == null)
                return;

            // The edit box is the text box the tree (Mono's) shows as its child during the edit.
            foreach (Control child in Controls)
            {
                TextBox editBox = child as TextBox;
                if (editBox != null)
                {
                    editBox.Text = LabelEditText;
                    editBox.SelectAll();
                }
            }
        }

        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            if (!FileNodeValidation || e.Label == null)
            {
                base.OnAfterLabelEdit(e);
                return;
            }

            string label = e.Label;
            foreach (char c in "\\/:*?\"<>|")
                label = label.Replace(c.ToString(), "");

            if (label == e.Label)
            {
                base.OnAfterLabelEdit(e);
                return;
            }

            // The handlers see the name without the refused characters. Unless they cancel the
            // edit, the node takes that name (the tree would otherwise take what was typed).
            NodeLabelEditEventArgs valid = new NodeLabelEditEventArgs(e.Node, label);
            base.OnAfterLabelEdit(valid);

            e.CancelEdit = true;
            if (!valid.CancelEdit)
                e.Node.Text = label;
        }
    }
}
