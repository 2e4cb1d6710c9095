// Stand-in for the wyDay.Controls AutomaticUpdater control, which kept the tool itself up to date
// from its maker's server. This one never looks for an update and never finds one: it keeps the
// settings it is given, names its menu item and, when that is clicked, says that this copy does not
// update itself. It never closes the form to install, so ClosingForInstall is always false and
// ClosingAborted is never raised.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace wyDay.Controls
{
    /// <summary>How the tool updates itself; stored in the settings as an int.</summary>
    public enum UpdateType
    {
        AutoInstall,
        AutoDownload,
        CheckOnly,
        DontCheck
    }

    public class AutomaticUpdater : Control, ISupportInitialize
    {
        MenuItem menuItem;

        public event EventHandler ClosingAborted;

        public Form ContainerForm { get; set; }

        public string GUID { get; set; }

        public UpdateType UpdateType { get; set; }

        public string wyUpdateCommandline { get; set; }

        public string wyUpdateLocation { get; set; }

        /// <summary>True while the form closes to install an update; never, here.</summary>
        public bool ClosingForInstall
        {
            get { return false; }
        }

        /// <summary>The menu item that checks for updates of the tool.</summary>
        public MenuItem MenuItem
        {
            get { return menuItem; }
            set
            {
                if (menuItem != null)
                    menuItem.Click -= menuItem_Click;

                menuItem = value;

                if (menuItem != null)
                {
                    menuItem.Text = "Check for updates";
                    menuItem.Click += menuItem_Click;
                }
            }
        }

        void menuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show(ContainerForm, "This copy does not update itself: no update is looked for.",
                            "Check for updates", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
