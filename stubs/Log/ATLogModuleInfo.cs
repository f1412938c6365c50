// Stand-in for the Atlas server: the log information of one module: its categories.
using System;
using System.Collections;

namespace CALBEREL.Atlas.Log
{
    [Serializable]
    public class ATLogModuleInfo
    {
        public const int ProductAll = 1 | 4;
        public const int ServerFunctionsAll = 1 | 2 | 4 | 16;

        public ATLogModuleInfo(string a_id, string a_displayName, string a_description)
        {
            Id = a_id;
            DisplayName = a_displayName;
            Description = a_description;
            Categories = new ArrayList();
            ProductMembership = ProductAll;
            ServerFunctionsMembership = ServerFunctionsAll;
        }

        public string Id { get; private set; }

        public string DisplayName { get; private set; }

        public string Description { get; private set; }

        /// <summary>Products the module belongs to (1 = standard, 4 = essentials).</summary>
        public int ProductMembership { get; set; }

        /// <summary>Server functions the module belongs to (bit flags).</summary>
        public int ServerFunctionsMembership { get; set; }

        /// <summary>The module's ATLogCategoryInfo objects.</summary>
        public ArrayList Categories { get; private set; }

        /// <summary>Same module, same hash in every run: the admin client's tree uses it as id.</summary>
        public override int GetHashCode() => ATLogServices.StableHash(Id);

        public override bool Equals(object obj)
        {
            var other = obj as ATLogModuleInfo;
            return other != null && other.Id == Id;
        }
    }
}
