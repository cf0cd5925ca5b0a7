namespace Galnelin.Frameworks.N400005.Data {
    using System;
    
    /// <summary>
    /// Specifies kinds of changes that can occur to a DataRow.
    /// </summary>
    [Serializable] 
    public enum DataRowAction {
        /// <summary>
        /// No action taken.
        /// </summary>
        Nothing = 0,

        /// <summary>
        /// Adds the row to the collection.
        /// </summary>
        Add = 1,

        /// <summary>
        /// Edits the row in the collection.
        /// </summary>
        Change = 2,

        /// <summary>
        /// Deletes the row from the collection.
        /// </summary>
        Delete = 3,
    }
}
