/*
 * Keeps a static registry of DataSets, data relations and foreign key relations. Create must run
 * first, because until then the collection properties return null. Attaching a DataSet loads its
 * provider, stores the provider on the set and subscribes to its four load and save events. The
 * framework raises each of those again as its own static event, with a null sender and empty
 * arguments, so listeners cannot tell which set fired. DeleteRelated and UpdateRelated pass row
 * changes to every foreign key relation whose parent is the given table. TryLogin loads a provider
 * by itself and attaches nothing.
 */
using System;
using System.Net;
using System.Data;
using System.ComponentModel;
using Galnelin.Frameworks.N400005.Configuration;
using Galnelin.Interfaces.N200002;

namespace Galnelin.Frameworks.N400005.Data
{
    public static class Framework
    {
        /// <summary>
        /// Backing delegates for the custom add and remove accessors below; each is null while it
        /// has no subscribers.
        /// </summary>
        private static EventHandler dataset_loading, dataset_saving, dataset_loaded, dataset_saved;
        /// <summary>
        /// Set only by Create and never reset.
        /// </summary>
        private static bool created;
        private static DataSetCollection dscollection;
        private static DataRelationCollection relations;
        private static ForeignKeyCollection foreignkeys;

        public static event EventHandler DataSetLoading
        {
            add
            {
                dataset_loading += value;
            }
            remove
            {
                dataset_loading -= value;

            }
        }

        /// <summary>
        /// The sender is null because the class is static. The same pattern holds for the other
        /// three On methods.
        /// </summary>
        private static void OnDataSetLoading(EventArgs e)
        {
            if (dataset_loading != null)
            {
                dataset_loading(null, e);
            }
        }

        public static event EventHandler DataSetSaving
        {
            add
            {
                dataset_saving += value;
            }
            remove
            {
                dataset_saving -= value;
            }
        }

        private static void OnDataSetSaving(EventArgs e)
        {
            if (dataset_saving != null)
            {
                dataset_saving(null, e);
            }
        }

        public static event EventHandler DataSetLoaded
        {
            add
            {
                dataset_loaded += value;
            }
            remove
            {
                dataset_loaded -= value;
            }
        }

        private static void OnDataSetLoaded(EventArgs e)
        {
            if (dataset_loaded != null)
            {
                dataset_loaded(null, e);
            }
        }

        public static event EventHandler DataSetSaved
        {
            add
            {
                dataset_saved += value;
            }
            remove
            {
                dataset_saved -= value;
            }
        }

        private static void OnDataSetSaved(EventArgs e)
        {
            if (dataset_saved != null)
            {
                dataset_saved(null, e);
            }
        }

        /// <summary>
        /// A second call returns early, so collections and sets attached earlier are kept and not
        /// replaced.
        /// </summary>
        public static void Create()
        {
            if (IsCreated)
            {
                return;
            }
            dscollection = new DataSetCollection();
            relations = new DataRelationCollection();
            foreignkeys = new ForeignKeyCollection();
            created = true;
        }

        public static DataSetCollection DataSets
        {
            get
            {
                return dscollection;
            }
        }

        public static DataRelationCollection DataRelations
        {
            get
            {
                return relations;
            }
        }

        public static ForeignKeyCollection ForeignKeys
        {
            get
            {
                return foreignkeys;
            }
        }

        public static bool IsCreated
        {
            get
            {
                return created;
            }
        }

