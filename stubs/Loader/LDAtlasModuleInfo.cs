// Stand-in for the Atlas server: the loader's entry for one module: its id, name and state, and
// the module object when the module was loaded from a plug-in (null for the host's own modules).
namespace CALBEREL.Atlas.Loader
{
    public class LDAtlasModuleInfo
    {
        private readonly ATModuleState m_state;
        private readonly string m_name;

        public LDAtlasModuleInfo(ATModuleInfo a_module)
        {
            Module = a_module;
            Id = a_module.ModuleId;
        }

        public LDAtlasModuleInfo(string a_id, string a_name, ATModuleState a_state)
        {
            Id = a_id;
            m_name = a_name;
            m_state = a_state;
        }

        public string Id { get; private set; }

        /// <summary>The module's display name.</summary>
        public string Name
        {
            get { return Module != null ? Module.ModuleName : m_name; }
        }

        /// <summary>The module's state, read from the module object when there is one.</summary>
        public ATModuleState State
        {
            get { return Module != null ? Module.State : m_state; }
        }

        /// <summary>The loaded module, null for a module of the host itself.</summary>
        public ATModuleInfo Module { get; private set; }

        public override string ToString() => string.Format("{0} ({1})", Id, State);
    }
}
