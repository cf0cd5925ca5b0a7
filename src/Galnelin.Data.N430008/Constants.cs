/*
 * Holds registry key paths and registry value names as internal string constants; the DataAccess
 * key path sits beneath the Galnelin key path.
 */
namespace Galnelin.Data.N430008
{
    internal static class Constants
    {
        // Galnelin keys in registry
        internal const string KEY_GALNELIN      = @"SOFTWARE\Galnelin\"; 
        internal const string KEY_DATAACCESS  = @"SOFTWARE\Galnelin\DataAccess\";

        // Registry Elements for DataAccess
        internal const string APPLICATION_DRIVER = "DataDriver";
        internal const string DATAACCESS_LOCATION = "Location";
    }
}
