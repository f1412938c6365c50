// Stand-in for the Atlas server: a call workflow of the UM module's phone access (an auto
// attendant is a workflow too).
using System;

namespace CALBEREL.Atlas.UMS
{
    [Serializable]
    public class UMSWorkflowSerial
    {
        public ATGuid Guid { get; set; } = ATGuid.NewGuid();

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>The workflow is an auto attendant.</summary>
        public bool IsAutoAttendant { get; set; }

        public UMSWorkflowSerial Clone()
        {
            var clone = (UMSWorkflowSerial)MemberwiseClone();
            clone.Guid = new ATGuid(Guid);
            return clone;
        }
    }
}
