/*
 * Collects visual containers and resources keyed by string ID, then assembles them into a tree
 * under a root container supplied by the caller. AddContainer and AddRessource must be called
 * before BuildTree. BuildTree groups containers by their depth in the parent chain, fills each
 * container with its resources and links it under its parent one level up. It then hangs the
 * depth-0 containers and the resources listed under the root ID onto the returned container.
 */
namespace CALBEREL.Atlas.Config
{
    using System;
    using System.Collections;
    using CALBEREL.Atlas.Runtime;
    using CALBEREL.Atlas.Visualization;

    internal class VisualTreeBuilder
    {
        // key is parentID value is arraylist of childobjects
        private Hashtable m_mapResource;

        // key is containerID value is visualcontainer
        private Hashtable m_mapContainer;

        public VisualTreeBuilder()
        {
            m_mapResource = new Hashtable();
            m_mapContainer = new Hashtable();
        }

        /// <summary>
        /// A null ID or container is ignored; a repeated ID replaces the earlier container.
        /// </summary>
        public void AddContainer(string a_containerID, ATVisualResourceContainer a_visCont)
        {
            if (a_visCont == null || a_containerID == null)
            {
                return;
            }

            this.m_mapContainer[a_containerID] = a_visCont;
        }

        /// <summary>
        /// Null arguments are ignored; resources for the same parent accumulate in insertion order,
        /// duplicates included.
        /// </summary>
        public void AddRessource(string a_parentID, ATVisualObject a_visObj)
        {
            if (a_visObj == null || a_parentID == null)
            {
                return;
            }

            var arr = m_mapResource[a_parentID] as ArrayList;
            if (arr == null)
            {
                arr = new ArrayList();
                arr.Add(a_visObj);
                m_mapResource[a_parentID] = arr;
            }
            else
            {
                arr.Add(a_visObj);
            }
        }

        public void BuildTree(string a_parentID, ref ATVisualResourceContainer a_retContainer)
        {
            Hashtable contDepth = new Hashtable(); // key = depth, value = ArrayList container

            // fill depthHash
            foreach (object o in this.m_mapContainer.Values)
            {
                var cont = o as ATVisualResourceContainer;
                if (cont != null)
                {
                    int depth = this.GetDepth(cont);
                    var contList = contDepth[depth] as ArrayList;
                    if (contList == null)
                    {
                        contList = new ArrayList();
                        contList.Add(cont);
                        contDepth[depth] = contList;
                    }
                    else
                    {
                        contList.Add(cont);
                    }
                }
            }

            // fill ArrayLists
            // start with maxdepth till to depth 0
            if (contDepth.Count > 0)
            {
                // The depths are copied and sorted ascending so the loop below can walk from the
                // deepest level upward.
                Array arrDepth = Array.CreateInstance(typeof(int), contDepth.Keys.Count);
                contDepth.Keys.CopyTo(arrDepth, 0);

                Array.Sort(arrDepth);

                ArrayList cList = null;

                // start with tail
                for (int i = arrDepth.Length - 1; i > 0; i--)
                {
                    int depth = (int)arrDepth.GetValue(i);

                    // list with all containers with maximum depth
                    cList = contDepth[depth] as ArrayList;

                    int nextFatherDepth = (int)arrDepth.GetValue(i - 1);

                    // add container to father container
                    var parentlist = contDepth[nextFatherDepth] as ArrayList;

                    foreach (ATVisualResourceContainer cont in cList)
                    {
                        // 1 fill actual container with theyr resources
                        this.FillContainerWithResources(cont.ID, cont);

                        // search father container to add cList items
                        foreach (ATVisualResourceContainer cCont in parentlist)
                        {
                            if (cCont.ID == cont.ParentID)
                            {
                                cCont.AddChildResource(cont);
                                break;
                            }
                        }
                    }
                }

                // first depth containers
                cList = contDepth[0] as ArrayList;

                if (cList != null)
                {
                    foreach (ATVisualResourceContainer cont in cList)
                    {
                        this.FillContainerWithResources(cont.ID, cont);
                        a_retContainer.AddChildResource(cont);
                    }
                }
            }

            // Resources registered under the root ID are added after all containers, and this step
            // also runs when no containers were collected.
            this.FillContainerWithResources(a_parentID, a_retContainer);
        }

        /// <summary>
        /// returns the number of parent containers above a container
        /// </summary>
        private int GetDepth(ATVisualResourceContainer a_visCont)
        {
            // Walks up the ParentID chain recursively and scans every container at each level,
            // stopping at a container whose ParentID matches no collected ID. Example: C under B
            // under root-level A gives 1 + (1 + 0) = 2.
            int depth = 0;

            foreach (object o in this.m_mapContainer.Values)
            {
                var cont = o as ATVisualResourceContainer;
                if (cont != null && cont.ID == a_visCont.ParentID)
                {
                    depth++;
                    depth = depth + this.GetDepth(cont);
                    return depth;
                }
            }

            return depth;
        }

        /// <summary>
        /// fills a container with resources
        /// </summary>
        private void FillContainerWithResources(string a_parrentID, ATVisualResourceContainer a_visCont)
        {
            // Only ATVisualObject entries under the given ID are added; an ID with no entry leaves
            // the container unchanged.
            if (!(this.m_mapResource[a_parrentID] is ArrayList arr))
            {
                return;
            }

            foreach (object o in arr)
            {
                if (o is ATVisualObject vo)
                {
                    a_visCont.AddChildResource(vo);
                }
            }
        }
    }
}
