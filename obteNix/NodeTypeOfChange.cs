using System;

namespace obteNix
{

    /// <summary>
    /// This enum has values for the types of changes
    /// a node in a Update Action Details node tree can have
    /// </summary>
    [Flags]
    public enum NodeTypeOfChange
    {
        /// <summary>
        /// The node moved its location on the tree
        /// </summary>
        Move = 1,

        /// <summary>
        /// The node has been added to the tree
        /// </summary>
        Add = 2,

        /// <summary>
        /// The node has been removed from the tree
        /// </summary>
        Remove = 4,

        /// <summary>
        /// The node's name has changed
        /// </summary>
        Rename = 8,

        /// <summary>
        /// The node's Info (Path) has changed
        /// </summary>
        InfoChange = 16,

        /// <summary>
        /// This is for folders only
        /// The node is currently the last item to be modified in the same folder it was in before
        /// (but not necessarily the last node in the collection)
        /// </summary>
        IsLastMod = 32
    }
}
