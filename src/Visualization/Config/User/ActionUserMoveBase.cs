/*
 * Provides the shared Execute for moving one or more users into a configuration group. Input is
 * either a CFGUserMove or a generic parameter, which is rebuilt into a CFGUserMove. A branch
 * destination is replaced by that branch's default config group, and its path is stored back on
 * the parameter. Each user that exists is then moved, and the contact list and UM modules are
 * told. lastMovedUserGuid tracks the user being handled so that error messages can name it.
 */
using System;
using System.Linq;

using CALBEREL.Atlas;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.UMS;
using CALBEREL.Atlas.ContactList;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;

namespace CALBEREL.Atlas.Visualization.Config.User
{
    /// <summary>
    /// Subclasses supply the action identity; the concrete type also picks the error text, because
    /// ActionUserMove gets the single-user message.
    /// </summary>
    abstract class ActionUserMoveBase : ActionBase
    {
        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            CFGUserMove param = a_param as CFGUserMove;
            // Starts as the empty guid and is set before each user is handled, so an error raised
            // inside the loop names the user in progress.
            ATGuid lastMovedUserGuid = ATGuid.EmptyGuid();

            try
            {
                if (param == null)
                {
                    if (!( a_param is ATVisualParamGeneric visualParam))
                    {
                        return new ATVisualActionResultError(new ATVisualParamObjectError(ResX.Ids_ErrActionWrongObjectType));
                    }

                    // Users arrive as one comma-separated string; for example "a,b" yields two
                    // entries. A missing "Users" value makes Split run on null and throw, which
                    // ends in the generic catch.
                    param = new CFGUserMove
                    {
                        DestinationId = visualParam.GetParamValue("DestinationId") as string,
                        Users = (visualParam.GetParamValue("Users") as string)
                            .Split(',')
                            .Select(userId => new CFGBaseDirectoryObject(ATGuid.EmptyGuid().ToString(), userId))
                            .ToList()
                    };
                }

                if (param != null)
                {
                    // An empty-guid destination is rejected with an ArgumentException; a missing
                    // DestinationId throws on Equals instead and ends in the generic catch.
                    if (param.DestinationId.Equals(ATGuid.EmptyGuid().ToString()))
                    {
                        if (this is ActionUserMove) // single user 
                        {
                            throw new ArgumentException(ResX.Ids_ErrUserMoveExceptionDestinationMissing);
                        }
                        else // multiple users
                        {
                            throw new ArgumentException(ResX.Ids_ErrUserMoveExceptionDestinationMissing_Multiple);
                        }
                    }

                    ATGuid destinationGuid = new ATGuid(param.DestinationId);
                    // A branch is not a valid target itself; users go to the branch's default
                    // configuration group.
                    if (CALBEREL.Atlas.Config.Base.Branch.IsBranch(destinationGuid))
                    {
                        destinationGuid = CALBEREL.Atlas.Config.Base.Branch.BranchManager.BranchQuery(destinationGuid, false).GuidConfigGroupDefault;
                    }
                    // Written onto param, so a CFGUserMove passed in by the caller carries the
                    // resolved path afterwards.
                    param.DestinationPath = CALBEREL.Atlas.Config.Base.ConfigGroup.GetPath(destinationGuid);

                    IATUserManager um = null;
                    // If no user manager is available, nothing is moved and the result is still
                    // Ok.
                    if ((um = CALBEREL.Atlas.Config.Base.User.UserManager) != null)
                    {
                        foreach (CFGBaseDirectoryObject user in param.Users)
                        {
                            lastMovedUserGuid = new ATGuid(user.ObjectGuid);
                            // Ids of users that do not exist are skipped silently.
                            if (um.UserExists(lastMovedUserGuid))
                            {
                                // A failure here or in a notification stops the loop. Users moved
                                // earlier in the list stay moved.
                                um.UserMove(destinationGuid, lastMovedUserGuid);

                                CALBEREL.Atlas.ContactList.IATCLUserManager contactListUserManager = null;
                                if ((contactListUserManager = CALBEREL.Atlas.Config.Base.ContactList.CLUserManager) != null)
                                {
                                    contactListUserManager.UserMoved(lastMovedUserGuid);
                                }

                                CALBEREL.Atlas.UMS.IUMSManagerConfig umsManager = null;
                                if ((umsManager = CALBEREL.Atlas.Config.Base.UM.UMSManagerConfig) != null)
                                {
                                    IUMSUserManager umManager = null;
                                    if ((umManager = umsManager.ManagerUMSUser) != null)
                                    {
                                        umManager.UserMoved(lastMovedUserGuid);
                                    }
                                }
                            }
                        }
                    }
                }

                return new ATVisualActionResultOk();
            }
            catch (ArgumentException ae)
            {
                // Argument errors return their message as-is and are not logged.
                return new ATVisualActionResultError(new ATVisualParamObjectError(ae.Message));
            }
            catch (ATSecurityException se)
            {
                CALBEREL.Atlas.Config.LogConfig.Generic.LOG_ERROR("ActionUserMoveBase.Execute.ATSecurityException", se);

                // The user manager is queried again for the display name of the user that was
                // being handled.
                return new ATVisualActionResultError(new ATVisualParamObjectError(ResX.Ids_ErrUserMoveException(CALBEREL.Atlas.Config.Base.User.UserManager.UserGetName(lastMovedUserGuid, true), se.GetExceptionMessage())));
            }
            catch (Exception e)
            {
                CALBEREL.Atlas.Config.LogConfig.Generic.LOG_ERROR("ActionUserMoveBase.Execute.Exception", e);

                return new ATVisualActionResultError(new ATVisualParamObjectError(ResX.Ids_ErrUserMoveException(CALBEREL.Atlas.Config.Base.User.UserManager.UserGetName(lastMovedUserGuid, true), e.Message)));
            }
        }
    }
}
