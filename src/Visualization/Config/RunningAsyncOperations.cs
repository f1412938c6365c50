using System.Collections.Generic;
using System.Linq;

using CALBEREL.Atlas.Directory;

namespace CALBEREL.Atlas.Visualization.Config
{
    /// <summary>
    /// Remembers the operations currently running in the background on objects (e.g. deleting a
    /// branch), so that the same operation is not started a second time on the same object.
    /// </summary>
    internal static class RunningAsyncOperations
    {
        #region member variables

        /// <summary>
        /// Lock object for checking and adding in one step
        /// </summary>
        public static readonly object SyncRoot = new object();

        /// <summary>
        /// Object and kind of operation -> display name of the object at the start
        /// </summary>
        private static readonly Dictionary<System.Tuple<ATGuid, RunningAsyncOperationTypes>, string> m_running =
            new Dictionary<System.Tuple<ATGuid, RunningAsyncOperationTypes>, string>();

        #endregion

        #region public methods

        /// <summary>
        /// Marks the operation on the object as running
        /// </summary>
        public static void Add(ATGuid a_objectGuid, RunningAsyncOperationTypes a_type)
        {
            // An existing entry is overwritten with the current name instead of throwing. The
            // directory lookup for the name runs while the lock is held.
            lock (SyncRoot)
            {
                m_running[Key(a_objectGuid, a_type)] = GetDisplayName(a_objectGuid);
            }
        }

        /// <summary>
        /// Marks the operations as running (per object the kind with the same index)
        /// </summary>
        public static void Add(IList<ATGuid> a_objectGuids, IList<RunningAsyncOperationTypes> a_types)
        {
            // The whole batch is added under one lock, so other threads see all of its entries or
            // none. a_types needs at least as many entries as a_objectGuids. Monitor locks are
            // reentrant, so the nested Add does not block.
            lock (SyncRoot)
            {
                for (int li_index = 0; li_index < a_objectGuids.Count; li_index++)
                {
                    Add(a_objectGuids[li_index], a_types[li_index]);
                }
            }
        }

        /// <summary>
        /// Marks the operation on the object as finished
        /// </summary>
        public static void Remove(ATGuid a_objectGuid, RunningAsyncOperationTypes a_type)
        {
            lock (SyncRoot)
            {
                // Removing an operation that is not registered does nothing.
                m_running.Remove(Key(a_objectGuid, a_type));
            }
        }

        /// <summary>
        /// Is the operation running on the object?
        /// </summary>
        public static bool Contains(ATGuid a_objectGuid, RunningAsyncOperationTypes a_type)
        {
            lock (SyncRoot)
            {
                return m_running.ContainsKey(Key(a_objectGuid, a_type));
            }
        }

        /// <summary>
        /// The name of the object if the operation runs on it, otherwise null
        /// </summary>
        public static string GetName(ATGuid a_objectGuid, RunningAsyncOperationTypes a_type)
        {
            lock (SyncRoot)
            {
                string li_name;
                return m_running.TryGetValue(Key(a_objectGuid, a_type), out li_name) ? li_name : null;
            }
        }

        /// <summary>
        /// The names of the objects the operation (per object the kind with the same index) already runs on
        /// </summary>
        public static string[] GetNames(IList<ATGuid> a_objectGuids, IList<RunningAsyncOperationTypes> a_types)
        {
            lock (SyncRoot)
            {
                // ToArray runs the lazy query while the lock is still held. Objects without a
                // running operation are left out, so the result may be shorter than the input or
                // empty.
                return a_objectGuids.Select((g, i) => GetName(g, a_types[i])).Where(n => n != null).ToArray();
            }
        }

        #endregion

        #region private methods

        private static System.Tuple<ATGuid, RunningAsyncOperationTypes> Key(ATGuid a_objectGuid, RunningAsyncOperationTypes a_type)
        {
            // A null GUID is mapped to the empty GUID, so both share one entry per kind.
            return System.Tuple.Create(a_objectGuid ?? ATGuid.EmptyGuid(), a_type);
        }

        /// <summary>
        /// The name of the object in the directory, or else its GUID
        /// </summary>
        private static string GetDisplayName(ATGuid a_objectGuid)
        {
            ATDirectoryObject li_object = ATDirectoryServices.FindObject(a_objectGuid);
            // This falls back to the GUID text when the object is not found or has no name.
            return li_object != null && !string.IsNullOrEmpty(li_object.Name) ? li_object.Name : (a_objectGuid ?? ATGuid.EmptyGuid()).ToString();
        }

        #endregion
    }
}
