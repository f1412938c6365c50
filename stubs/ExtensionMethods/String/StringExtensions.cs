// Stand-in for the Atlas server: the server library's extension methods for texts.
using System;
using System.ComponentModel;
using System.Globalization;

namespace CALBEREL.Atlas.ExtensionMethods.String
{
    public static class StringExtensions
    {
        /// <summary>
        /// Converts the text to a value of the type (as the settings tables hold values as texts):
        /// "1"/"0" and "true"/"false" for bool, names or numbers for enums, invariant culture for numbers.
        /// </summary>
        public static object Convert(this string a_value, Type a_type)
        {
            if (a_type == null)
            {
                throw new ArgumentNullException("a_type");
            }

            Type type = Nullable.GetUnderlyingType(a_type) ?? a_type;
            if (type == typeof(string))
            {
                return a_value;
            }

            if (string.IsNullOrWhiteSpace(a_value))
            {
                return a_type.IsValueType && Nullable.GetUnderlyingType(a_type) == null ? Activator.CreateInstance(a_type) : null;
            }

            string text = a_value.Trim();
            if (type == typeof(bool))
            {
                if (text == "1")
                {
                    return true;
                }

                if (text == "0")
                {
                    return false;
                }

                return bool.Parse(text);
            }

            if (type.IsEnum)
            {
                return Enum.Parse(type, text, true);
            }

            if (type == typeof(Guid))
            {
                return Guid.Parse(text);
            }

            if (type == typeof(ATGuid))
            {
                return new ATGuid(text);
            }

            if (typeof(IConvertible).IsAssignableFrom(type))
            {
                return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }

            return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
        }
    }
}