        /// <summary>
        /// Returns true as soon as any attached set reports changes, and false when no set is
        /// attached.
        /// </summary>
        public static bool HasChanges
        {
            get
            {
                foreach (DataSet ds in DataSets)
                {
                    if (ds.HasChanges)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Every relation whose parent is this table deletes the row's children.
        /// </summary>
        internal static void DeleteRelated(DataTable table, DataRow row)
        {
            foreach (ForeignKeyRelation r in ForeignKeys)
            {
                //Check Foreign Key relation. If the specified table is
                //Parent, then delete all children
                if (r.ParentTable == table)
                {
                    r.DeleteRelatedChildren(row);
                }
            }
        }

        internal static void UpdateRelated(DataTable table, DataRow row, object oldvalue, object newvalue)
        {
            // This first pass only checks that at least one relation has this table as its parent.
            // With none, the method returns before any relation is touched.
            bool related = false;
            foreach (ForeignKeyRelation r in ForeignKeys)
            {
                //Update only children for a parent
                if (r.ParentTable == table)
                {
                    related = true;
                    break;
                }
            }
            if (!related)
            {
                return;
            }

            // Each matching relation gets the same row and values and applies its own check
            // against the row's parentfield.
            foreach (ForeignKeyRelation r in ForeignKeys)
            {
                if (r.ParentTable == table)
                {
                    r.UpdateRelated(row, oldvalue, newvalue);
                }
            }
        }

        public static DataSet CreateDataSet(string name, Provider provider,
            ResidencyType residency)
        {
            // The duplicate-name check is the only test here. If AttachDS throws while loading the
            // provider, the set is never added.
            if (dscollection.FindByName(name) != null)
            {
                throw new InvalidOperationException(String.Format("Framework already contains a Dataset named {0}", name));
            }
            DataSet ds = new DataSet(name, residency);
            AttachDS(ds, provider);
            return ds;
        }

        public static void AttachDataSet(DataSet ds, Provider provider)
        {
            if (DataSets.Contains(ds))
            {
                throw new InvalidOperationException("Framework already contains this DataSet");
            }
            // The | operator evaluates both sides. For a null name the second comparison is just
            // false and throws nothing.
            if (ds.Name == null | ds.Name == String.Empty)
            {
                throw new InvalidOperationException("DataSet name cannot be null or empty");
            }
            if (dscollection.FindByName(ds.Name) != null)
            {
                throw new InvalidOperationException(String.Format("Framework already contains a Dataset named {0}", ds.Name));
            }
            AttachDS(ds, provider);
        }

        /// <summary>
        /// The provider is loaded and assigned and the handlers are attached before the set is
        /// added, so a set is in DataSets only after this setup is done. Callers inside the
        /// assembly skip AttachDataSet's checks.
        /// </summary>
        internal static void AttachDS(DataSet ds, Provider provider)
        {
            ProviderLoader loader = new ProviderLoader();
            loader.Load(provider);
            ds.Provider = provider;
            ds.DataSetLoading += new CancelEventHandler(DataSetLoadingEvent);
            ds.DataSetLoaded += new EventHandler(DataSetLoadedEvent);
            ds.DataSetSaving += new CancelEventHandler(DataSetSavingEvent);
            ds.DataSetSaved += new EventHandler(DataSetSavedEvent);
            DataSets.Add(ds);
        }

        /// <summary>
        /// The handlers ignore the sender and the CancelEventArgs, so a framework listener cannot
        /// cancel a set's load or save.
        /// </summary>
        private static void DataSetLoadingEvent(object sender, CancelEventArgs e)
        {
            OnDataSetLoading(EventArgs.Empty);
        }

        private static void DataSetLoadedEvent(object sender, EventArgs e)
        {
            OnDataSetLoaded(EventArgs.Empty);
        }

        private static void DataSetSavingEvent(object sender, CancelEventArgs e)
        {
            OnDataSetSaving(EventArgs.Empty);
        }

        private static void DataSetSavedEvent(object sender, EventArgs e)
        {
            OnDataSetSaved(EventArgs.Empty);
        }

        public static void Remove(DataSet dataset)
        {
            DataSets.Remove(dataset);
            // Removing a newly built delegate still detaches the handler, because delegate removal
            // matches on method and target, and the target of these static methods is null.
            dataset.DataSetLoading -= new CancelEventHandler(DataSetLoadingEvent);
            dataset.DataSetLoaded -= new EventHandler(DataSetLoadedEvent);
            dataset.DataSetSaving -= new CancelEventHandler(DataSetSavingEvent);
            dataset.DataSetSaved -= new EventHandler(DataSetSavedEvent);
        }

        /// <summary>
        /// Returns 3 if loading or creating the provider throws; exceptions from Initialize or from
        /// the provider's TryLogin reach the caller. Otherwise the provider's own result is
        /// returned.
        /// </summary>
        public static int TryLogin(Provider provider, NetworkCredential Credentials)
        {
            ProviderLoader loader = new ProviderLoader();

            IData idata;

            try
            {
                loader.Load(provider);
                idata = loader.CreateProvider(provider);
            }
            catch
            {
                return 3;
            }

            idata.Initialize(provider.ApplicationKey, provider.DataDriver);
            return idata.TryLogin(Credentials);
        }
    }
}
