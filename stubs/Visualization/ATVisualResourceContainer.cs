// Stand-in for the Atlas server: a container node of the admin client's tree, holding its children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CALBEREL.Atlas.Visualization
{
    [Serializable]
    public class ATVisualResourceContainer : ATVisualObject, IEnumerable<IATVisualObject>, IATVisualResourceContainer
    {
        private ATVisualResourceCollection m_resources = new ATVisualResourceCollection();

        public ATVisualResourceContainer(string a_name, string a_description, string a_parentID, string a_id, string a_objectType, IATVisualActionManager a_actionManager)
            : base(a_name, a_description, a_parentID, a_id, a_objectType, a_actionManager)
        {
        }

        public ATVisualResourceContainer(string a_name, string a_description, string a_parentID, string a_id, string a_objectType, IATVisualActionManager a_actionManager, string a_icon)
            : this(a_name, a_description, a_parentID, a_id, a_objectType, a_actionManager)
        {
            Icon = a_icon;
        }

        public string Icon { get; set; }

        public int Count => m_resources.Count;

        public override bool IsContainer() => true;

        public void AddChildResource(IATVisualObject a_resource)
        {
            m_resources.Add(a_resource);
        }

        public IATVisualResourceCollection GetResources()
        {
            return m_resources;
        }

        public void SetResources(IATVisualResourceCollection a_resources)
        {
            m_resources = new ATVisualResourceCollection(a_resources ?? Enumerable.Empty<IATVisualObject>());
        }

        /// <summary>Removes the children of the object types.</summary>
        public void RemoveResources(string[] a_objectTypes)
        {
            if (a_objectTypes != null)
            {
                m_resources.RemoveAll(r => r != null && a_objectTypes.Contains(r.ObjectType));
            }
        }

        /// <summary>Adds the resources to the children (a_append), or puts them in place of the children.</summary>
        public void SetResources(IATVisualObject[] a_resources, bool a_append)
        {
            if (!a_append)
            {
                m_resources.Clear();
            }

            if (a_resources != null)
            {
                m_resources.AddRange(a_resources);
            }
        }

        public void SetObjectType(string a_objectType)
        {
            ObjectType = a_objectType;
        }

        /// <summary>Takes the collection itself as the children.</summary>
        protected void UseResources(ATVisualResourceCollection a_resources)
        {
            m_resources = a_resources ?? new ATVisualResourceCollection();
        }

        public string GetObjectTypeOfFirstChild()
        {
            IATVisualObject first = m_resources.FirstOrDefault();
            return first == null ? null : first.ObjectType;
        }

        public IEnumerator<IATVisualObject> GetEnumerator() => m_resources.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
