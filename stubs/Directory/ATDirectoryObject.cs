// Stand-in for the Atlas server: an object of the server's directory (user, container, branch,
// config group, template, administrator, ...): its GUID, parent, object classes and properties.
// Data holds the serial object of the manager that owns it.
namespace CALBEREL.Atlas.Directory
{
    public class ATDirectoryObject
    {
        public ATDirectoryObject(ATGuid a_objectGuid, ATGuid a_parentObjectGuid, params string[] a_objectClasses)
        {
            ObjectGuid = a_objectGuid;
            ParentObjectGuid = a_parentObjectGuid;
            ObjectClassCollection = new ATDirectoryValue(a_objectClasses);
            Properties = new ATDirectoryPropertyCollection();
        }

        public ATGuid ObjectGuid { get; private set; }

        public ATGuid ParentObjectGuid { get; set; }

        public ATDirectoryValue ObjectClassCollection { get; private set; }

        public ATDirectoryPropertyCollection Properties { get; private set; }

        public object Data { get; set; }

        public string Name
        {
            get { return Properties["name"] == null ? null : Properties["name"].Values.ValueArray[0]; }
            set { Properties.Set("name", value); }
        }

        public string Description
        {
            get { return Properties["description"] == null || Properties["description"].Values.Count == 0 ? null : Properties["description"].Values.ValueArray[0]; }
            set { Properties.Set("description", value); }
        }

        public bool IsOfClass(string a_objectClass) => ObjectClassCollection.Contains(a_objectClass);
    }
}
