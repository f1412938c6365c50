// Stand-in for the Atlas server: the telephony module's virtual-line action manager, which the
// configuration module serves as "ActionManager.TelConfig.ActionManagerVirtualLine": it reads
// ("VirtualLine.ActionGetVirtualLines") and saves ("VirtualLine.ActionVirtualLineModify") the
// virtual lines of a user through the telephony configuration's virtual line manager.
using CALBEREL.Atlas.Telephony.Config;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    [ATVisualActionLogging(LoggingEnabled = false)]
    public class ActionManagerVirtualLine : ATVisualActionManager, ICFGActionManagerVirtualLine
    {
        public const string ObjectName = "ActionManager.TelConfig.ActionManagerVirtualLine";

        public static ActionManagerVirtualLine Instance { get; } = new ActionManagerVirtualLine();

        private ActionManagerVirtualLine()
        {
            AddNewAction(new ActionVirtualLineGetVirtualLines());
            AddNewAction(new ActionVirtualLineModify());
        }

        public override string Name => ObjectName;

        public override string ModuleId => "ConfigModule";

        /// <summary>Removes the lines and the telephony data of the user.</summary>
        public void RemoveLines(ATGuid a_userGuid)
        {
            ATTVirtualLineManager.Instance.RemoveUser(a_userGuid);
        }
    }
}
