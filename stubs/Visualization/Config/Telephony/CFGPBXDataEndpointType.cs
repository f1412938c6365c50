// Stand-in for the Atlas server: the endpoints by which the server reaches a PBX.
namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    public enum CFGPBXDataEndpointType
    {
        /// <summary>The PBX's host (CTI link).</summary>
        Host = 0,

        /// <summary>The SIP proxy or SIP URI.</summary>
        SIP,

        /// <summary>The administration interface (e.g. Cisco AXL).</summary>
        Administration,
    }
}
