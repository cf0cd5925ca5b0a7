namespace Galnelin.Frameworks.N400005.Data {
    using System;

    /// <summary>
    /// Specifies the action to take when you call the AcceptChanges and RejectChanges methods.
    /// </summary>
    [Serializable] 
    public enum AcceptRejectRule {
        /// <summary>
        /// Changes to a parent row are cascaded to its related rows.
        /// </summary>
        Cascade = 0,
        /// <summary>
        /// No action occurs on related rows.
        ///</summary>
        None = 1,
    }
}
