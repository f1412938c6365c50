// Stand-in for the Atlas server: the resources of one container listing, as they travel to the admin client.
using System;

namespace CALBEREL.Atlas.Visualization
{
    [Serializable]
    public class ATVisualTransportContainer : ATVisualResourceContainer
    {
        public ATVisualTransportContainer()
            : this((ATVisualResourceCollection)null)
        {
        }

        public ATVisualTransportContainer(ATVisualResourceCollection a_resources)
            : base(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null)
        {
            UseResources(a_resources);
        }

        /// <summary>A listing of the one resource.</summary>
        public ATVisualTransportContainer(IATVisualObject a_resource)
            : this((ATVisualResourceCollection)null)
        {
            if (a_resource != null)
            {
                AddChildResource(a_resource);
            }
        }

        /// <summary>With a paged listing: the number of pages the whole listing fills.</summary>
        public int AvailablePages { get; set; }
    }
}
