// Stand-in for the Atlas server: an Active Directory object that a search or a security group yields.
namespace CALBEREL.Atlas.AD
{
    public class ATADMember
    {
        public ATADMember(string a_name, string a_path)
        {
            Name = a_name;
            Path = a_path;
        }

        public string Name { get; private set; }

        /// <summary>The object's ADsPath.</summary>
        public string Path { get; private set; }
    }
}
