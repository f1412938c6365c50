/*
 * Holds a new voicemail PIN and its repeated entry, both kept as non-null strings.
 */
using System;

namespace CALBEREL.Atlas.Visualization.Config.User
{
    /// <summary>
    /// Parameters for changing a user's voicemail PIN
    /// </summary>
    [Serializable]
    public class CFGVoicemailPinChange : ATVisualParamObject
    {
        private string m_pin = string.Empty;
        private string m_pinConfirm = string.Empty;

        public string Pin
        {
            get { return m_pin; }
            // Assigning null stores the empty string, so comparing Pin with PinConfirm never needs
            // a null check.
            set { m_pin = value ?? string.Empty; }
        }

        public string PinConfirm
        {
            get { return m_pinConfirm; }
            set { m_pinConfirm = value ?? string.Empty; }
        }
    }
}
