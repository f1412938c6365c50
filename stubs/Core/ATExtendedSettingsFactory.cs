// Stand-in for the Atlas server: makes the tables in which the admin client edits extended
// settings (name/value pairs): "ExtendedSettings" with the values and "ExtendedSettingsInfo"
// with their descriptions.
using System;
using System.Data;
using System.IO;

namespace CALBEREL.Atlas
{
    public static class ATExtendedSettingsFactory
    {
        public const string TableExtendedSettings = "ExtendedSettings";
        public const string TableExtendedSettingsInfo = "ExtendedSettingsInfo";

        /// <summary>
        /// The empty tables, filled from a_extendedSettingsXml (a data set written with its schema) when
        /// one is given. Columns of "ExtendedSettings": Selected, ObjectID, ParentID, ObjectType, Name, Value.
        /// </summary>
        public static DataSet CreateDefaultExtendedSettings(string a_extendedSettingsXml)
        {
            var dataSet = new DataSet("ExtendedSettings");

            DataTable settings = dataSet.Tables.Add(TableExtendedSettings);
            settings.Columns.Add("Selected", typeof(bool));
            settings.Columns.Add("ObjectID", typeof(string));
            settings.Columns.Add("ParentID", typeof(string));
            settings.Columns.Add("ObjectType", typeof(string));
            settings.Columns.Add("Name", typeof(string));
            settings.Columns.Add("Value", typeof(string));

            DataTable info = dataSet.Tables.Add(TableExtendedSettingsInfo);
            info.Columns.Add("Name", typeof(string));
            info.Columns.Add("Description", typeof(string));

            if (!string.IsNullOrWhiteSpace(a_extendedSettingsXml))
            {
                using (var reader = new StringReader(a_extendedSettingsXml))
                {
                    dataSet.ReadXml(reader, XmlReadMode.IgnoreSchema);
                }
            }

            dataSet.AcceptChanges();
            return dataSet;
        }
    }
}
