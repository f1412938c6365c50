// Stand-in for the Atlas server: the call-center module's configuration manager that the configuration module notifies.
using System;

namespace CALBEREL.Atlas.TeamDesk
{
    public interface ICCConfigurationManager
    {
        void OnUserRemoved(Guid a_userGuid);

        /// <summary>The TeamDesk groups with their members.</summary>
        System.Collections.Generic.List<CCContainer> GetContainers2();

        /// <summary>The TeamDesk groups as the configuration lists them.</summary>
        System.Collections.Generic.List<CCConfigurationContainerBase> GetContainers();
    }
}
