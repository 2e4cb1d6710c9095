// Stand-in for the VistaApi ListView control: a plain System.Windows.Forms.ListView. The designer
// uses only the WinForms members; the project's undo code tells this list apart by its exact type.
namespace VistaApi
{
    public class ListView : System.Windows.Forms.ListView
    {
    }
}
