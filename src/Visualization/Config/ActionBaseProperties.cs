/*
 * Base for Properties actions: supplies the localized Properties display name and builds
 * parameters through the factory's properties object, using the subclass's action ID and the given
 * container and object.
 */
namespace CALBEREL.Atlas.Visualization.Config
{
    using CALBEREL.Atlas.Config.Base;

    internal abstract class ActionBaseProperties : ActionBase
    {
        protected ActionBaseProperties() : base()
        {
        }

        public override string DisplayName
        {
            get
            {
                return ResX.Ids_MenuActionProperties;
            }
        }

        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            return Factory.CreateParamObject_Properties(ActionID, a_containerID, a_objectID);
        }
    }
}
