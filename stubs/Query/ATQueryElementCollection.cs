// Stand-in for the Atlas server: the conditions that an AND or an OR of a directory query joins.
using System.Collections.Generic;

namespace CALBEREL.Atlas.Query
{
    public class ATQueryElementCollection : List<IATQueryElement>
    {
    }
}
