// Stand-in for the Atlas server: an Active Directory object that a search or a security group yields.
namespace CALBEREL.Atlas.AD
{
    public class ATADMember
    {
        public ATADMember(string a_name)
        {
            Name = a_name;
        }

        public string Name { get; private set; }
    }
}
