// Stand-in for the Atlas server: the other login systems the server knows.
using System.Collections.Generic;

namespace CALBEREL.Atlas.Security
{
    public class AuthentificationMethodCollection : List<IATAuthentificationMethod>
    {
    }
}
