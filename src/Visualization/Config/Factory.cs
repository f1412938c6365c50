/*
 * Builds the parameter object for a properties action from its action ID, and only user properties
 * are handled. Lookup failures do not throw out of the factory but come back as a user parameter
 * object carrying an error message. Any other action ID is logged and yields null.
 */
using System;
using ATVis = CALBEREL.Atlas.Visualization;
using ATVisConfig = CALBEREL.Atlas.Visualization.Config;
using ATUser = CALBEREL.Atlas.User;
using CFG = CALBEREL.Atlas.Config;


namespace CALBEREL.Atlas.Visualization.Config
{
    internal static class Factory
    {
        internal static IATVisualParamObject CreateParamObject_Properties(string a_actionID, string a_containerID, string a_objectID)
        {
            IATVisualParamObject backVisParam;

            if (a_actionID == "User.ActionProperties")
            {
                try
                {
                    backVisParam = FactoryUser.CreateParamObject_User(a_actionID, a_containerID, a_objectID);
                }
                catch (ATUser.ATUserExceptionUserNotFound)
                {
                    // A missing user gets a fixed not-found message and is not logged.
                    backVisParam = new ATVisConfig.User.CFGUser(CFG.Base.ResX.Ids_ErrUserPropertiesExceptionNotFound);
                }
                catch (Exception ex)
                {
                    CFG.LogConfig.Generic.LOG_ERROR("Factory.CreateParamObject_Properties.User", ex);
                    // Trailing periods and surrounding whitespace are stripped from the exception
                    // text, so "Timeout..." becomes "Timeout".
                    backVisParam = new ATVisConfig.User.CFGUser(CFG.Base.ResX.Ids_ErrUserPropertiesException(ex.Message.TrimEnd(new[] { '.' }).Trim()));
                }
            }
            else
            {
                CFG.LogConfig.Generic.LOG_ERROR(CALBEREL.Atlas.Log.ATLogEventType.Error, "Factory.CreateParamObject_Properties",
                    string.Format("Ungültiger Wert \"{0}\" für Parameter a_actionID.", a_actionID));
                return null;
            }

            return backVisParam;
        }
    }
}
