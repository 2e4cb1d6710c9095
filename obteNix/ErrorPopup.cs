// Stand-in for the wyDay.Controls ErrorPopup control: the list of errors and warnings of a build or
// upload, shown in a Popup. Each row tells whether it is an error or a warning and its message (the
// whole message is the row's tooltip); a double-click (or Enter) raises ItemDoubleClicked with its ErrorItem.
// It lives here rather than in stubs/ because it names ErrorItem, a type of this assembly.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace wyDay.Controls
{
    public class ErrorPopup : UserControl
    {
        readonly ListView list = new ListView
                                     {
                                         Dock = DockStyle.Fill,
                                         View = View.Details,
                                         FullRowSelect = true,
                                         MultiSelect = false,
                                         HeaderStyle = ColumnHeaderStyle.Nonclickable,
                                         ShowItemToolTips = true
                                     };

        readonly ColumnHeader typeColumn = new ColumnHeader { Text = "Type", Width = 70 };
        readonly ColumnHeader messageColumn = new ColumnHeader { Text = "Description" };

        public event EventHandler<ErrorItem> ItemDoubleClicked;

        public ErrorPopup()
        {
            Size = new Size(450, 200);

            list.Columns.Add(typeColumn);
            list.Columns.Add(messageColumn);
            list.ItemActivate += list_ItemActivate;
            list.Resize += delegate { FitMessageColumn(); };
            Controls.Add(list);

            FitMessageColumn();
        }

        public void ClearList()
        {
            list.Items.Clear();
        }

        public void AddItems(List<ErrorItem> items)
        {
            list.BeginUpdate();

            foreach (ErrorItem item in items)
                AddItem(item);

            list.EndUpdate();
        }

        public void AddItem(ErrorItem item)
        {
            ListViewItem row = new ListViewItem(new[] { item.IsWarning ? "Warning" : "Error", item.Error })
                                   {
                                       Tag = item,
                                       ToolTipText = item.Error,
                                       ForeColor = item.IsWarning ? Color.DarkGoldenrod : Color.Firebrick
                                   };

            list.Items.Add(row);
        }

        void FitMessageColumn()
        {
            messageColumn.Width = Math.Max(100, list.ClientSize.Width - typeColumn.Width);
        }

        void list_ItemActivate(object sender, EventArgs e)
        {
            if (list.SelectedItems.Count > 0 && ItemDoubleClicked != null)
                ItemDoubleClicked(this, (ErrorItem)list.SelectedItems[0].Tag);
        }
    }
}
