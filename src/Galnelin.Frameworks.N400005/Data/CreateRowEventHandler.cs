namespace Galnelin.Frameworks.N400005.Data {
    /// <summary>
    /// Represents the method that handles the creation of a row.
    /// </summary>
    public delegate void CreateRowEventHandler(object sender, CreateRowEventArgs e);
}
