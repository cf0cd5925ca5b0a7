namespace Galnelin.Interfaces.N200017
{
    /// <summary>
    /// The Courier's remote-call entry: an XML method call in, an XML method response out.
    /// </summary>
    public interface ICourier
    {
        string CallMethod(string xml);
    }
}
