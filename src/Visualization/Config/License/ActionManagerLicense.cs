/*
 * Action manager that registers the license visual actions under the name "ActionManager.License"
 * for the module "ConfigModule". One instance lives in the static Instance field. The private
 * constructor passes Administrator.IsAdmin to the base class and fills the action list once.
 */
using System;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Visualization.Config.License
{
  using Administrator = CALBEREL.Atlas.Config.Base.Administrator;
  internal sealed class ActionManagerLicense : ATVisualActionManager
  {
    public static String ObjectName
    {
      get { return "ActionManager.License"; }
    }
    /// <summary>
    /// Created during type initialization, so the action list is built before the first use of
    /// Instance.
    /// </summary>
    public static readonly ActionManagerLicense Instance = new ActionManagerLicense();

    /// <summary>
    /// create instance
    /// </summary>
    private ActionManagerLicense() : base(Administrator.IsAdmin)
    {
      CollectClientActions();
    }

    #region Methoden

    private void CollectClientActions()
    {

      // Clearing first means the manager holds exactly the eight actions added below.
      this.RemoveAllActions();

      AddNewAction(new ActionLicenseAddPackage());
      AddNewAction(new ActionLicenseCheckPackage());
      AddNewAction(new ActionLicenseRemovePackage());
      AddNewAction(new ActionLicenseGetProductList());
      AddNewAction(new ActionLicenseOlive());
      AddNewAction(new ActionLicenseContingentsSettings());
      AddNewAction(new ActionGetConfigGroupIdsWithLicenseErrors());
      AddNewAction(new ActionGetLicensesValidInformation());
    }

    #endregion

    #region Properties

    /// <summary>
    /// <see cref="ATVisualActionManager.Name"/>
    /// </summary>
    public override string Name
    {
      // The manager name matches the static ObjectName, so both return the same string.
      get { return ActionManagerLicense.ObjectName; }
    }

    /// <summary>
    /// <see cref="ATVisualActionManager.ModuleId"/>
    /// </summary>
    public override string ModuleId
    {
      get { return "ConfigModule"; }
    }

    #endregion
  }
}
