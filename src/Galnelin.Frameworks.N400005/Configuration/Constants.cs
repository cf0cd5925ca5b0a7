/*
 * Holds a key path under SOFTWARE and the Location value name.
 */
namespace Galnelin.Frameworks.N400005.Configuration {
    internal static class Constants {
        internal const string KEY_DATAACCESS = @"SOFTWARE\Galnelin\DataAccess\";

        internal const string DATAACCESS_LOCATION = "Location";
    }
}
