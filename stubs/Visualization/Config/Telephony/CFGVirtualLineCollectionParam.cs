// Stand-in for the Atlas server: the virtual lines of a user (CFGVirtualLineParm by their GUID) and
// how the user's primary line is chosen, as the virtual-line action manager hands them out and takes
// them back; lines taken out are kept in RemovedLines so that saving deletes them.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    [Serializable]
    public class CFGVirtualLineCollectionParam : ATVisualParamObject
    {
        public CFGVirtualLineCollectionParam(ListDictionary a_virtualLines, bool a_syncUserNumber)
        {
            VirtualLines = a_virtualLines ?? new ListDictionary();
            SyncUserNumber = a_syncUserNumber;
        }

        /// <summary>The lines (CFGVirtualLineParm) by their GUID.</summary>
        public ListDictionary VirtualLines { get; set; }

        /// <summary>The lines (CFGVirtualLineParm) to delete, by their GUID.</summary>
        public Hashtable RemovedLines { get; set; } = new Hashtable();

        /// <summary>The primary line follows the user's telephone number.</summary>
        public bool SyncUserNumber { get; set; }

        /// <summary>The user's clients choose the primary line.</summary>
        public bool DynamicPrimaryLine { get; set; }

        public bool PrimaryLineNumberChanged { get; set; }

        /// <summary>The primary line (place 0); an empty one is added when the user has none.</summary>
        public CFGVirtualLineParm GetPrimaryVirtualLine()
        {
            CFGVirtualLineParm primary = VirtualLines.Values.Cast<CFGVirtualLineParm>().OrderBy(l => l.ChildIndex).FirstOrDefault(l => l.ChildIndex == 0);
            if (primary == null)
            {
                primary = new CFGVirtualLineParm(0);
                VirtualLines.Add(ATGuid.EmptyGuid(), primary);
            }

            return primary;
        }

        /// <summary>Takes the line out; saving deletes it.</summary>
        public void RemoveVirtualLine(ATGuid a_lineGuid)
        {
            object key = VirtualLines.Keys.Cast<object>().FirstOrDefault(k => Equals(k, a_lineGuid) || (VirtualLines[k] is CFGVirtualLineParm line && line.Guid.Equals(a_lineGuid)));
            if (key == null)
            {
                return;
            }

            var removed = (CFGVirtualLineParm)VirtualLines[key];
            VirtualLines.Remove(key);
            if (!removed.Guid.IsEmptyGuid)
            {
                (RemovedLines ?? (RemovedLines = new Hashtable()))[removed.Guid] = removed;
            }
        }

        /// <summary>Takes all lines out; saving deletes them.</summary>
        public void Clear()
        {
            foreach (CFGVirtualLineParm line in VirtualLines.Values.Cast<CFGVirtualLineParm>().ToList())
            {
                RemoveVirtualLine(line.Guid);
            }

            VirtualLines.Clear();
        }
    }
}
