// Stand-in for the Atlas server: one log category of a module with its current handler settings.
using System;

namespace CALBEREL.Atlas.Log
{
    [Serializable]
    public class ATLogCategoryInfo
    {
        private readonly ATLogHandlerInfo m_handlerInfo;

        public ATLogCategoryInfo(string a_moduleId, string a_id, string a_description, ATLogHandlerInfo a_handlerInfo)
        {
            ModuleId = a_moduleId;
            Id = a_id;
            Description = a_description;
            m_handlerInfo = a_handlerInfo;
            ProductMembership = ATLogModuleInfo.ProductAll;
            ServerFunctionsMembership = ATLogModuleInfo.ServerFunctionsAll;
        }

        public string ModuleId { get; private set; }

        public string Id { get; private set; }

        public string Description { get; private set; }

        /// <summary>Products the category belongs to (1 = standard, 4 = essentials).</summary>
        public int ProductMembership { get; set; }

        /// <summary>Server functions the category belongs to (bit flags).</summary>
        public int ServerFunctionsMembership { get; set; }

        public ATLogHandlerInfo GetLogHandlerInfo()
        {
            return m_handlerInfo;
        }

        /// <summary>Same category, same hash in every run: the admin client's tree uses it as id.</summary>
        public override int GetHashCode() => ATLogServices.StableHash(ATLogServices.GetHandlerKey(ModuleId, Id));

        public override bool Equals(object obj)
        {
            var other = obj as ATLogCategoryInfo;
            return other != null && other.ModuleId == ModuleId && other.Id == Id;
        }
    }
}
