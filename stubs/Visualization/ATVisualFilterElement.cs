// Stand-in for the Atlas server: one field of a container filter. A text given to a GUID field
// is read as a GUID, as the client's filter dialog does; a GUID field holds the empty GUID until set.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization
{
    [Serializable]
    public class ATVisualFilterElement : IATVisualFilterElement
    {
        private object m_filterValue;

        public ATVisualFilterElement(string a_memberName, string a_displayName, List<ATVisualFilterService.Operators> a_operators, ATVisualFilterFactory.FilterElementType a_elementType)
        {
            MemberName = a_memberName;
            DisplayName = a_displayName;
            Operators = a_operators ?? new List<ATVisualFilterService.Operators>();
            ElementType = a_elementType;
            FilterValue = a_elementType == ATVisualFilterFactory.FilterElementType.Guid ? ATGuid.EmptyGuid() : null;
        }

        public string MemberName { get; private set; }

        public string DisplayName { get; private set; }

        public List<ATVisualFilterService.Operators> Operators { get; private set; }

        public ATVisualFilterFactory.FilterElementType ElementType { get; private set; }

        public object FilterValue
        {
            get { return m_filterValue; }
            set
            {
                string text = value as string;
                if (ElementType == ATVisualFilterFactory.FilterElementType.Guid && text != null)
                {
                    m_filterValue = string.IsNullOrWhiteSpace(text) ? ATGuid.EmptyGuid() : new ATGuid(text.Trim());
                }
                else if (ElementType == ATVisualFilterFactory.FilterElementType.Guid && value is Guid)
                {
                    m_filterValue = new ATGuid((Guid)value);
                }
                else
                {
                    m_filterValue = value;
                }
            }
        }
    }
}
