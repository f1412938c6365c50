/*
 * Sorts containers in a visual tree by object type. Callers register one sort element per type,
 * and Visit reorders each matching container's children before descending into them. Traversal is
 * depth first and stops early when any child's visit returns a non-null value, which is passed
 * back up.
 */
using CALBEREL.Atlas.Visualization;
using System.Collections;

namespace CALBEREL.Atlas.Config
{
    internal class SortContainerVisitor : IATVisualVisitor
    {
        private Hashtable m_sortLogicElementList = null;

        public SortContainerVisitor()
        {
            m_sortLogicElementList = new Hashtable();
        }

        /// <summary>
        /// The first element registered for a type wins and later adds for that type are ignored,
        /// so remove first to replace it.
        /// </summary>
        public void AddSortLogicElement(string a_objectType, ITreeSortElement a_sortElement)
        {
            if (!m_sortLogicElementList.ContainsKey(a_objectType))
            {
                m_sortLogicElementList.Add(a_objectType, a_sortElement);
            }
        }

        public void RemoveSortLogicElement(string a_objectType)
        {
            if (m_sortLogicElementList.ContainsKey(a_objectType))
            {
                m_sortLogicElementList.Remove(a_objectType);
            }
        }

        public object Visit(IATVisualObject a_node, object a_param)
        {
            // check if visual object is container
            if (a_node.IsContainer())
            {
                // check if sort element is defined for the container object type
                if (m_sortLogicElementList.ContainsKey(a_node.ObjectType))
                {
                    ATVisualResourceContainer container = (ATVisualResourceContainer)a_node;

                    // apply sort logic element
                    ITreeSortElement sortElement = (ITreeSortElement)m_sortLogicElementList[a_node.ObjectType];
                    // A type registered with null is not sorted, but its children are still
                    // visited.
                    if (sortElement != null)
                    {
                        container.SetResources(sortElement.Sort(container.GetResources()));
                    }
                }
            }

            if (a_node.IsContainer())
            {
                // resolve child nodes
                ATVisualResourceContainer container = (ATVisualResourceContainer)a_node;
                foreach (IATVisualObject childNode in container)
                {
                    // Children are visited after sorting, so they are walked in the new order.
                    object ret = childNode.Visit(this, a_param);
                    if (ret != null)
                        return ret;
                }
            }

            return null;
        }
    }
}
