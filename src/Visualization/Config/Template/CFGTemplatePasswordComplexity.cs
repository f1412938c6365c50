/*
 * Holds the password complexity part of a template as one ATUserPasswordComplexity value and
 * exposes it as four bool properties, one per level. The constructor also sets the Name and
 * Description inherited from the base class.
 */
using System;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
    /// <summary>
    /// Parameter des Vorlagenteils Passwort-Komplexität; der Client wählt die Stufe über die vier Schalter.
    /// </summary>
    [Serializable]
    public class CFGTemplatePasswordComplexity : CFGTemplateBase
    {
        #region constructors

        public CFGTemplatePasswordComplexity(string a_name, string a_description, ATUserPasswordComplexity a_complexity)
        {
            Name = a_name;
            Description = a_description;
            Complexity = a_complexity;
        }

        #endregion constructors

        #region public attributes

        public ATUserPasswordComplexity Complexity { get; set; }

        public bool ComplexityNone
        {
            get { return Complexity == ATUserPasswordComplexity.None; }
            // Only true writes. False is ignored, so clearing one flag never leaves Complexity
            // without a level. Example: from Low, setting ComplexityHigh to true gives High, and a
            // later ComplexityLow = false keeps High.
            set { if (value) { Complexity = ATUserPasswordComplexity.None; } }
        }

        public bool ComplexityLow
        {
            get { return Complexity == ATUserPasswordComplexity.Low; }
            set { if (value) { Complexity = ATUserPasswordComplexity.Low; } }
        }

        public bool ComplexityMiddle
        {
            get { return Complexity == ATUserPasswordComplexity.Middle; }
            set { if (value) { Complexity = ATUserPasswordComplexity.Middle; } }
        }

        public bool ComplexityHigh
        {
            get { return Complexity == ATUserPasswordComplexity.High; }
            set { if (value) { Complexity = ATUserPasswordComplexity.High; } }
        }

        #endregion public attributes
    }
}
