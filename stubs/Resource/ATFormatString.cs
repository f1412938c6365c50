// Stand-in for the Atlas server: a text with placeholders and their values, formatted when it is used as text.
using System;
using System.Globalization;

namespace CALBEREL.Atlas.Resource
{
    [Serializable]
    public class ATFormatString
    {
        public ATFormatString(string a_format, params object[] a_arguments)
        {
            Format = a_format ?? string.Empty;
            Arguments = a_arguments ?? new object[0];
        }

        public string Format { get; private set; }

        public object[] Arguments { get; private set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, Format, Arguments);
        }

        public static implicit operator string(ATFormatString a_text)
        {
            return a_text == null ? null : a_text.ToString();
        }
    }
}
