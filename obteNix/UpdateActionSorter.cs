using System.Collections;
using System.Windows.Forms;

using wyUpdate.Common;

namespace obteNix
{
    /// <summary>
    /// Sorts the update-action list: the services stopped before the update come above the
    /// services started after it. Actions of one type compare equal, so each group keeps the
    /// order the actions were added in, which is the order they run in.
    /// </summary>
    public class UpdateActionSorter : IComparer
    {
        public int Compare(object x, object y)
        {
            UpdateAction a = (UpdateAction)((TreeNode)x).Tag;
            UpdateAction b = (UpdateAction)((TreeNode)y).Tag;

            return a.UpdateActionType.CompareTo(b.UpdateActionType);
        }
    }
}
