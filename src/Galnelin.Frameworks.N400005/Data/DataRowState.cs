namespace Galnelin.Frameworks.N400005.Data {
    
    using System;

    /// <summary>
    /// Gets the current state of the row in regards to its relationship to the DataRowCollection.
    /// </summary>
    [Serializable]
    [System.Flags] 
    public enum DataRowState {
        /// <summary>
        /// No state.
        /// </summary>
        Detached = 0,

        /// <summary>
        /// The row has been added to a DataRowCollection, and AcceptChanges has not been called.
        /// </summary>
        Added = 1,

        /// <summary>
        /// The row has been marked for deletion when AcceptChanges is called.
        /// </summary>
        Deleted = 2,

        /// <summary>
        /// The row has been modified.
        /// </summary>
        Modified = 4,

        /// <summary>
        /// The row exists, but its values have not been edited. Also, any changes to the row have been either committed by calling AcceptChanges, or discarded by calling RejectChanges.
        /// </summary>
        Original = 8,
    }
}
