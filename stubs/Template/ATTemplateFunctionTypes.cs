// Stand-in for the Atlas server: how a function (telephony, voicemail, ...) is set in a branch
// (blocked or not) or in a config group (off, on, user-individual; customized against the default group).
using System;

namespace CALBEREL.Atlas.Template
{
    [Flags]
    public enum ATTemplateFunctionTypes
    {
        /// <summary>The function is not available (blocked by the branch).</summary>
        None = 0,
        Disabled = 1,
        Enabled = 2,
        /// <summary>Enabled, the users set it each for themselves.</summary>
        Individual = 4,
        /// <summary>Set otherwise than in the default config group of the branch.</summary>
        Customized = 8,
        /// <summary>The branch blocks the function.</summary>
        Blocked = 16,
        Forbidden = Blocked,
        /// <summary>The branch allows the function.</summary>
        Unblocked = 32,
        Require = Unblocked,
    }
}
