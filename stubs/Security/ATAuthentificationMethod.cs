// Stand-in for the Atlas server: a login system that the stand-in's configuration names.
namespace CALBEREL.Atlas.Security
{
    public class ATAuthentificationMethod : IATAuthentificationMethod
    {
        public ATAuthentificationMethod(string a_systemType, string a_description)
        {
            SystemType = a_systemType;
            Description = a_description;
        }

        public string SystemType { get; private set; }

        public string Description { get; private set; }
    }
}
