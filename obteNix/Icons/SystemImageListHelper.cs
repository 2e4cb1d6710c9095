using System.Windows.Forms;

namespace obteNix.Icons
{
    public static class SystemImageListHelper
    {
        /// <summary>
        /// Gives the tree the list's icons, as its state images when forStateImages is set.
        /// </summary>
        public static void SetTreeViewImageList(TreeView treeView, SystemImageList sysImageList, bool forStateImages)
        {
            if (forStateImages)
                treeView.StateImageList = sysImageList.ImageList;
            else
                treeView.ImageList = sysImageList.ImageList;
        }

        /// <summary>
        /// Gives the list view the list's icons, as its large icons when forLargeIcons is set.
        /// </summary>
        public static void SetListViewImageList(ListView listView, SystemImageList sysImageList, bool forLargeIcons)
        {
            if (forLargeIcons)
                listView.LargeImageList = sysImageList.ImageList;
            else
                listView.SmallImageList = sysImageList.ImageList;
        }
    }
}
