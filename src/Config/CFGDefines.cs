namespace CALBEREL.Atlas.Config
{
  /// <summary>
  /// The nodes of the configuration tree: for each node its ID (NodeID) and its object type (ObjectType).
  /// The tree resources (Tree_*.xml) name these values as a path below CFGDefines,
  /// e.g. ID="Licenses.Packages.NodeID" and Type="Licenses.Packages.ObjectType".
  /// </summary>
  public static class CFGDefines
  {
    /// <summary>
    /// Root of the tree: the local server
    /// </summary>
    public static class ServerRoot
    {
      /// <summary>
      /// Tree resources name these constants by their path below CFGDefines, so renaming a nested
      /// class or constant breaks them. This value must stay equal to
      /// CFGTree.CFGDefines.CFGTreeNodeDefines.LocalRootNode, which is a separate literal. All
      /// NodeIDs in this class are distinct, so a new node needs one not used here.
      /// </summary>
      public const string NodeID = "00000000-0000-0000-0000-000000000000";
      /// <summary>
      /// ObjectType strings follow no single pattern (".ObjectType", ".Container", ".Root"), so
      /// copy them exactly instead of deriving them.
      /// </summary>
      public const string ObjectType = "ContainerServerRoot.ObjectType";
    }

    /// <summary>
    /// The server's configuration
    /// </summary>
    public static class ConfigurationRoot
    {
      /// <summary>
      /// AtlasServer and PasswordComplexity share this last group and differ only in the fourth
      /// group, so edit these IDs together with care.
      /// </summary>
      public const string NodeID = "00000000-0000-0000-0000-000000000202";
      public const string ObjectType = "ContainerConfigurationRoot.ObjectType";
    }

    /// <summary>
    /// The organization: branches with their config groups and users
    /// </summary>
    public static class OrganizationRoot
    {
      /// <summary>
      /// This NodeID is the same value as CFGTree.Branch.ObjectType; changing that constant moves
      /// this node as well.
      /// </summary>
      public const string NodeID = CFGTree.Branch.ObjectType;
      public const string ObjectType = "ContainerOrganizationRoot.ObjectType";
    }

    /// <summary>
    /// The templates (defaults for new templates)
    /// </summary>
    public static class Templates
    {
      /// <summary>
      /// Template.UpdateConfigGroup compares template IDs against this value and saves nothing for
      /// it.
      /// </summary>
      public const string NodeID = "00000000-0000-0000-0000-000000000254";
      public const string ObjectType = "Template.Container";
    }

    /// <summary>
    /// The extended search across all users
    /// </summary>
    public static class ExtendedSearch
    {
      public const string NodeID = "00000000-0000-0000-0000-0000000002C0";
      public const string ObjectType = "ExtendedSearch.ObjectType";
    }

    /// <summary>
    /// The administrators
    /// </summary>
    public static class Administrators
    {
      public const string NodeID = "00000000-0000-0000-0000-0000000002A0";
      public const string ObjectType = "Administrator.Container";

      /// <summary>
      /// The administrators' log
      /// </summary>
      public static class Log
      {
        /// <summary>
        /// Differs from Administrators.NodeID only in the fourth group.
        /// </summary>
        public const string NodeID = "00000000-0000-0000-0001-0000000002A0";
        public const string ObjectType = "Administrator.Log.Container";
      }
    }

    /// <summary>
    /// The server settings
    /// </summary>
    public static class AtlasServer
    {
      public const string NodeID = "00000000-0000-0000-0001-000000000202";
      public const string ObjectType = "AtlasServer.Settings.ObjectType";

      /// <summary>
      /// The e-mail gateway (sending messages)
      /// </summary>
      public static class EMailGateway
      {
        /// <summary>
        /// Unlike AtlasServer.NodeID, this ID does not share its parent's last group.
        /// </summary>
        public const string NodeID = "00000000-0000-0000-0000-000000000800";
        public const string ObjectType = "AtlasServer.EMailGateway.ObjectType";
      }
    }

    /// <summary>
    /// The password policies (locked users)
    /// </summary>
    public static class PasswordComplexity
    {
      public const string NodeID = "00000000-0000-0000-0002-000000000202";
      public const string ObjectType = "PasswordComplexity.ObjectType";
    }

    /// <summary>
    /// Federation with other servers
    /// </summary>
    public static class Federation
    {
      public const string NodeID = "00000000-0000-0000-0000-0000003332B0";
      public const string ObjectType = "Federation.ObjectType";
    }

    /// <summary>
    /// The licenses
    /// </summary>
    public static class Licenses
    {
      public const string NodeID = "00000000-0000-0000-0000-000000000255";
      public const string ObjectType = "Licenses.Container.Root";

      /// <summary>
      /// The installed license packages
      /// </summary>
      public static class Packages
      {
        public const string NodeID = "00000000-0000-0000-0000-000000000256";
        public const string ObjectType = "Licenses.Container.LicensePackage";
      }

      /// <summary>
      /// The users' licenses
      /// </summary>
      public static class UserInfo
      {
        public const string NodeID = "00000000-0000-0000-0000-000000000258";
        public const string ObjectType = "Licenses.Container.LicenseInfoUser";
      }

      /// <summary>
      /// The lines' licenses
      /// </summary>
      public static class LineInfo
      {
        public const string NodeID = "00000000-0000-0000-0000-00000000025A";
        public const string ObjectType = "Licenses.Container.LicenseInfoLine";
      }
    }

    /// <summary>
    /// The directory connectors
    /// </summary>
    public static class Connectors
    {
      public const string NodeID = "00000000-0000-0000-0000-000000000260";
      public const string ObjectType = "Container.Connectors";
    }

    /// <summary>
    /// The statistics
    /// </summary>
    public static class Stats
    {
      /// <summary>
      /// GeneralSettings shares this last group and differs only in the fourth group.
      /// </summary>
      public const string NodeID = "00000000-0000-0000-0000-000000000200";
      public const string ObjectType = "Stats.Container.ObjectType";

      /// <summary>
      /// The statistics groups
      /// </summary>
      public static class Groups
      {
        /// <summary>
        /// The fourth group here is 0002 and Data uses 0003, so the child nodes below Stats do not
        /// collide with Stats itself.
        /// </summary>
        public const string NodeID = "00000000-0000-0000-0002-000000000210";
        public const string ObjectType = "Stats.Group.Container.ObjectType";
      }

      /// <summary>
      /// The statistics' personal data
      /// </summary>
      public static class Data
      {
        public const string NodeID = "00000000-0000-0000-0003-000000000215";
        public const string ObjectType = "Stats.Data.Container.ObjectType";
      }

      /// <summary>
      /// The statistics' general settings
      /// </summary>
      public static class GeneralSettings
      {
        public const string NodeID = "00000000-0000-0000-0001-000000000200";
        public const string ObjectType = "Stats.GeneralSettings.Container.ObjectType";
      }

      /// <summary>
      /// The statistics' licenses
      /// </summary>
      public static class License
      {
        public const string NodeID = "00000000-0000-0000-0001-000000000205";
        public const string ObjectType = "Stats.License.ObjectType";
      }
    }

    /// <summary>
    /// The teams
    /// </summary>
    public static class Teams
    {
      /// <summary>
      /// Groups uses a different last group with 0002 in the fourth group.
      /// </summary>
      public const string NodeID = "00000000-0000-0000-0000-000000000300";
      public const string ObjectType = "Teams.Container.ObjectType";

      /// <summary>
      /// The work and monitoring groups
      /// </summary>
      public static class Groups
      {
        public const string NodeID = "00000000-0000-0000-0002-000000000305";
        public const string ObjectType = "Teams.Group.Container.ObjectType";
      }
    }

    /// <summary>
    /// Microsoft Graph
    /// </summary>
    public static class Graph
    {
      /// <summary>
      /// Apps and Settings carry their own last groups with 0002 and 0001 in the fourth group.
      /// </summary>
      public const string NodeID = "00000000-0000-0000-0000-000000000400";
      public const string ObjectType = "Graph.Container.ObjectType";

      /// <summary>
      /// The Graph apps
      /// </summary>
      public static class Apps
      {
        public const string NodeID = "00000000-0000-0000-0002-000000000410";
        public const string ObjectType = "Graph.App.Container.ObjectType";
      }

      /// <summary>
      /// The settings for Microsoft Graph
      /// </summary>
      public static class Settings
      {
        public const string NodeID = "00000000-0000-0000-0001-000000000405";
        public const string ObjectType = "Graph.Settings.Container.ObjectType";
      }
    }

    /// <summary>
    /// Telephony (CTI)
    /// </summary>
    public static class Telephony
    {
      /// <summary>
      /// Nested classes extend the resource path, for example Telephony.PBX.FreeSwitch.ObjectType.
      /// </summary>
      public const string NodeID = "00000000-0000-0000-0000-000000000700";
      public const string ObjectType = "ContainerCTI.Root";

      /// <summary>
      /// The general telephony settings
      /// </summary>
      public static class Settings
      {
        public const string NodeID = "00000000-0000-0000-0000-000000000701";
        public const string ObjectType = "TelConfig.ObjectType";
      }

      /// <summary>
      /// The PBXs
      /// </summary>
      public static class PBX
      {
        /// <summary>
        /// Fixnet, Mobile and FreeSwitch each need their own ID and container type below PBX.
        /// </summary>
        public const string NodeID = "00000000-0000-0000-0000-000000000710";
        public const string ObjectType = "PBX.Container";

        /// <summary>
        /// The fixed-network PBXs
        /// </summary>
        public static class Fixnet
        {
          public const string NodeID = "00000000-0000-0000-0000-000000000711";
          public const string ObjectType = "PBX.Container.Fixnet";
        }

        /// <summary>
        /// The mobile PBXs (Mobile Control)
        /// </summary>
        public static class Mobile
        {
          public const string NodeID = "00000000-0000-0000-0000-000000000712";
          public const string ObjectType = "PBX.Container.Mobile";
        }

        /// <summary>
        /// The FreeSWITCH PBXs
        /// </summary>
        public static class FreeSwitch
        {
          public const string NodeID = "00000000-0000-0000-0000-000000000715";
          public const string ObjectType = "PBX.Container.FreeSwitch";
        }
      }

      /// <summary>
      /// The lines
      /// </summary>
      public static class Lines
      {
        public const string NodeID = "00000000-0000-0000-0000-000000000283";
        public const string ObjectType = "PBX.Container.Line";
      }

      /// <summary>
      /// The dial parameters
      /// </summary>
      public static class DialParameters
      {
        public const string NodeID = "00000000-0000-0000-0000-000000000281";
        public const string ObjectType = "DialParam.Container";
      }

      /// <summary>
      /// The Mobile Control devices
      /// </summary>
      public static class MobileControlDevices
      {
        public const string NodeID = "00000000-0000-0000-0000-000000000720";
        public const string ObjectType = "MobileControlDeviceContainer.ObjectType";
      }

      /// <summary>
      /// The satellite servers
      /// </summary>
      public static class Satellites
      {
        /// <summary>
        /// Satellites differs from Licenses.Packages and Lines in more than its fourth group; check
        /// against the whole class before changing it.
        /// </summary>
        public const string NodeID = "00000000-0000-0000-0001-000000000257";
        public const string ObjectType = "Satellite.Container";
      }
    }

    /// <summary>
    /// The call center
    /// </summary>
    public static class CallCenter
    {
      public const string NodeID = "00000000-0000-0000-0000-000000000740";
      public const string ObjectType = "CallCenter.Container.ObjectType";

      /// <summary>
      /// The call center groups
      /// </summary>
      public static class Groups
      {
        /// <summary>
        /// Differs from CallCenter.NodeID only in the fourth group.
        /// </summary>
        public const string NodeID = "00000000-0000-0000-0001-000000000740";
        public const string ObjectType = "CallCenter.Group.Container.ObjectType";
      }

      /// <summary>
      /// The call center's music on hold
      /// </summary>
      public static class Music
      {
        public const string NodeID = "00000000-0000-0000-0000-000000000731";
        public const string ObjectType = "CallCenter.Music.Container.ObjectType";
      }
    }

    /// <summary>
    /// Unified Messaging
    /// </summary>
    public static class UMS
    {
      /// <summary>
      /// All UMS nodes use IDs with the same leading zeros and distinct last groups; a new UMS node
      /// must pick an unused one.
      /// </summary>
      public const string NodeID = "00000000-0000-0000-0000-000000001450";
      public const string ObjectType = "UMS.Container.Root";

      /// <summary>
      /// The UM module's services
      /// </summary>
      public static class Services
      {
        public const string NodeID = "00000000-0000-0000-0000-000000001471";
        public const string ObjectType = "UMS.Services.ObjectType";
      }

      /// <summary>
      /// The ISDN gateway
      /// </summary>
      public static class ISDNGateway
      {
        public const string NodeID = "00000000-0000-0000-0000-000000001459";
        public const string ObjectType = "UMS.ISDNGateway.ObjectType";
      }

      /// <summary>
      /// The UM module's trace
      /// </summary>
      public static class Trace
      {
        public const string NodeID = "00000000-0000-0000-0000-000000001461";
        public const string ObjectType = "UMS.Trace.ObjectType";
      }

      /// <summary>
      /// The UM module's general settings
      /// </summary>
      public static class General
      {
        public const string NodeID = "00000000-0000-0000-0000-000000001470";
        public const string ObjectType = "UMS.General.ObjectType";
      }

      /// <summary>
      /// Fax
      /// </summary>
      public static class Fax
      {
        public const string NodeID = "00000000-0000-0000-0000-000000001451";
        public const string ObjectType = "UMS.Fax.Root";

        /// <summary>
        /// The fax queue
        /// </summary>
        public static class Queue
        {
          public const string NodeID = "00000000-0000-0000-0000-000000001490";
          public const string ObjectType = "UMS.Fax.Queue.Container.ObjectType";
        }
      }

      /// <summary>
      /// SMS
      /// </summary>
      public static class SMS
      {
        public const string NodeID = "00000000-0000-0000-0000-000000001452";
        public const string ObjectType = "UMS.SMS.Root";

        /// <summary>
        /// The SMS gateways
        /// </summary>
        public static class Gateways
        {
          public const string NodeID = "00000000-0000-0000-0000-000000001472";
          public const string ObjectType = "UMS.SMS.Gateway.Container";
        }
      }

      /// <summary>
      /// Phone access
      /// </summary>
      public static class PhoneAccess
      {
        public const string NodeID = "00000000-0000-0000-0000-000000001453";
        public const string ObjectType = "UMS.PhoneAccess.Root";

        /// <summary>
        /// The phone access settings
        /// </summary>
        public static class Common
        {
          public const string NodeID = "00000000-0000-0000-0000-000000001468";
          public const string ObjectType = "UMS.PA.Common.ObjectType";
        }

        /// <summary>
        /// Message waiting indication
        /// </summary>
        public static class MessageWaiting
        {
          public const string NodeID = "00000000-0000-0000-0000-000000001469";
          public const string ObjectType = "UMS.PA.MessageWaiting.ObjectType";
        }

        /// <summary>
        /// The auto attendants
        /// </summary>
        public static class AutoAttendants
        {
          public const string NodeID = "00000000-0000-0000-0000-000000001480";
          public const string ObjectType = "UMS.PA.AutoAttendantContainer";
        }

        /// <summary>
        /// The workflows
        /// </summary>
        public static class Workflows
        {
          public const string NodeID = "00000000-0000-0000-0000-000000001481";
          public const string ObjectType = "UMS.PA.WorkflowContainer";
        }
      }
    }

    /// <summary>
    /// The server's log
    /// </summary>
    public static class Logging
    {
      public const string NodeID = "00000000-0000-0000-0000-000000000252";
      public const string ObjectType = "ContainerLog.ObjectType";

      /// <summary>
      /// The logs of the other server modules
      /// </summary>
      public static class OtherContext
      {
        /// <summary>
        /// Taken from CFGTree so the node the tree builder hangs module logs below and this
        /// resource path stay one value.
        /// </summary>
        public const string NodeID = CFGTree.Logging.OtherContext.NodeID;
        public const string ObjectType = "Log.Modules";
      }

      /// <summary>
      /// The PBXs' logs
      /// </summary>
      public static class PBX
      {
        public const string NodeID = "00000000-0000-0000-0000-000000000285";
        public const string ObjectType = "Log.PBX.Container";
      }
    }
  }
}
