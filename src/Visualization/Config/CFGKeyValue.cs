/*
 * Pairs a choice's key with the text shown for it.
 */
namespace CALBEREL.Atlas.Visualization.Config
{
    using System;

    /// <summary>
    /// A choice value: key and shown text
    /// </summary>
    [Serializable]
    public class CFGKeyValue
    {
        public CFGKeyValue(string a_key, string a_value)
        {
            Key = a_key;
            Value = a_value;
        }

        public string Key { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// Returns only the text, so a list that shows this object displays the text, not the key.
        /// </summary>
        public override string ToString()
        {
            return Value;
        }
    }
}
