// Stand-ins for the VistaApi OpenFileDialog, SaveFileDialog and FolderBrowserDialog: disposable
// wrappers that hand on to the WinForms dialogs of the same names (which are sealed), with the
// members the designer calls.
using System;
using System.Windows.Forms;

namespace VistaApi
{
    public class OpenFileDialog : IDisposable
    {
        readonly System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();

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

        public bool Multiselect
        {
            get { return dialog.Multiselect; }
            set { dialog.Multiselect = value; }
        }

        public string[] FileNames
        {
            get { return dialog.FileNames; }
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

    public class SaveFileDialog : IDisposable
    {
        readonly System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();

        public bool AddExtension
        {
            get { return dialog.AddExtension; }
            set { dialog.AddExtension = value; }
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
