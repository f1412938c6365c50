// Stand-in for the Atlas server: the state of a watched telephony object, as an ATTAdmin session reports it.
using System;

namespace CALBEREL.Atlas.Telephony.Config
{
    [Serializable]
    public class ATTAdminObjectState
    {
        public ATTAdminObjectState(ATGuid a_objectGuid, string a_name, ATTPBXState a_pbxState, string a_reason)
        {
            ObjectGuid = a_objectGuid;
            Name = a_name;
            PBXState = a_pbxState;
            Reason = a_reason;
        }

        public ATGuid ObjectGuid { get; private set; }

        public string Name { get; private set; }

        public ATTPBXState PBXState { get; private set; }

        /// <summary>Why the object is in its state.</summary>
        public string Reason { get; private set; }

        /// <summary>The state as text: the state alone (a_detailLevel 0), with the reason from level 1 on; the lines joined by a_separator.</summary>
        public string GetStateDescription(int a_detailLevel, string a_separator)
        {
            string state = string.Format("PBX '{0}': {1}", Name, PBXState);
            return a_detailLevel < 1 || string.IsNullOrEmpty(Reason) ? state : state + (a_separator ?? " ") + Reason;
        }
    }
}
