/*
 * Callback type mapping a method name and argument array to an object array.
 */
namespace Galnelin.Executables.N100003a.Delegates
{
    internal delegate object[] ProcessMessageHandler(string method, object[] parameters);
}
