// Stand-in for the Atlas server: a list of connector configurations.
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALBEREL.Atlas.DirectoryConnector
{
    public class DCConfigCollection : List<IConnectorConfigSerial>
    {
        /// <summary>Tells whether an entry of the connector type is in the list.</summary>
        public bool Contains(string a_typ)
        {
            return this.Any(c => string.Equals(c.Typ, a_typ, StringComparison.OrdinalIgnoreCase));
        }
    }
}
