// Stand-in for the Atlas server: a virtual line of a user as the telephony module's virtual-line
// action manager hands it to the admin client and takes it back.
using System;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    [Serializable]
    public class CFGVirtualLineParm
    {
        public CFGVirtualLineParm(int a_childIndex)
        {
            ChildIndex = a_childIndex;
        }

        public ATGuid Guid { get; set; } = ATGuid.EmptyGuid();

        public string Name { get; set; } = string.Empty;

        /// <summary>The place among the user's lines (0: the primary line).</summary>
        public int ChildIndex { get; set; }

        public ATGuid LineOwnerGuid { get; set; } = ATGuid.EmptyGuid();

        /// <summary>The PBX line behind the virtual line (empty: none).</summary>
        public ATGuid RealLineGuid { get; set; } = ATGuid.EmptyGuid();

        public string RealLineName { get; set; } = string.Empty;

        /// <summary>The call number of the line.</summary>
        public string LineInfo { get; set; } = string.Empty;

        public int VirtualLineOwnerOpenMode { get; set; }

        public bool AssignedUserAfterLogout { get; set; }

        public bool DisplayInTeamAssistent { get; set; }

        public bool IsAnyDeviceLine { get; set; }

        public bool IsConferenceLine { get; set; }

        /// <summary>The user's clients choose the line behind it (no fixed PBX line).</summary>
        public bool IsDynamicLine { get; set; }

        /// <summary>The type of the PBX of the line behind it (Unknown: none).</summary>
        public CALBEREL.Atlas.Telephony.Config.ATTPBXType PbxTypeFromLine { get; set; }
    }
}
