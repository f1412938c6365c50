// Stand-in for the Atlas server: the call forwarding that a presence profile sets.
using System;
using System.Collections;

namespace CALBEREL.Atlas.UserPresence
{
    [Serializable]
    public class AUPCallForwarding
    {
        /// <summary>The kinds of forwarding, as ForwardingType names them.</summary>
        public static readonly string[] ForwardingTypes = { "no_change", "off", "busy", "fwd_all", "fwd_busy", "fwd_external", "fwd_internal", "fwd_time" };

        /// <summary>The description of each kind of forwarding.</summary>
        public static readonly Hashtable ForwardingDescriptions = new Hashtable
        {
            { "no_change", "No change" },
            { "off", "Forwarding off" },
            { "busy", "Busy" },
            { "fwd_all", "Forward all calls" },
            { "fwd_busy", "Forward when busy" },
            { "fwd_external", "Forward external calls" },
            { "fwd_internal", "Forward internal calls" },
            { "fwd_time", "Forward after a time" },
        };

        public bool Enabled { get; set; }

        public string ForwardingType { get; set; } = "no_change";

        public string ForwardingNumber { get; set; } = string.Empty;

        public AUPNumberTemplate ForwardingNumberTemplate { get; set; }
    }
}
