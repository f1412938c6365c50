// Stand-in for the Atlas server: a log handler (the destination a log category writes to).
using System.Collections;
using System.Data;

namespace CALBEREL.Atlas.Log
{
    public interface IATLogHandler
    {
        /// <summary>Display name of the destination.</summary>
        string Name { get; }

        /// <summary>Sets the handler's default parameters for the module and category.</summary>
        void InitParameter(string a_moduleId, string a_categoryId);

        /// <summary>The handler's parameters as a table (Name, Value).</summary>
        DataSet GetParameters();

        /// <summary>Throws when the parameters do not suit the handler.</summary>
        void ValidateParameter(Hashtable a_parameters);
    }
}
