// Stand-in for the Atlas server: builds the container filters that a resource explorer hands the admin client.
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization
{
    public static class ATVisualFilterFactory
    {
        /// <summary>The kind of value a filter field takes.</summary>
        public enum FilterElementType
        {
            Unknown = 0,
            String,
            Text,
            Guid,
        }

        public static IATVisualFilter CreateFilter(string a_name, Dictionary<string, IATVisualFilterElement> a_elements)
        {
            return new ATVisualFilter(a_name, a_elements);
        }

        public static IATVisualFilterElement CreateFilterElement(string a_memberName, string a_displayName, List<ATVisualFilterService.Operators> a_operators)
        {
            return CreateFilterElement(a_memberName, a_displayName, a_operators, FilterElementType.Unknown);
        }

        public static IATVisualFilterElement CreateFilterElement(string a_memberName, string a_displayName, List<ATVisualFilterService.Operators> a_operators, FilterElementType a_elementType)
        {
            return new ATVisualFilterElement(a_memberName, a_displayName, a_operators, a_elementType);
        }
    }
}
