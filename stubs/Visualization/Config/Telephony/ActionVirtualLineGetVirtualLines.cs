// Stand-in for the Atlas server: "VirtualLine.ActionGetVirtualLines" of the virtual-line action manager:
// the virtual lines of a user (none for an object that is no user, e.g. the container of a new user).
using System;
using System.Collections.Specialized;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    internal class ActionVirtualLineGetVirtualLines : ATVisualAction
    {
        public override string ActionID => "VirtualLine.ActionGetVirtualLines";

        public override string DisplayName => string.Empty;

        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            ATGuid userGuid = ATGuid.IsValidGuid(a_objectID) ? new ATGuid(a_objectID) : ATGuid.EmptyGuid();
            var lines = new ListDictionary();
            ATTUserDataObjectSerial userData = new ATTUserDataObjectSerial(userGuid);
            if (ATUserManager.Instance.UserExists(userGuid))
            {
                foreach (ATTVirtualLineObjectSerial line in ATTVirtualLineManager.Instance.QueryByUser(userGuid))
                {
                    lines.Add(line.Guid, ToParm(line));
                }

                userData = ATTVirtualLineManager.Instance.GetUserData(userGuid);
            }

            return new CFGVirtualLineCollectionParam(lines, userData.SyncUserNumber) { DynamicPrimaryLine = userData.DynamicPrimaryLine };
        }

        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            return new ATVisualActionResultOk(GetParameter(a_containerID, a_objectID));
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            var info = new ATVisualActionInfo(ActionID, DisplayName);
            info.AddProperty(ATVisualActionInfo.SYS_VISUAL_ACTION_PROPERTY_HIDDEN, true);
            return info;
        }

        private static CFGVirtualLineParm ToParm(ATTVirtualLineObjectSerial a_line)
        {
            ATTPBXLineObjectSerial pbxLine = a_line.PrimaryLine.IsEmptyGuid ? null : ATTVirtualLineManager.Instance.GetPBXLine(a_line.PrimaryLine);
            return new CFGVirtualLineParm(a_line.ChildIndex)
            {
                Guid = new ATGuid(a_line.Guid),
                Name = a_line.Name ?? string.Empty,
                LineOwnerGuid = new ATGuid(a_line.LineOwner),
                RealLineGuid = new ATGuid(a_line.PrimaryLine),
                RealLineName = pbxLine == null ? string.Empty : pbxLine.Name ?? string.Empty,
                LineInfo = pbxLine == null ? a_line.LineInfo ?? string.Empty : pbxLine.LineAddress ?? string.Empty,
                VirtualLineOwnerOpenMode = a_line.OwnerOpenMode,
                AssignedUserAfterLogout = a_line.AssignedUserAfterLogout,
                DisplayInTeamAssistent = a_line.DisplayInTeamAssistent,
                IsAnyDeviceLine = (a_line.Flags & ATTVirtualLineFlags.AnyDeviceLine) != 0,
                IsConferenceLine = (a_line.Flags & ATTVirtualLineFlags.ConferenceLine) != 0,
                IsDynamicLine = (a_line.Flags & ATTVirtualLineFlags.DynamicPrimaryLine) != 0,
                PbxTypeFromLine = pbxLine == null ? ATTPBXType.Unknown : ATTVirtualLineManager.Instance.GetPBXType(pbxLine.PBXGuid),
            };
        }
    }
}
