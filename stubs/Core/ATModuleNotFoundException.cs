// Stand-in for the Atlas server: a module (or one of its objects) that the loader does not serve.
using System;

namespace CALBEREL.Atlas
{
    [Serializable]
    public class ATModuleNotFoundException : ATException
    {
        public ATModuleNotFoundException(string a_moduleId)
            : base(string.Format("The module '{0}' is not available.", a_moduleId))
        {
        }
    }
}
