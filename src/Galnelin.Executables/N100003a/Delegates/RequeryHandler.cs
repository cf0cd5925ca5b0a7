/*
 * Declares a callback type taking no arguments and returning nothing.
 */
namespace Galnelin.Executables.N100003a.Delegates
{
    internal delegate void RequeryHandler();
}
