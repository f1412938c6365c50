// Stand-in for the Atlas server: an administration session on the telephony server. It watches
// objects (CreateObjectWatch) and answers for the watched ones from the telephony configuration.
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Directory;

namespace CALBEREL.Atlas.Telephony.Config
{
    public class ATTAdmin : IDisposable
    {
        // watched objects: what is watched of each
        private readonly Dictionary<ATGuid, ATTAdminObjectWatch> m_watches = new Dictionary<ATGuid, ATTAdminObjectWatch>();

        // the states of the watched PBXs, as the last UpdateWatchedObjects found them
        private readonly Dictionary<ATGuid, ATTAdminObjectState> m_states = new Dictionary<ATGuid, ATTAdminObjectState>();
        private bool m_disposed;

        public ATTAdmin(ATObjectFactory a_serverObjects)
        {
            if (a_serverObjects == null)
            {
                throw new ArgumentNullException(nameof(a_serverObjects));
            }
        }

        public void ClearObjectWatch()
        {
            CheckDisposed();
            m_watches.Clear();
            m_states.Clear();
        }

        /// <summary>Watches the objects of the kind for a_watch; a_watchOff takes watches off again.</summary>
        public void CreateObjectWatch(ATGuidCollection a_objects, ATTAdminObject a_objectType, ATTAdminObjectWatch a_watch, ATTAdminObjectWatch a_watchOff)
        {
            CheckDisposed();
            foreach (ATGuid guid in a_objects ?? new ATGuidCollection())
            {
                ATDirectoryObject entry = guid == null ? null : ATDirectoryServices.FindObject(guid);
                if (entry == null || !IsOfKind(entry, a_objectType))
                {
                    throw new ArgumentException(string.Format("'{0}' is no object of the kind {1}.", guid, a_objectType));
                }

                ATTAdminObjectWatch watch;
                m_watches.TryGetValue(guid, out watch);
                m_watches[new ATGuid(guid)] = (watch | a_watch) & ~a_watchOff;
            }
        }

        /// <summary>The users' virtual lines that use the PBX line; the line must be watched for PBXLineUsage.</summary>
        public ATTAdminPBXLineUsage[] GetPBXLineUsage(ATGuid a_pbxLineGuid)
        {
            CheckDisposed();
            ATTAdminObjectWatch watch;
            if (a_pbxLineGuid == null || !m_watches.TryGetValue(a_pbxLineGuid, out watch) || (watch & ATTAdminObjectWatch.PBXLineUsage) == 0)
            {
                throw new InvalidOperationException(string.Format("The PBX line '{0}' is not watched for its usage.", a_pbxLineGuid));
            }

            return ATDirectoryServices.GetChildObjects(ATDirectoryServices.ContainerRootGuid, null, new[] { ATTVirtualLineManager.ObjectClass }, true)
                .Select(o => o.Data as ATTVirtualLineObjectSerial)
                .Where(l => l != null && l.PrimaryLine == a_pbxLineGuid)
                .Select(l => new ATTAdminPBXLineUsage(new ATGuid(a_pbxLineGuid), new ATGuid(l.LineOwner), new ATGuid(l.Guid)))
                .ToArray();
        }

        /// <summary>
        /// Reads the state of the watched PBXs among the objects again. The stand-in's telephony server
        /// reaches no PBX: a switched-on PBX is down, a switched-off one disabled.
        /// </summary>
        public void UpdateWatchedObjects(ATGuidCollection a_objects)
        {
            CheckDisposed();
            foreach (ATGuid guid in a_objects ?? new ATGuidCollection())
            {
                ATTAdminObjectWatch watch;
                if (guid == null || !m_watches.TryGetValue(guid, out watch) || (watch & ATTAdminObjectWatch.PBX_WATCH) == 0)
                {
                    continue;
                }

                ATDirectoryObject entry = ATDirectoryServices.FindObject(guid);
                var pbx = entry == null ? null : entry.Data as ATTPBXObjectSerial;
                if (pbx == null)
                {
                    m_states.Remove(guid);
                    continue;
                }

                m_states[new ATGuid(guid)] = pbx.Enabled
                    ? new ATTAdminObjectState(new ATGuid(guid), pbx.Name, ATTPBXState.DOWN, string.Format("The telephony server has no link to the PBX{0}.", string.IsNullOrEmpty(pbx.HostIPAddress) ? string.Empty : " at " + pbx.HostIPAddress + (pbx.Port > 0 ? ":" + pbx.Port : string.Empty)))
                    : new ATTAdminObjectState(new ATGuid(guid), pbx.Name, ATTPBXState.DISABLED, "The PBX is switched off.");
            }
        }

        /// <summary>The state of the watched PBX as the last UpdateWatchedObjects found it.</summary>
        public ATTAdminObjectState GetObjectState(ATGuid a_objectGuid)
        {
            CheckDisposed();
            ATTAdminObjectState state;
            if (a_objectGuid == null || !m_states.TryGetValue(a_objectGuid, out state))
            {
                throw new InvalidOperationException(string.Format("The PBX '{0}' is not watched.", a_objectGuid));
            }

            return state;
        }

        public void Dispose()
        {
            m_watches.Clear();
            m_states.Clear();
            m_disposed = true;
        }

        private static bool IsOfKind(ATDirectoryObject a_entry, ATTAdminObject a_objectType)
        {
            switch (a_objectType)
            {
                case ATTAdminObject.PBXLine:
                    return a_entry.IsOfClass(ATTPBXLineManager.ObjectClass);
                case ATTAdminObject.PBX_ADMIN_OBJECT:
                    return a_entry.IsOfClass(ATTPBXManager.ObjectClass);
                default:
                    return false;
            }
        }

        private void CheckDisposed()
        {
            if (m_disposed)
            {
                throw new ObjectDisposedException(nameof(ATTAdmin));
            }
        }
    }
}
