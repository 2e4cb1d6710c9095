using System.Windows.Forms;

namespace obteNix
{
    // common class for undo-redo operations
    public class UndoRedoInfo
    {
        /// <summary>
        /// Group and subsection identify the kind of edit; registry steps use 1 and 2.
        /// </summary>
        public int group;       // used to group similar operations that should be undone one-at-a-time but still remain grouped
        public int subsection;  // basically a subsection of a group -- the one that was initiated by the user
        public Revision RevisionOn;  // the revision we are working with
        public bool WasDirty;            // for when changes were made to the project
        public bool WasClientDirty;      // for when file association, start menu shortcuts and other client-settings were changed 
        public bool WasUpdateDirty;
        public Control ReferenceControl;  // the control upon where our modifications are being made
        public object OtherData;         // same as Data -- other Register tag or other stuffs we dont have enough room for on 'Data'
        /// <summary>
        /// For a grouped step this holds a List&lt;UndoRedoInfo&gt; of the inner steps.
        /// </summary>
        public object Data; // Undo Register, FileFolderInfo, FileTypeInformation, Shortcut, .reg, or UpdateAction
        /// <summary>
        /// Set after construction; the constructor leaves it null.
        /// </summary>
        public object TypeOfChange; // whether it was a rename, remove, add of contents ('Data')

        public UndoRedoInfo(int group, int subsection, Revision RevisionOn, Control ReferenceControl, object Data, object OtherData)
        {
            this.group = group;
            this.subsection = subsection;
            this.RevisionOn = RevisionOn;
            this.ReferenceControl = ReferenceControl;
            this.Data = Data;
            this.OtherData = OtherData;
        }
    }
}
