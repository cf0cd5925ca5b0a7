/*
 * Loads the assembly that the registry names for a Provider's DataInterface and creates IData
 * instances from it. Load finds the file path through Registry, loads the assembly and checks that
 * it exports a public class implementing IData. It then caches the assembly in a static dictionary
 * keyed by DataInterface. CreateProvider instantiates from that cache, so Load must run first for
 * the same DataInterface, or the dictionary lookup throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using Galnelin.Interfaces.N200002;
using System.Reflection;
using System.IO;

namespace Galnelin.Frameworks.N400005.Configuration
{
    internal class ProviderLoader
    {
        /// <summary>
        /// Static, so cached assemblies are shared by every loader instance; the constructor
        /// creates the dictionary the first time a loader is built.
        /// </summary>
        static Dictionary<string, Assembly> providers;

        internal ProviderLoader()
        {
            if (providers == null)
            {
                providers = new Dictionary<string,Assembly>();
            }
        }

        /// <summary>
        /// Walks exported types in GetExportedTypes order and returns a new instance of the first
        /// public class implementing IData; returns null when none qualifies.
        /// </summary>
        private IData GetDataInteraction(Assembly ass)
        {
            foreach (Type t in ass.GetExportedTypes())
            {
                if (t.IsClass)
                {
                    if (t.IsPublic)
                    {
                        if (t.GetInterface(typeof(IData).FullName) != null)
                        {
                            try
                            {                                
                                return (IData)ass.CreateInstance(t.FullName);
                            }

                            catch (Exception ex)
                            {
                                throw ex;
                            }
                        }
                    }
                }
            }
            return null;
        }

        internal void Load(Provider provider)
        {
            // A DataInterface that is already cached returns at once, so the file is read and
            // loaded only once per name.
            if (providers.ContainsKey(provider.DataInterface))
            {
                return;
            }

            Registry r = new Registry();
            string file = r.DataAccessFile(provider.DataInterface);
                        
            if (!File.Exists(file))
            {
                throw new FileNotFoundException(string.Format("Provider file {0} not found", file));
            }

            Assembly ass;
            try
            {
                ass = Assembly.LoadFrom(file);
            }

            catch (ArgumentNullException ax)
            {
                throw ax;
            }

            catch (FileLoadException fx)
            {
                throw fx;
            }

            catch (BadImageFormatException bx)
            {
                throw bx;
            }

            catch (ArgumentException ax)
            {
                throw ax;
            }

            // This instance only proves that the assembly qualifies and is then dropped;
            // CreateProvider builds a fresh one on each call.
            IData data = GetDataInteraction(ass);
            if (data == null)
            {
                throw new FileLoadException("File is not of type IData", file);
            }

            providers.Add(provider.DataInterface, ass);
        }

        internal IData CreateProvider(Provider provider)
        {
            Assembly ass = providers[provider.DataInterface];
            return GetDataInteraction(ass);
        }
    }
}
