// Stand-in for the Atlas server: the resources of one container listing, as they travel to the admin client.
using System;

namespace CALBEREL.Atlas.Visualization
{
    [Serializable]
    public class ATVisualTransportContainer : IATVisualResourceContainer
    {
        private readonly ATVisualResourceCollection m_resources;

        public ATVisualTransportContainer()
            : this((ATVisualResourceCollection)null)
        {
        }

        public ATVisualTransportContainer(ATVisualResourceCollection a_resources)
        {
            m_resources = a_resources ?? new ATVisualResourceCollection();
        }

        /// <summary>A listing of the one resource.</summary>
        public ATVisualTransportContainer(IATVisualObject a_resource)
            : this(new ATVisualResourceCollection())
        {
            if (a_resource != null)
            {
                m_resources.Add(a_resource);
            }
        }

        public int Count => m_resources.Count;

        public IATVisualResourceCollection GetResources()
        {
            return m_resources;
        }

        /// <summary>With a paged listing: the number of pages the whole listing fills.</summary>
        public int AvailablePages { get; set; }

        public void AddChildResource(IATVisualObject a_resource)
        {
            m_resources.Add(a_resource);
        }

        public System.Collections.Generic.IEnumerator<IATVisualObject> GetEnumerator()
        {
            return m_resources.GetEnumerator();
        }
    }
}
