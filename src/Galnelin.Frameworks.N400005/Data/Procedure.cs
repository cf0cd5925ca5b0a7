/*
 * Serves as a base for operations run through a provider. Execute loads the provider, creates a
 * new IData on each call, initializes it with the application key and data driver, and hands it a
 * wrapper around this procedure. The wrapper exposes the provider's IProvider and returns the
 * Procedure itself from BaseObject, so the data layer can reach the concrete subclass.
 */
namespace Galnelin.Frameworks.N400005.Data {
    using Galnelin.Frameworks.N400005.Configuration;
    using Galnelin.Interfaces.N200002;
    
    public abstract class Procedure {
        private Provider provider;
        
        public Procedure(Provider provider) {
            this.provider = provider;
        }
        
        internal Provider Provider {
            get {
                return this.provider;
            }
        }
        
        /// <summary>
        /// Exceptions from loading, creating or initializing the provider are not caught here.
        /// </summary>
        protected internal void Execute() {
            ProviderLoader loader = new ProviderLoader();
            loader.Load(provider);
            IData data = loader.CreateProvider(provider);
            data.Initialize(provider.ApplicationKey, provider.DataDriver);
            data.Execute(InnerIProcedure());
        } 
        
        private Galnelin.Interfaces.N200002.IProcedure InnerIProcedure() {
            return new IProcedureObject(this);
        }
        
        private class IProcedureObject : Galnelin.Interfaces.N200002.IProcedure {
            internal IProcedureObject(Procedure parent) {
                this.parent = parent;
            }
            
            Galnelin.Interfaces.N200002.IProvider Galnelin.Interfaces.N200002.IProcedure.Provider {
                get {
                    return this.parent.provider.IProvider;
                }
            }
            
            object Galnelin.Interfaces.N200002.IProcedure.BaseObject() {
                return parent;
            }
            
            private Procedure parent;
        }
    }
}
