// Stand-in for the Atlas server: the stored settings of a category's log handler, a directory
// object (class "calberelAtlasLogHandler") below ATLogServices.LogHandlerParentGUID. The log
// manager reads them on Reload.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using CALBEREL.Atlas.Directory;

namespace CALBEREL.Atlas.Log
{
    [Serializable]
    public class ATLogHandlerData
    {
        private ATDirectoryObject m_object;

        public ATLogHandlerData()
        {
            Parameters = new Hashtable();
        }

        public ATGuid ObjectGuid { get; private set; }

        /// <summary>The relative name in the directory ("cn=..."); null while the settings are not stored.</summary>
        public string RDN { get; private set; }

        /// <summary>"module/category"</summary>
        public string Key { get; set; }

        public string ClassName { get; set; }

        public int LogLevel { get; set; }

        /// <summary>The handler's parameters (name -> value).</summary>
        public Hashtable Parameters { get; set; }

        /// <summary>Reads the stored object; PostRetrieve takes its values over.</summary>
        public void Read(ATGuid a_objectGuid)
        {
            ATDirectoryObject stored = ATDirectoryServices.ReadObject(a_objectGuid, null);
            m_object = new ATDirectoryObject(stored.ObjectGuid, stored.ParentObjectGuid, stored.ObjectClassCollection.ValueArray);
            foreach (ATDirectoryProperty property in stored.Properties)
            {
                m_object.Properties.Set(property.Name, property.Values.ValueArray);
            }

            ObjectGuid = stored.ObjectGuid;
        }

        public void PostRetrieve()
        {
            if (m_object == null)
            {
                throw new InvalidOperationException("The log handler settings were not read.");
            }

            RDN = m_object.Name;
            Key = First(ATLogServices.PropertyKey);
            ClassName = First(ATLogServices.PropertyClassName);
            int level;
            LogLevel = int.TryParse(First(ATLogServices.PropertyLogLevel), NumberStyles.Integer, CultureInfo.InvariantCulture, out level) ? level : ATLogHandlerInfo.enLogLevel.Information;
            Parameters = new Hashtable();
            ATDirectoryProperty parameters = m_object.Properties[ATLogServices.PropertyParameter];
            if (parameters != null)
            {
                foreach (string entry in parameters.Values)
                {
                    int split = entry.IndexOf('=');
                    if (split > 0)
                    {
                        Parameters[entry.Substring(0, split)] = entry.Substring(split + 1);
                    }
                }
            }
        }

        /// <summary>Takes the settings (key, handler class, level, parameters) of the other data over.</summary>
        public void CopyData(ATLogHandlerData a_source)
        {
            Key = a_source.Key;
            ClassName = a_source.ClassName;
            LogLevel = a_source.LogLevel;
            Parameters = a_source.Parameters == null ? new Hashtable() : new Hashtable(a_source.Parameters);
        }

        /// <summary>Writes the values into the directory object that Insert or Modify stores.</summary>
        public void PreUpdate()
        {
            if (string.IsNullOrEmpty(Key) || Key.IndexOf('/') <= 0)
            {
                throw new InvalidOperationException("The log handler settings have no key \"module/category\".");
            }

            if (m_object == null)
            {
                m_object = new ATDirectoryObject(ATGuid.EmptyGuid(), LogHandlerParent, ATLogServices.ObjectClassLogHandler);
            }

            m_object.Properties.Set(ATLogServices.PropertyKey, Key);
            m_object.Properties.Set(ATLogServices.PropertyClassName, ClassName);
            m_object.Properties.Set(ATLogServices.PropertyLogLevel, LogLevel.ToString(CultureInfo.InvariantCulture));
            m_object.Properties.Set(ATLogServices.PropertyParameter,
                (Parameters ?? new Hashtable()).Cast<DictionaryEntry>().Select(e => e.Key + "=" + e.Value).OrderBy(e => e).ToArray());
        }

        /// <summary>Stores the settings as a new object below the parent.</summary>
        public void Insert(string a_rdn, ATGuid a_parentGuid)
        {
            PreparedObject();
            var stored = new ATDirectoryObject(ATGuid.NewGuid(), a_parentGuid, ATLogServices.ObjectClassLogHandler);
            foreach (ATDirectoryProperty property in m_object.Properties)
            {
                stored.Properties.Set(property.Name, property.Values.ValueArray);
            }

            stored.Name = a_rdn;
            stored.Data = this;
            ATDirectoryServices.WriteObject(stored);

            m_object = stored;
            ObjectGuid = stored.ObjectGuid;
            RDN = a_rdn;
        }

        /// <summary>Stores the changed settings; a_createIfMissing stores them anew when the object is gone.</summary>
        public void Modify(bool a_createIfMissing)
        {
            PreparedObject();
            ATDirectoryObject stored = ObjectGuid == null ? null : ATDirectoryServices.FindObject(ObjectGuid);
            if (stored == null)
            {
                if (!a_createIfMissing)
                {
                    throw new ATDirectoryUnknownObjectException(ObjectGuid ?? ATGuid.EmptyGuid());
                }

                Insert(RDN ?? "cn=" + Key.Replace("/", "."), LogHandlerParent);
                return;
            }

            foreach (ATDirectoryProperty property in m_object.Properties)
            {
                stored.Properties.Set(property.Name, property.Values.ValueArray);
            }

            stored.Data = this;
        }

        private static ATGuid LogHandlerParent => ATLogServices.LogHandlerParentGUID;

        private void PreparedObject()
        {
            if (m_object == null || m_object.Properties[ATLogServices.PropertyKey] == null)
            {
                throw new InvalidOperationException("PreUpdate must run before the log handler settings are stored.");
            }
        }

        private string First(string a_property)
        {
            ATDirectoryProperty property = m_object.Properties[a_property];
            return property == null || property.Values.Count == 0 ? null : property.Values.ValueArray[0];
        }
    }
}
