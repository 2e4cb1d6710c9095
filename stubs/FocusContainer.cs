// Stand-in for the wyDay.Controls FocusContainer control: a Panel that can hold the keyboard
// focus and takes it when clicked, so that clicking an empty part of a page moves the focus out
// of the text box being edited (its Leave handlers run).
using System.Windows.Forms;

namespace wyDay.Controls
{
    public class FocusContainer : Panel
    {
        public FocusContainer()
        {
            SetStyle(ControlStyles.Selectable, true);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
        }
    }
}
