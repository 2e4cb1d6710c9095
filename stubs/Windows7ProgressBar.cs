// Stand-in for the wyDay.Controls Windows7ProgressBar control: a plain progress bar. The original
// also showed the progress on the form's taskbar button; there is no such button here, so
// ContainerControl and ShowInTaskbar are only kept.
using System.Windows.Forms;

namespace wyDay.Controls
{
    public class Windows7ProgressBar : ProgressBar
    {
        /// <summary>The form whose taskbar button would show the progress.</summary>
        public ContainerControl ContainerControl { get; set; }

        /// <summary>Whether the progress would show on the taskbar button.</summary>
        public bool ShowInTaskbar { get; set; }
    }
}
