// Stand-in for the Atlas server: a node of the admin client's tree or list, with the action
// manager that serves its actions.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization
{
    [Serializable]
    public abstract class ATVisualObject : IATVisualObject
    {
        protected ATVisualObject(string a_name, string a_description, string a_parentID, string a_id, string a_objectType, IATVisualActionManager a_actionManager)
        {
            Name = a_name;
            Description = a_description;
            ParentID = a_parentID;
            ID = a_id;
            ObjectType = a_objectType;
            ActionManager = a_actionManager;
            Properties = new Dictionary<string, object>();
        }

        public string ID { get; set; }

        public string ParentID { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string ObjectType { get; set; }

        public object ObjectData { get; set; }

        [NonSerialized]
        private IATVisualActionManager m_actionManager;

        public IATVisualActionManager ActionManager
        {
            get { return m_actionManager; }
            set { m_actionManager = value; }
        }

        public Dictionary<string, object> Properties { get; private set; }

        public bool ActionInfosHidden { get; private set; }

        public object GetAttribute(string a_name)
        {
            object value;
            return Properties.TryGetValue(a_name, out value) ? value : null;
        }

        public abstract bool IsContainer();

        public virtual object Visit(IATVisualVisitor a_visitor, object a_param)
        {
            return a_visitor.Visit(this, a_param);
        }

        public void HideActionInfos()
        {
            ActionInfosHidden = true;
        }

        public void ShowActionInfos()
        {
            ActionInfosHidden = false;
        }

        public override string ToString() => string.Format("{0} {1} {2}", ID, ObjectType, Name);
    }
}
