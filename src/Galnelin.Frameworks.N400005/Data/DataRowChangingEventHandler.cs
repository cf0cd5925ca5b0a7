namespace Galnelin.Frameworks.N400005.Data {
    /// <summary>
    /// Represents the method that handles the RowChanging, RowDeleting events of 
    /// a DataRow
    /// </summary>
    public delegate void DataRowChangingEventHandler(object sender, DataRowChangingEventArgs e);
}
