/*
 * Lists the PBXs a configuration view can pick from, as a one-table DataSet with string columns
 * ObjectID, ObjectType and Name. Execute queries every PBX through the telephony config manager,
 * prepends a no-filter row keyed by the empty Guid, and appends one row per PBX. PBXs of type
 * ipPBXAster are always skipped, and ipPBXAsteriskLauder is skipped unless mobile control
 * configuration is enabled. Any exception is logged and returned as an error result.
 */
using System;
using System.Collections;
using System.Data;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;

using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;

using CALBEREL.Atlas.Telephony.Config;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
  [ATVisualActionType(ActionType = ATVisualActionTypes.Custom)]
  internal class ActionGetPBXList : ActionBase
  {
    public ActionGetPBXList()
        : base()
    {
    }

    public override string ActionID
    {
      get
      {
        return ("Generic.ActionIdGetPBXList");
      }
    }

    public override string DisplayName
    {
      get
      {
        return (string.Empty);
      }
    }

    private void AddVisualResources(DataSet dataSet, ArrayList pbxList)
    // ------------------------------------------------------------------
    {
      // Read once per call, so the whole list is filtered against the same setting.
      bool mobileCCEnabled = CALBEREL.Atlas.Config.ATConfigFile.MobileControlConfigurationEnabled;

      // Inserted before the PBX loop so the no-filter entry is always the first row.
      InsertNoFilterRow(ref dataSet);

      // Example: PBXs of types ipPBXAster, ipPBXAsteriskLauder and any other type give two rows
      // (no-filter plus the third) with mobile control disabled. With it enabled they give three
      // rows.
      foreach (ATTPBXObjectSerial pbxObject in pbxList)
      {
        if ((pbxObject.PBXType != ATTPBXType.ipPBXAster) &&
           ((pbxObject.PBXType != ATTPBXType.ipPBXAsteriskLauder) || mobileCCEnabled))
        {
          DataRow dataRow = dataSet.Tables[0].NewRow();

          dataRow["ObjectID"] = pbxObject.Guid;
          dataRow["ObjectType"] = "PBX.Object";
          dataRow["Name"] = pbxObject.Name;

          dataSet.Tables[0].Rows.Add(dataRow);
        }
      }
    }

    /// <summary>
    /// These column names must match the keys written by AddVisualResources and InsertNoFilterRow,
    /// or DataRow indexing throws.
    /// </summary>
    private DataSet CreateDataSet()
    // -----------------------------
    {
      DataSet dataSet = new DataSet();
      DataTable dataTable = dataSet.Tables.Add();
      dataTable.Columns.Add(new DataColumn("ObjectID", Type.GetType("System.String")));
      dataTable.Columns.Add(new DataColumn("ObjectType", Type.GetType("System.String")));
      dataTable.Columns.Add(new DataColumn("Name", Type.GetType("System.String")));

      return dataSet;
    }

    public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
    // -------------------------------------------------------------------------------------------------------------------
    {
      try
      {
        DataSet dataSet = CreateDataSet();

        ArrayList pbxList;

        IATTPBXManager PBXManager;

        PBXManager = ConfigVisTelephonyServices.GetTelephonyConfigManager().PBXManager;
        // EnableAll with an empty argument requests the full list; filtering happens afterwards in
        // AddVisualResources.
        pbxList = PBXManager.Query(ATTPBXQueryParam.EnableAll, string.Empty);

        AddVisualResources(dataSet, pbxList);

        return (new CFGResourceListResult(new CFGResourceListResultParm(dataSet)));
      }
      catch (Exception cc)
      {
        LogConfig.Generic.LOG_ERROR("ActionGetPBXList.Execute", cc);
        // Failures in the query or table building come back as an error result carrying the
        // exception message instead of propagating.
        return (new ATVisualActionResultError(new ATVisualParamObjectError(cc.Message)));
      }
    }

    public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
    // -----------------------------------------------------------------------------------------------------------
    {
      return (new ATVisualActionInfo(this.ActionID, this.DisplayName));
    }

    public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
    // ---------------------------------------------------------------------------------------
    {
      // This action takes no input parameter object.
      return (null);
    }

    private void InsertNoFilterRow(ref DataSet dataSet)
    // -------------------------------------------------
    {
      DataRow dataRow = dataSet.Tables[0].NewRow();

      dataRow["ObjectID"] = ATGuid.EmptyGuid().ToString();
      dataRow["ObjectType"] = "PBX.Object";
      dataRow["Name"]    = CALBEREL.Atlas.Config.Base.ResX.Ids_FilterNoForPBX;

      dataSet.Tables[0].Rows.Add(dataRow);
    }
  }
}
