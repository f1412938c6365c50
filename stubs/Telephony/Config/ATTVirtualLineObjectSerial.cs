// Stand-in for the Atlas server: a virtual line of a user, as the virtual line manager keeps it: its
// place among the user's lines, the PBX line behind it (PrimaryLine) or a call number of its own.
using System;

namespace CALBEREL.Atlas.Telephony.Config
{
    [Serializable]
    public class ATTVirtualLineObjectSerial
    {
        public ATTVirtualLineObjectSerial(ATGuid a_guid, DateTime a_created)
        {
            Guid = a_guid ?? ATGuid.EmptyGuid();
            Created = a_created;
        }

        public ATGuid Guid { get; set; }

        public DateTime Created { get; private set; }

        /// <summary>The user the line belongs to.</summary>
        public ATGuid LineOwner { get; set; } = ATGuid.EmptyGuid();

        /// <summary>The place among the user's lines (0: the primary line).</summary>
        public int ChildIndex { get; set; }

        /// <summary>The PBX line behind the virtual line (empty: none).</summary>
        public ATGuid PrimaryLine { get; set; } = ATGuid.EmptyGuid();

        public string Name { get; set; } = string.Empty;

        /// <summary>The call number of the line (of the PBX line, else the one entered).</summary>
        public string LineInfo { get; set; } = string.Empty;

        public ATTVirtualLineFlags Flags { get; set; }

        /// <summary>How the line opens for its owner.</summary>
        public int OwnerOpenMode { get; set; }

        public bool AssignedUserAfterLogout { get; set; }

        public bool DisplayInTeamAssistent { get; set; }

        public void AddFlags(ATTVirtualLineFlags a_flags)
        {
            Flags |= a_flags;
        }

        public ATTVirtualLineObjectSerial Clone()
        {
            var clone = (ATTVirtualLineObjectSerial)MemberwiseClone();
            clone.Guid = new ATGuid(Guid);
            clone.LineOwner = new ATGuid(LineOwner);
            clone.PrimaryLine = new ATGuid(PrimaryLine);
            return clone;
        }
    }
}
