namespace Galnelin.Frameworks.N400005.Data {
    /// <summary>
    /// Represents the method that handles the RowChanged, RowChanging, RowDeleted, or RowDeleting events.
    /// </summary>
    public delegate void DataRowEventHandler(object sender, DataRowEventArgs e);
}
