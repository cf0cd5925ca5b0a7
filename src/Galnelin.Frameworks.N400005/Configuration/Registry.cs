/*
 * Turns a data interface name into a file path by reading a value under a LocalMachine registry
 * key and expanding the environment variables in it.
 */
using System;
using Microsoft.Win32;

namespace Galnelin.Frameworks.N400005.Configuration
{
    internal class Registry
    {
        internal Registry()
        {
        }

        internal string DataAccessFile(string datainterface)
        {
            RegistryKey local = Microsoft.Win32.Registry.LocalMachine;
            RegistryKey key = local.OpenSubKey(Constants.KEY_DATAACCESS + datainterface);
            string location = (string)key.GetValue(Constants.DATAACCESS_LOCATION);
            key.Close();

            return Environment.ExpandEnvironmentVariables(location);
        }
    }
}
