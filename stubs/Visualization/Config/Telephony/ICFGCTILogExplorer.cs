// Stand-in for the Atlas server: the telephony module's explorer of the PBX logs, which it hands
// to the configuration module's resource explorer.
namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    public interface ICFGCTILogExplorer
    {
        /// <summary>The PBXs whose logs the administrator can see (a listing of "Log.PBX" resources).</summary>
        IATVisualResourceContainer GetPBXContextList();

        /// <summary>The PBX log with the ID (the PBX's GUID), null when there is none.</summary>
        IATVisualObject GetResource(string a_objectID, string a_objectType);
    }
}
