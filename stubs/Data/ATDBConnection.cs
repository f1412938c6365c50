// Stand-in for the Atlas server: a named database connection.
namespace CALBEREL.Atlas.Data
{
    public class ATDBConnection
    {
        public ATDBConnection(string a_name)
        {
            Name = a_name;
        }

        public string Name { get; private set; }
    }
}
