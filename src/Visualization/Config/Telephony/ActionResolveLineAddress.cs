/*
 * Resolves a telephone line address to a PBX line for a user. It sets the address on an existing
 * or new user object and asks the virtual line manager to sync a new primary virtual line against
 * that user. It then looks up the PBX line recorded in that virtual line. On success it returns
 * the request's address and user Guid plus the found line's address, name and Guid; every other
 * path returns an error result.
 */
using System;
using System.Collections;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Visualization;

using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.User;
using ResX = CALBEREL.Atlas.Config.Base.ResX;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
  [ATVisualActionType(ActionType = ATVisualActionTypes.Custom)]
  internal class ActionResolveLineAddress : ActionBase
  {
    internal ActionResolveLineAddress()
        : base()
    {
    }

    public override string ActionID
    {
      get { return ("Generic.ActionIdResolveLineAddress"); }
    }

    public override string DisplayName
    {
      get { return (ResX.Ids_ActionResolveLineAddress); }
    }

    public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
    //---------------------------------------------------------------------------------------------------------------
    {      
      try
      {
        // A parameter of any other type throws InvalidCastException here, which the general catch
        // turns into an error result.
        CFGResolveLineAddressParm actionParam = (CFGResolveLineAddressParm)a_param;
        IATTConfigManager telephonyConfigManager = ConfigVisTelephonyServices.GetTelephonyConfigManager();
        IATTVirtualLineManager virtualLineManager = telephonyConfigManager.VirtualLineManager;
        IATUserManager userManager = CALBEREL.Atlas.Config.Base.User.UserManager;

        ATTVirtualLineObjectSerial virtualInfo = null;
        ATUserSerial userInfo = null;
        
        // An empty Guid or a user that does not exist falls back to a new user object in container
        // a_containerID with a freshly generated Guid.
        if (actionParam.UserGuid.Equals(ATGuid.EmptyGuid()) ||
           !userManager.UserExists(actionParam.UserGuid, ATUserIncludeFlag.UserCommonInfoStatic, false, ATUserIncludeFlag.None))
        {
          userInfo = userManager.UserGetNew(new ATGuid(a_containerID), ATGuid.NewGuid());
        }
        else
        {
          userInfo = userManager.UserGet(actionParam.UserGuid, ATUserIncludeFlag.UserCommonInfoStatic, false, ATUserIncludeFlag.None);
        }

        // The requested address is placed on the user object, which SyncPrimaryLine receives as
        // input.
        userInfo.TelephoneNumber = actionParam.LineAddress;

        virtualInfo = virtualLineManager.GetNew();

        // The new virtual line is set up as child 0 with the PrimaryLine flag before syncing.
        virtualInfo.ChildIndex = 0;
        virtualInfo.AddFlags(ATTVirtualLineFlags.PrimaryLine);

        // virtualInfo is passed by ref, so the checks below read whatever object the sync leaves
        // there, which may differ from the one created above.
        if (virtualLineManager.SyncPrimaryLine(ref virtualInfo, userInfo))
        {
          if (virtualInfo.PrimaryLine != ATGuid.EmptyGuid())
          {
            // Die ObjektID der PBX-Line wurde im VirtualObjekt gespeichert
            IATTPBXLineManager PBXLineManager = telephonyConfigManager.PBXLineManager;
            // Only the first entry of the query result is used when several lines match.
            ArrayList LineInfoList = PBXLineManager.Query(ATTPBXLineQueryParam.GetLinesFromPBX, virtualInfo.PrimaryLine.ToString());

            if (LineInfoList.Count > 0)
            {
              ATTPBXLineObjectSerial LineInfo = (ATTPBXLineObjectSerial)LineInfoList[0];
              // The echoed UserGuid is the one from the request, so it stays the empty Guid when a
              // new user object was used.
              return (new ATVisualActionResultOk(new CFGResolveLineAddressParm(actionParam.LineAddress, actionParam.UserGuid, LineInfo.LineAddress, LineInfo.Name, LineInfo.Guid)));
            }
            else
            {
              return (new ATVisualActionResultError(new ATVisualParamObjectError(ResX.Ids_CantFoundLine(actionParam.LineAddress))));
            }
          }
          else
          {
            return (new ATVisualActionResultError(new ATVisualParamObjectError(ResX.Ids_CantFoundLine(actionParam.LineAddress))));
          }
        }
        else
        {
          return (new ATVisualActionResultError(new ATVisualParamObjectError(ResX.Ids_CantFoundLine(actionParam.LineAddress))));
        }
      }
      catch (ATSecurityException cc)
      // --------------------------
      {
      // Security exceptions return their own message without logging; every other exception is
      // logged before its message is returned.
      return (new ATVisualActionResultError(new ATVisualParamObjectError(cc.GetExceptionMessage())));
      }
      catch (Exception cc)
      // ------------------
      {
        LogConfig.Generic.LOG_ERROR("ActionResolveLineAddress.Execute", cc);
        return (new ATVisualActionResultError(new ATVisualParamObjectError(cc.Message)));
      }
    }

    public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
    //-----------------------------------------------------------------------------------------------------------
    {
      return (new ATVisualActionInfo(this.ActionID, this.DisplayName));
    }

    public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
    //---------------------------------------------------------------------------------------
    {
      return (null);
    }
  }
}
