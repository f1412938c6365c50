namespace CALBEREL.Atlas.Config
{
  /// <summary>
  /// Die Knoten des Konfigurationsbaums: je Knoten seine ID (NodeID) und sein Objekttyp (ObjectType).
  /// Die Baum-Ressourcen (Tree_*.xml) nennen diese Werte als Pfad unterhalb von CFGDefines,
  /// z.B. ID="Licenses.Packages.NodeID" und Type="Licenses.Packages.ObjectType".
  /// </summary>
  public static class CFGDefines
  {
    /// <summary>
    /// Wurzel des Baums: der lokale Server
    /// </summary>
    public static class ServerRoot
    {
      public const string NodeID = "00000000-0000-0000-0000-000000000000";
      public const string ObjectType = "ContainerServerRoot.ObjectType";
    }

    /// <summary>
    /// Die Konfiguration des Servers
    /// </summary>
    public static class ConfigurationRoot
    {
      public const string NodeID = "00000000-0000-0000-0000-000000000202";
      public const string ObjectType = "ContainerConfigurationRoot.ObjectType";
    }

    /// <summary>
    /// Die Organisation: Standorte mit ihren Konfigurationsgruppen und Benutzern
    /// </summary>
    public static class OrganizationRoot
    {
      public const string NodeID = CFGTree.Branch.ObjectType;
      public const string ObjectType = "ContainerOrganizationRoot.ObjectType";
    }

    /// <summary>
    /// Die Vorlagen (Vorgaben für neue Vorlagen)
    /// </summary>
    public static class Templates
    {
      public const string NodeID = "00000000-0000-0000-0000-000000000254";
      public const string ObjectType = "Template.Container";
    }

    /// <summary>
    /// Die erweiterte Suche über alle Benutzer
    /// </summary>
    public static class ExtendedSearch
    {
      public const string NodeID = "00000000-0000-0000-0000-0000000002C0";
      public const string ObjectType = "ExtendedSearch.ObjectType";
    }

    /// <summary>
    /// Die Administratoren
    /// </summary>
    public static class Administrators
    {
      public const string NodeID = "00000000-0000-0000-0000-0000000002A0";
      public const string ObjectType = "Administrator.Container";

      /// <summary>
      /// Das Protokoll der Administratoren
      /// </summary>
      public static class Log
      {
        public const string NodeID = "00000000-0000-0000-0001-0000000002A0";
        public const string ObjectType = "Administrator.Log.Container";
      }
    }

    /// <summary>
    /// Die Servereinstellungen
    /// </summary>
    public static class AtlasServer
    {
      public const string NodeID = "00000000-0000-0000-0001-000000000202";
      public const string ObjectType = "AtlasServer.Settings.ObjectType";

      /// <summary>
      /// Das E-Mail-Gateway (Nachrichtenversand)
      /// </summary>
      public static class EMailGateway
      {
        public const string NodeID = "00000000-0000-0000-0000-000000000800";
        public const string ObjectType = "AtlasServer.EMailGateway.ObjectType";
      }
    }

    /// <summary>
    /// Die Kennwortrichtlinien (gesperrte Benutzer)
    /// </summary>
    public static class PasswordComplexity
    {
      public const string NodeID = "00000000-0000-0000-0002-000000000202";
      public const string ObjectType = "PasswordComplexity.ObjectType";
    }

    /// <summary>
    /// Die Föderation mit anderen Servern
    /// </summary>
    public static class Federation
    {
      public const string NodeID = "00000000-0000-0000-0000-0000003332B0";
      public const string ObjectType = "Federation.ObjectType";
    }

    /// <summary>
    /// Die Lizenzen
    /// </summary>
    public static class Licenses
    {
      public const string NodeID = "00000000-0000-0000-0000-000000000255";
      public const string ObjectType = "Licenses.Container.Root";

      /// <summary>
      /// Die installierten Lizenzpakete
      /// </summary>
      public static class Packages
      {
        public const string NodeID = "00000000-0000-0000-0000-000000000256";
        public const string ObjectType = "Licenses.Container.LicensePackage";
      }

      /// <summary>
      /// Die Lizenzen der Benutzer
      /// </summary>
      public static class UserInfo
      {
        public const string NodeID = "00000000-0000-0000-0000-000000000258";
        public const string ObjectType = "Licenses.Container.LicenseInfoUser";
      }

      /// <summary>
      /// Die Lizenzen der Leitungen
      /// </summary>
      public static class LineInfo
      {
        public const string NodeID = "00000000-0000-0000-0000-00000000025A";
        public const string ObjectType = "Licenses.Container.LicenseInfoLine";
      }
    }

    /// <summary>
    /// Die Verzeichnis-Connectoren
    /// </summary>
    public static class Connectors
    {
      public const string NodeID = "00000000-0000-0000-0000-000000000260";
      public const string ObjectType = "Container.Connectors";
    }

    /// <summary>
    /// Die Statistik
    /// </summary>
    public static class Stats
    {
      public const string NodeID = "00000000-0000-0000-0000-000000000200";
      public const string ObjectType = "Stats.Container.ObjectType";

      /// <summary>
      /// Die Gruppen der Statistik
      /// </summary>
      public static class Groups
      {
        public const string NodeID = "00000000-0000-0000-0002-000000000210";
        public const string ObjectType = "Stats.Group.Container.ObjectType";
      }

      /// <summary>
      /// Die persönlichen Daten der Statistik
      /// </summary>
      public static class Data
      {
        public const string NodeID = "00000000-0000-0000-0003-000000000215";
        public const string ObjectType = "Stats.Data.Container.ObjectType";
      }

      /// <summary>
      /// Die allgemeinen Einstellungen der Statistik
      /// </summary>
      public static class GeneralSettings
      {
        public const string NodeID = "00000000-0000-0000-0001-000000000200";
        public const string ObjectType = "Stats.GeneralSettings.Container.ObjectType";
      }

      /// <summary>
      /// Die Lizenzen der Statistik
      /// </summary>
      public static class License
      {
        public const string NodeID = "00000000-0000-0000-0001-000000000205";
        public const string ObjectType = "Stats.License.ObjectType";
      }
    }

    /// <summary>
    /// Die Teams
    /// </summary>
    public static class Teams
    {
      public const string NodeID = "00000000-0000-0000-0000-000000000300";
      public const string ObjectType = "Teams.Container.ObjectType";

      /// <summary>
      /// Die Arbeits- und Beobachtungsgruppen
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
      public const string NodeID = "00000000-0000-0000-0000-000000000400";
      public const string ObjectType = "Graph.Container.ObjectType";

      /// <summary>
      /// Die Graph-Apps
      /// </summary>
      public static class Apps
      {
        public const string NodeID = "00000000-0000-0000-0002-000000000410";
        public const string ObjectType = "Graph.App.Container.ObjectType";
      }

      /// <summary>
      /// Die Einstellungen für Microsoft Graph
      /// </summary>
      public static class Settings
      {
        public const string NodeID = "00000000-0000-0000-0001-000000000405";
        public const string ObjectType = "Graph.Settings.Container.ObjectType";
      }
    }

    /// <summary>
    /// Die Telefonie (CTI)
    /// </summary>
    public static class Telephony
    {
      public const string NodeID = "00000000-0000-0000-0000-000000000700";
      public const string ObjectType = "ContainerCTI.Root";

      /// <summary>
      /// Die allgemeinen Einstellungen der Telefonie
      /// </summary>
      public static class Settings
      {
        public const string NodeID = "00000000-0000-0000-0000-000000000701";
        public const string ObjectType = "TelConfig.ObjectType";
      }

      /// <summary>
      /// Die TK-Anlagen
      /// </summary>
      public static class PBX
      {
        public const string NodeID = "00000000-0000-0000-0000-000000000710";
        public const string ObjectType = "PBX.Container";

        /// <summary>
        /// Die Festnetz-TK-Anlagen
        /// </summary>
        public static class Fixnet
        {
          public const string NodeID = "00000000-0000-0000-0000-000000000711";
          public const string ObjectType = "PBX.Container.Fixnet";
        }

        /// <summary>
        /// Die Mobilfunk-Anlagen (Mobile Control)
        /// </summary>
        public static class Mobile
        {
          public const string NodeID = "00000000-0000-0000-0000-000000000712";
          public const string ObjectType = "PBX.Container.Mobile";
        }

        /// <summary>
        /// Die FreeSWITCH-Anlagen
        /// </summary>
        public static class FreeSwitch
        {
          public const string NodeID = "00000000-0000-0000-0000-000000000715";
          public const string ObjectType = "PBX.Container.FreeSwitch";
        }
      }

      /// <summary>
      /// Die Leitungen
      /// </summary>
      public static class Lines
      {
        public const string NodeID = "00000000-0000-0000-0000-000000000283";
        public const string ObjectType = "PBX.Container.Line";
      }

      /// <summary>
      /// Die Wählparameter
      /// </summary>
      public static class DialParameters
      {
        public const string NodeID = "00000000-0000-0000-0000-000000000281";
        public const string ObjectType = "DialParam.Container";
      }

      /// <summary>
      /// Die Mobile-Control-Geräte
      /// </summary>
      public static class MobileControlDevices
      {
        public const string NodeID = "00000000-0000-0000-0000-000000000720";
        public const string ObjectType = "MobileControlDeviceContainer.ObjectType";
      }

      /// <summary>
      /// Die Satelliten-Server
      /// </summary>
      public static class Satellites
      {
        public const string NodeID = "00000000-0000-0000-0001-000000000257";
        public const string ObjectType = "Satellite.Container";
      }
    }

    /// <summary>
    /// Das Call-Center
    /// </summary>
    public static class CallCenter
    {
      public const string NodeID = "00000000-0000-0000-0000-000000000740";
      public const string ObjectType = "CallCenter.Container.ObjectType";

      /// <summary>
      /// Die Call-Center-Gruppen
      /// </summary>
      public static class Groups
      {
        public const string NodeID = "00000000-0000-0000-0001-000000000740";
        public const string ObjectType = "CallCenter.Group.Container.ObjectType";
      }

      /// <summary>
      /// Die Wartemusik des Call-Centers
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
      public const string NodeID = "00000000-0000-0000-0000-000000001450";
      public const string ObjectType = "UMS.Container.Root";

      /// <summary>
      /// Die Dienste des UM-Moduls
      /// </summary>
      public static class Services
      {
        public const string NodeID = "00000000-0000-0000-0000-000000001471";
        public const string ObjectType = "UMS.Services.ObjectType";
      }

      /// <summary>
      /// Das ISDN-Gateway
      /// </summary>
      public static class ISDNGateway
      {
        public const string NodeID = "00000000-0000-0000-0000-000000001459";
        public const string ObjectType = "UMS.ISDNGateway.ObjectType";
      }

      /// <summary>
      /// Die Ablaufverfolgung des UM-Moduls
      /// </summary>
      public static class Trace
      {
        public const string NodeID = "00000000-0000-0000-0000-000000001461";
        public const string ObjectType = "UMS.Trace.ObjectType";
      }

      /// <summary>
      /// Die allgemeinen Einstellungen des UM-Moduls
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
        /// Die Fax-Warteschlange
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
        /// Die SMS-Gateways
        /// </summary>
        public static class Gateways
        {
          public const string NodeID = "00000000-0000-0000-0000-000000001472";
          public const string ObjectType = "UMS.SMS.Gateway.Container";
        }
      }

      /// <summary>
      /// Der Telefonzugang
      /// </summary>
      public static class PhoneAccess
      {
        public const string NodeID = "00000000-0000-0000-0000-000000001453";
        public const string ObjectType = "UMS.PhoneAccess.Root";

        /// <summary>
        /// Die Einstellungen des Telefonzugangs
        /// </summary>
        public static class Common
        {
          public const string NodeID = "00000000-0000-0000-0000-000000001468";
          public const string ObjectType = "UMS.PA.Common.ObjectType";
        }

        /// <summary>
        /// Die Nachrichtenanzeige (Message Waiting)
        /// </summary>
        public static class MessageWaiting
        {
          public const string NodeID = "00000000-0000-0000-0000-000000001469";
          public const string ObjectType = "UMS.PA.MessageWaiting.ObjectType";
        }

        /// <summary>
        /// Die Vermittlungsplätze (Auto Attendants)
        /// </summary>
        public static class AutoAttendants
        {
          public const string NodeID = "00000000-0000-0000-0000-000000001480";
          public const string ObjectType = "UMS.PA.AutoAttendantContainer";
        }

        /// <summary>
        /// Die Abläufe (Workflows)
        /// </summary>
        public static class Workflows
        {
          public const string NodeID = "00000000-0000-0000-0000-000000001481";
          public const string ObjectType = "UMS.PA.WorkflowContainer";
        }
      }
    }

    /// <summary>
    /// Das Protokoll des Servers
    /// </summary>
    public static class Logging
    {
      public const string NodeID = "00000000-0000-0000-0000-000000000252";
      public const string ObjectType = "ContainerLog.ObjectType";

      /// <summary>
      /// Die Protokolle der übrigen Servermodule
      /// </summary>
      public static class OtherContext
      {
        public const string NodeID = CFGTree.Logging.OtherContext.NodeID;
        public const string ObjectType = "Log.Modules";
      }

      /// <summary>
      /// Die Protokolle der TK-Anlagen
      /// </summary>
      public static class PBX
      {
        public const string NodeID = "00000000-0000-0000-0000-000000000285";
        public const string ObjectType = "Log.PBX.Container";
      }
    }
  }
}
