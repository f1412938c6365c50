using System;
using System.Reflection;

namespace CALBEREL.Atlas.Config.Base
{
    /// <summary>
    /// Meldet falsche Eingaben eines Parameterobjekts; die Felder werden mit ihren Ressourcen-Namen
    /// ("ids_password") angegeben und mit ihrem Text aus ResX gemeldet
    /// </summary>
    public static class Exceptions
    {
        /// <summary>
        /// Ein Feld und seine Bestätigung stimmen nicht überein
        /// </summary>
        public static void ThrowWrongConfirmation(string a_field, string a_confirmField)
        {
            // Always throws and never returns. The ArgumentException carries only the message, no
            // ParamName.
            throw new ArgumentException(ResX.Ids_ErrWrongConfirmation(GetText(a_field), GetText(a_confirmField)));
        }

        /// <summary>
        /// Eines der beiden Felder muss ausgefüllt sein
        /// </summary>
        public static void ThrowWrongParameter(string a_field, string a_otherField)
        {
            // Always throws. The message asks for one of the two fields.
            throw new ArgumentException(ResX.Ids_ErrWrongParameter(GetText(a_field), GetText(a_otherField)));
        }

        /// <summary>
        /// Der Text der Ressource ("ids_password" → ResX.Ids_Password); der Name selbst, wenn es keine gibt
        /// </summary>
        private static string GetText(string a_resourceName)
        {
            // A null or empty name puts an empty string into the message.
            if (string.IsNullOrEmpty(a_resourceName))
            {
                return string.Empty;
            }

            // Finds a public static ResX property by name, ignoring case: "ids_password" finds
            // Ids_Password. Renaming a ResX property changes the text callers get. Two properties
            // that differ only in case would make GetProperty throw AmbiguousMatchException.
            PropertyInfo li_property = typeof(ResX).GetProperty(a_resourceName, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            // Only string properties count. The formatting members such as
            // Ids_ErrWrongConfirmation are methods that GetProperty does not find, so there the
            // name itself appears.
            return li_property != null && li_property.PropertyType == typeof(string) ? (string)li_property.GetValue(null) : a_resourceName;
        }
    }
}
