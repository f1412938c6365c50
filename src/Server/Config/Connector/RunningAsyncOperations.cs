using System.Collections.Generic;
using System.Linq;

using CALBEREL.Atlas.Directory;

namespace CALBEREL.Atlas.Visualization.Config
{
    /// <summary>
    /// Merkt sich die Operationen, die gerade im Hintergrund auf Objekten laufen (z. B. das Löschen eines
    /// Standorts), damit dieselbe Operation nicht ein zweites Mal auf demselben Objekt gestartet wird.
    /// </summary>
    internal static class RunningAsyncOperations
    {
        #region member variables

        /// <summary>
        /// Sperrobjekt für Prüfen und Eintragen in einem Schritt
        /// </summary>
        public static readonly object SyncRoot = new object();

        /// <summary>
        /// Objekt und Art der Operation -> Anzeigename des Objekts beim Start
        /// </summary>
        private static readonly Dictionary<System.Tuple<ATGuid, RunningAsyncOperationTypes>, string> m_running =
            new Dictionary<System.Tuple<ATGuid, RunningAsyncOperationTypes>, string>();

        #endregion

        #region public methods

        /// <summary>
        /// Trägt die Operation auf dem Objekt als laufend ein
        /// </summary>
        public static void Add(ATGuid a_objectGuid, RunningAsyncOperationTypes a_type)
        {
            lock (SyncRoot)
            {
                m_running[Key(a_objectGuid, a_type)] = GetDisplayName(a_objectGuid);
            }
        }

        /// <summary>
        /// Trägt die Operationen als laufend ein (je Objekt die Art mit demselben Index)
        /// </summary>
        public static void Add(IList<ATGuid> a_objectGuids, IList<RunningAsyncOperationTypes> a_types)
        {
            lock (SyncRoot)
            {
                for (int li_index = 0; li_index < a_objectGuids.Count; li_index++)
                {
                    Add(a_objectGuids[li_index], a_types[li_index]);
                }
            }
        }

        /// <summary>
        /// Trägt die Operation auf dem Objekt als beendet aus
        /// </summary>
        public static void Remove(ATGuid a_objectGuid, RunningAsyncOperationTypes a_type)
        {
            lock (SyncRoot)
            {
                m_running.Remove(Key(a_objectGuid, a_type));
            }
        }

        /// <summary>
        /// Läuft die Operation auf dem Objekt?
        /// </summary>
        public static bool Contains(ATGuid a_objectGuid, RunningAsyncOperationTypes a_type)
        {
            lock (SyncRoot)
            {
                return m_running.ContainsKey(Key(a_objectGuid, a_type));
            }
        }

        /// <summary>
        /// Der Name des Objekts, wenn die Operation darauf läuft, sonst null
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
        /// Die Namen der Objekte, auf denen die Operation (je Objekt die Art mit demselben Index) schon läuft
        /// </summary>
        public static string[] GetNames(IList<ATGuid> a_objectGuids, IList<RunningAsyncOperationTypes> a_types)
        {
            lock (SyncRoot)
            {
                return a_objectGuids.Select((g, i) => GetName(g, a_types[i])).Where(n => n != null).ToArray();
            }
        }

        #endregion

        #region private methods

        private static System.Tuple<ATGuid, RunningAsyncOperationTypes> Key(ATGuid a_objectGuid, RunningAsyncOperationTypes a_type)
        {
            return System.Tuple.Create(a_objectGuid ?? ATGuid.EmptyGuid(), a_type);
        }

        /// <summary>
        /// Der Name des Objekts im Verzeichnis, ersatzweise seine GUID
        /// </summary>
        private static string GetDisplayName(ATGuid a_objectGuid)
        {
            ATDirectoryObject li_object = ATDirectoryServices.FindObject(a_objectGuid);
            return li_object != null && !string.IsNullOrEmpty(li_object.Name) ? li_object.Name : (a_objectGuid ?? ATGuid.EmptyGuid()).ToString();
        }

        #endregion
    }
}
