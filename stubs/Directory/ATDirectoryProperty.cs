// Stand-in for the Atlas server: one named property of a directory object.
namespace CALBEREL.Atlas.Directory
{
    public class ATDirectoryProperty
    {
        public ATDirectoryProperty(string a_name, ATDirectoryValue a_values)
        {
            Name = a_name;
            Values = a_values;
        }

        public string Name { get; private set; }

        public ATDirectoryValue Values { get; set; }
    }
}
