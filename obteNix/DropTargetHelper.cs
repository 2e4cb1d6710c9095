using System.Drawing;
using System.Windows.Forms;

namespace obteNix
{
    /// <summary>
    /// The form's drag notifications for a drag image. The shell's drag-image helper has no
    /// counterpart here and Windows Forms draws no image of the dragged data itself, so these
    /// calls draw nothing; the drop itself is handled by the form's own drag handlers.
    /// </summary>
    public static class DropTargetHelper
    {
        public static void DragEnter(Control control, IDataObject data, Point cursorOffset, DragDropEffects effect)
        {
        }

        public static void DragOver(Point cursorOffset, DragDropEffects effect)
        {
        }

        public static void DragLeave(Control control)
        {
        }

        public static void Drop(IDataObject data, Point cursorOffset, DragDropEffects effect)
        {
        }
    }
}
