/*
 * Holds three configuration strings: the application key, the data interface name and the data
 * driver. It exposes them through IProvider by way of a nested adapter. The adapter keeps a
 * reference back to its Provider and reads the live property values on every access, so values set
 * later show up through IProvider. ProviderLoader uses DataInterface as the key for loading and
 * caching assemblies.
 */
using Galnelin.Interfaces.N200002;

namespace Galnelin.Frameworks.N400005.Configuration
{
    public class Provider
    {        
        private string applicationkey;
        private string datainterface;
        private string driver;
        private InternalProvider provider;

        /// <summary>
        /// Implements IProvider explicitly, so its members are reachable only through the
        /// interface; each Provider creates one in its constructor.
        /// </summary>
        internal class InternalProvider: IProvider
        {
            private Provider provider;
            internal InternalProvider(Provider provider)
            {
                this.provider = provider;
            }
            #region IProvider Members
            string IProvider.DataInterface
			{
				get { return provider.DataInterface; }
			}

			string IProvider.ApplicationKey
			{
				get { return provider.ApplicationKey; }
			}

			string IProvider.DataDriver
			{
				get { return provider.DataDriver; }
			}			
            #endregion

        }

        protected internal Provider()
        {
            provider = new InternalProvider(this);
        }

        protected internal string ApplicationKey
        {
            get { return applicationkey; }
            set { applicationkey = value; }
        }

        protected internal string DataInterface
        {
            get { return datainterface; }
            set { datainterface = value; }
        }

        protected internal string DataDriver
        {
            get { return driver; }
            set { driver = value; }
        }

        internal IProvider IProvider
        {
            get { return provider; }
        }
    }
}
