namespace Galnelin.Frameworks.N400005.Data {
    using System;

    /// <summary>
    /// Specifies the residency location for the data in a DataSet.
    /// </summary>
    [Serializable] 
    public enum ResidencyType {
        /// <summary>
        /// The DataSet resides on the server side.
        /// </summary>
        Resident = 0,

        /// <summary>
        /// The DataSet resides on the client side.
        /// </summary>
        Visitor = 1,
    }
}
