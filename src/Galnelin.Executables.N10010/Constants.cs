/*
 * Holds the program's shared constants: registry key and value names, short section names, bundled
 * file names and a splash delay. It also holds small option enums and an interface for items that
 * pair an integer identifier with display text. Nothing here has behaviour of its own.
 */
using System;
using System.Windows.Forms;

namespace Galnelin.Executables.N10010
{
    internal static class Constants
    {
        /// <summary>
        /// Ends with a backslash, so a subkey name without one, such as KEY_APPLICATION or
        /// KEY_COMMON, can follow it directly to form a full path.
        /// </summary>
        internal const string KEY_GALNELIN = @"SOFTWARE\Galnelin\";
        internal const string KEY_APPLICATION = @"Futures";
        internal const string KEY_COMMON = @"Common";
        internal const string KEY_REMOTEACCESS = @"Web";
        internal const string REG_CONFIGURATIONFILE = @"Configuration";
        internal const string REG_DATADRIVER = @"DataDriver";
        internal const string REG_DATAINTERFACE = @"DataInterface";
        internal const string REG_WEBSITE = @"WebSite";
        internal const string REG_WEBHELP = @"Help";
        internal const string REG_EULA = @"EULA";
        internal const string REG_VERSION = @"Version";
        internal const string REG_INSTALLATIONDATE = @"Date";
        internal const string REG_USECOUNT = @"RefCount";
        internal const string REG_REMOTEACCESS = @"RemoteAccess";
        internal const string REG_ERRORREPORT = @"ErrorReport";

        internal const string REMOTING = @"remoting";
        internal const string DATABASE = @"database";
        internal const string FORMS = @"forms";
        internal const string PROPERTIES = @"props";
        internal const string NAMEORDER = @"nameorder";

        internal const string LOGO = @"SplashLogo.png";
        internal const string COURIER = @"Courier.exe";

        internal const int SPLASHTIMER = 1000; //1 second
    }

    /// <summary>
    /// Members take default numbers from declaration order, so Normal is 0, Low 1 and High 2;
    /// inserting or reordering members renumbers them.
    /// </summary>
    internal enum PriorityType { Normal, Low, High }
    internal enum RecordingType { Subscription, Record }
    internal enum PurgeOption { DateRange, OlderThan, Clients, Services }
    internal enum StartStopOption { Manual, Automatic }
    internal enum NameOrder { Last, First }
    /// <summary>
    /// Stored as its number in the client services' Status column, which the Courier reads too.
    /// </summary>
    internal enum ClientServiceStatus { Active, Inactive }

    namespace Database
    {
        /// <summary>
        /// Pairs an integer identifier with the text shown for it.
        /// </summary>
        internal interface IViewItem
        {
            int ItemID { get;}
            string DisplayValue { get;}
        }
    }
}
