// Stand-in for the Atlas server: a leaf of the admin client's tree or list.
using System;

namespace CALBEREL.Atlas.Visualization
{
    [Serializable]
    public class ATVisualResource : ATVisualObject
    {
        public ATVisualResource(string a_name, string a_description, string a_parentID, string a_id, string a_objectType, IATVisualActionManager a_actionManager)
            : base(a_name, a_description, a_parentID, a_id, a_objectType, a_actionManager)
        {
        }

        /// <summary>A resource with its object data (contractType: the object type; additionalActionParam: the data its actions get).</summary>
        public ATVisualResource(string a_name, string a_description, string a_parentID, string a_id, string contractType, IATVisualActionManager actionManager, object additionalActionParam)
            : this(a_name, a_description, a_parentID, a_id, contractType, actionManager)
        {
            ObjectData = additionalActionParam;
        }

        public override bool IsContainer() => false;
    }
}
