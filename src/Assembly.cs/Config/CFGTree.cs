namespace CALBEREL.Atlas.Config
{
  /// <summary>
  /// Feste Knoten-IDs, Objekttypen und Verzeichnisklassen des Konfigurationsbaums, die der
  /// ResourceExplorer beim Aufbau des Baums und der Verzeichnislisten kennt.
  /// </summary>
  public static class CFGTree
  {
    /// <summary>
    /// Der Knoten der Organisation, unter dem CreateTree die Standorte mit ihren Konfigurationsgruppen einhängt
    /// </summary>
    public static class Branch
    {
      public const string ObjectType = "00000000-0000-0000-0000-000000000201";
    }

    public static class Logging
    {
      /// <summary>
      /// Der Knoten unter dem Protokoll, unter dem CreateTree die Protokolle der übrigen Servermodule einhängt
      /// </summary>
      public static class OtherContext
      {
        public const string NodeID = "00000000-0000-0000-0001-000000000252";
      }
    }

    public static class CFGDefines
    {
      public static class CFGTreeNodeDefines
      {
        /// <summary>
        /// Die Wurzel des Baums (der lokale Server); sie wird immer angezeigt
        /// </summary>
        public const string LocalRootNode = "00000000-0000-0000-0000-000000000000";
      }
    }

    public static class Telephony
    {
      public static class SubContainer
      {
        /// <summary>
        /// Wählparameter im Verzeichnis
        /// </summary>
        public static class DialParameter
        {
          public const string ObjectObjectClass = "calberelAtlasDialParam";
          public const string ObjectType = "DialParam.Object";
        }

        /// <summary>
        /// TK-Anlagen und ihre Leitungen im Verzeichnis
        /// </summary>
        public static class PBX
        {
          public const string ObjectObjectClass = "calberelAtlasPBX";
          public const string ObjectType = "PBX.Object";
          public const string ObjectObjectClassLine = "calberelAtlasPBXLine";
          public const string LineType = "Line.Object";
        }
      }
    }
  }
}
