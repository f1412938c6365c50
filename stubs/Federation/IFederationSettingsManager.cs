// Stand-in for the Atlas server: the federation module's settings manager, as the configuration
// module reaches it through the loader.
using System;
using System.Collections.Generic;
using CALBEREL.Atlas.Visualization.Config.Federation;

namespace CALBEREL.Atlas.Federation
{
    public interface IFederationSettingsManager
    {
        /// <summary>The module's state: code (0 stopped, 1 running, 2 error), its text, and the lines of detail.</summary>
        Tuple<int, string, List<string>> State { get; }

        CFGFederationSettings Load();

        void Save(CFGFederationSettings a_settings);

        /// <summary>Checks the chosen certificate: true, or false with the reason.</summary>
        Tuple<bool, string> ValidateCertificate(CFGFederationSettings a_settings);

        /// <summary>Blocks changes of the federation settings while the XMPP domain changes.</summary>
        void StartChangingDomain();

        void FinishChangingDomain();
    }
}
