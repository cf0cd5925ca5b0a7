namespace Galnelin.Frameworks.N400005.Data {
    /// <summary>
    /// Represents the method that will handle the RowChanged event of a DataRow.
    /// </summary>
    public delegate void DataRowChangedEventHandler(object sender, DataRowChangedEventArgs e);
}
