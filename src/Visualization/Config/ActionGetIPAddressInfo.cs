/*
 * Supplies a hidden resource-enumeration action whose real work happens in GetParameter, where the
 * host name or address is classified as local or not and checked for more than one adapter.
 * Execute does nothing but report success.
 */
using CFGBase = CALBEREL.Atlas.Config.Base;
using CFSIPServices = CALBEREL.Atlas.Net.ATIPServices;


namespace CALBEREL.Atlas.Visualization.Config
{
    [ATVisualActionType(ActionType = ATVisualActionTypes.ResourceEnumeration)]
    internal class ActionGetIPAddressInfo : ATVisualAction
    {
        internal ActionGetIPAddressInfo()
        {
        }

        public override string ActionID => "Generic.ActionIdGetIPAddressInfo";

        public override string DisplayName => string.Empty;

        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            return new ATVisualActionResultOk();
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            var visualActionInfo = new ATVisualActionInfo(ActionID, DisplayName);
            // Hidden is set on every info object, whatever object it is requested for.
            visualActionInfo.AddProperty("Hidden", true);

            return visualActionInfo;
        }

        public override IATVisualParamObject GetParameter(string a_containerID, string hostNameOrAddress)
        {
            bool isMultiAdapter = false;
            // The object ID arrives here as a host name or address, and isMultiAdapter is filled
            // through ref by the lookup.
            bool isLocalHost = CFSIPServices.IsLocalIPOrHost(hostNameOrAddress, false, false, ref isMultiAdapter, false);

            return new CFGIPAddressInfo(hostNameOrAddress, isLocalHost, isMultiAdapter);
        }
    }
}
