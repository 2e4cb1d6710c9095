// Stand-ins for the VistaApi OpenFileDialog, SaveFileDialog and FolderBrowserDialog: disposable
// wrappers that hand on to the WinForms dialogs of the same names (which are sealed), with the
// members the designer calls.
using System;
using System.Windows.Forms;

namespace VistaApi
{
    /// <summary>What the open and the save dialog share: the WinForms dialog they hand on to.</summary>
    public abstract class FileDialog : IDisposable
    {
        protected readonly System.Windows.Forms.FileDialog dialog;

        protected FileDialog(System.Windows.Forms.FileDialog dialog)
        {
            this.dialog = dialog;
        }

        public string Filter
        {
            get { return dialog.Filter; }
            set { dialog.Filter = value; }
        }

        public string FileName
        {
            get { return dialog.FileName; }
            set { dialog.FileName = value; }
        }

        public DialogResult ShowDialog()
        {
            return dialog.ShowDialog();
        }

        public void Dispose()
        {
            dialog.Dispose();
        }
    }

    public class OpenFileDialog : FileDialog
    {
        public OpenFileDialog() : base(new System.Windows.Forms.OpenFileDialog())
        {
        }

        public bool Multiselect
        {
            get { return ((System.Windows.Forms.OpenFileDialog)dialog).Multiselect; }
            set { ((System.Windows.Forms.OpenFileDialog)dialog).Multiselect = value; }
        }

        public string[] FileNames
        {
            get { return dialog.FileNames; }
        }
    }

    public class SaveFileDialog : FileDialog
    {
        public SaveFileDialog() : base(new System.Windows.Forms.SaveFileDialog())
        {
        }

        public bool AddExtension
        {
            get { return dialog.AddExtension; }
            set { dialog.AddExtension = value; }
        }
    }

    public class FolderBrowserDialog : IDisposable
    {
        readonly System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();

        public string Description
        {
            get { return dialog.Description; }
            set { dialog.Description = value; }
        }

        public bool ShowNewFolderButton
        {
            get { return dialog.ShowNewFolderButton; }
            set { dialog.ShowNewFolderButton = value; }
        }

        public string SelectedPath
        {
            get { return dialog.SelectedPath; }
            set { dialog.SelectedPath = value; }
        }

        public DialogResult ShowDialog()
        {
            return dialog.ShowDialog();
        }

        public void Dispose()
        {
            dialog.Dispose();
        }
    }
}
