// Stand-in for the Atlas server: "VirtualLine.ActionVirtualLineModify" of the virtual-line action manager:
// saves the virtual lines of a user (the object) and deletes the removed ones. A line without a GUID is
// no line. The PBX line behind a line is the one given, else the one whose call number is the line's;
// with SyncUserNumber the primary line is the PBX line of the user's telephone number.
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    internal class ActionVirtualLineModify : ATVisualAction
    {
        public override string ActionID => "VirtualLine.ActionVirtualLineModify";

        public override string DisplayName => "Change the lines";

        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            return new ActionVirtualLineGetVirtualLines().GetParameter(a_containerID, a_objectID);
        }

        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            var lines = a_param as CFGVirtualLineCollectionParam;
            if (lines == null)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError("The lines are missing."));
            }

            try
            {
                ATTVirtualLineManager manager = ATTVirtualLineManager.Instance;
                ATUserSerial user = ATUserManager.Instance.UserGet(new ATGuid(a_objectID), ATUserIncludeFlag.Basic, true, ATUserIncludeFlag.None);
                Dictionary<ATGuid, ATTVirtualLineObjectSerial> existing = manager.QueryByUser(user.ObjectGuid).ToDictionary(l => l.Guid);

                foreach (CFGVirtualLineParm removed in (lines.RemovedLines ?? new System.Collections.Hashtable()).Values.OfType<CFGVirtualLineParm>())
                {
                    if (existing.ContainsKey(removed.Guid))
                    {
                        manager.Delete(removed.Guid);
                    }
                }

                foreach (CFGVirtualLineParm line in lines.VirtualLines.Values.OfType<CFGVirtualLineParm>().Where(l => l.Guid != null && !l.Guid.IsEmptyGuid).OrderBy(l => l.ChildIndex))
                {
                    ATTVirtualLineObjectSerial serial;
                    if (!existing.TryGetValue(line.Guid, out serial))
                    {
                        serial = new ATTVirtualLineObjectSerial(new ATGuid(line.Guid), DateTime.Now);
                    }

                    serial.LineOwner = new ATGuid(user.ObjectGuid);
                    serial.ChildIndex = line.ChildIndex;
                    serial.OwnerOpenMode = line.VirtualLineOwnerOpenMode;
                    serial.AssignedUserAfterLogout = line.AssignedUserAfterLogout;
                    serial.DisplayInTeamAssistent = line.DisplayInTeamAssistent;
                    serial.Flags = ATTVirtualLineFlags.None;
                    serial.AddFlags(line.ChildIndex == 0 ? ATTVirtualLineFlags.PrimaryLine : ATTVirtualLineFlags.None);
                    serial.AddFlags(line.ChildIndex == 0 && lines.DynamicPrimaryLine ? ATTVirtualLineFlags.DynamicPrimaryLine : ATTVirtualLineFlags.None);
                    serial.AddFlags(line.IsAnyDeviceLine ? ATTVirtualLineFlags.AnyDeviceLine : ATTVirtualLineFlags.None);
                    serial.AddFlags(line.IsConferenceLine ? ATTVirtualLineFlags.ConferenceLine : ATTVirtualLineFlags.None);

                    if (line.ChildIndex == 0 && lines.SyncUserNumber)
                    {
                        if (!manager.SyncPrimaryLine(ref serial, user))
                        {
                            return new ATVisualActionResultError(new ATVisualParamObjectError(string.Format("No PBX line has the call number '{0}'.", user.TelephoneNumber)));
                        }
                    }
                    else
                    {
                        ATTPBXLineObjectSerial pbxLine = line.RealLineGuid == null || line.RealLineGuid.IsEmptyGuid ? manager.FindPBXLine(line.LineInfo) : manager.GetPBXLine(line.RealLineGuid);
                        serial.PrimaryLine = pbxLine == null ? ATGuid.EmptyGuid() : new ATGuid(pbxLine.Guid);
                        serial.LineInfo = pbxLine == null ? line.LineInfo ?? string.Empty : pbxLine.LineAddress ?? string.Empty;
                        serial.Name = line.Name ?? string.Empty;
                        if (serial.Name.Length == 0)
                        {
                            manager.FormatName(ref serial, user);
                        }
                    }

                    manager.Save(serial);
                }

                ATTUserDataObjectSerial userData = manager.GetUserData(user.ObjectGuid);
                userData.SyncUserNumber = lines.SyncUserNumber;
                userData.DynamicPrimaryLine = lines.DynamicPrimaryLine;
                manager.ModifyUserData(ref userData);

                return new ATVisualActionResultOk(GetParameter(a_containerID, a_objectID));
            }
            catch (Exception e)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(e.Message));
            }
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            var info = new ATVisualActionInfo(ActionID, DisplayName);
            info.AddProperty(ATVisualActionInfo.SYS_VISUAL_ACTION_PROPERTY_HIDDEN, true);
            return info;
        }
    }
}
