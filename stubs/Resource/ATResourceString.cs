// Stand-in for the Atlas server: a text of the server's resources, by id, with its arguments.
using System;

namespace CALBEREL.Atlas.Resource
{
    [Serializable]
    public class ATResourceString
    {
        public ATResourceString(string a_text, params object[] a_arguments)
        {
            Text = a_text;
            Arguments = a_arguments ?? new object[0];
        }

        public string Text { get; private set; }

        public object[] Arguments { get; private set; }

        /// <summary>The text with its arguments filled in.</summary>
        public string Value => ToString();

        public override string ToString() => Arguments.Length == 0 ? Text : string.Format(Text, Arguments);
    }
}
