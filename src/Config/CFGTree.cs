namespace CALBEREL.Atlas.Config
{
  /// <summary>
  /// Fixed node IDs, object types and directory classes of the configuration tree that the
  /// ResourceExplorer knows when it builds the tree and the directory lists.
  /// </summary>
  public static class CFGTree
  {
    /// <summary>
    /// The organization node; CreateTree hangs the branches with their config groups below it
    /// </summary>
    public static class Branch
    {
      /// <summary>
      /// Despite its name this value is a node ID; CFGDefines.OrganizationRoot.NodeID is defined as
      /// this constant.
      /// </summary>
      public const string ObjectType = "00000000-0000-0000-0000-000000000201";
    }

    public static class Logging
    {
      /// <summary>
      /// The node below the log; CreateTree hangs the logs of the other server modules below it
      /// </summary>
      public static class OtherContext
      {
        /// <summary>
        /// CFGDefines.Logging.OtherContext.NodeID refers to this constant, so a change here moves
        /// both.
        /// </summary>
        public const string NodeID = "00000000-0000-0000-0001-000000000252";
      }
    }

    /// <summary>
    /// Inside CFGTree the name CFGDefines resolves to this nested class, not to the outer
    /// CFGDefines class.
    /// </summary>
    public static class CFGDefines
    {
      /// <summary>
      /// LocalRootNode repeats CFGDefines.ServerRoot.NodeID as its own literal; keep both equal.
      /// </summary>
      public static class CFGTreeNodeDefines
      {
        /// <summary>
        /// The root of the tree (the local server); it is always shown
        /// </summary>
        public const string LocalRootNode = "00000000-0000-0000-0000-000000000000";
      }
    }

    public static class Telephony
    {
      public static class SubContainer
      {
        /// <summary>
        /// Dial parameters in the directory
        /// </summary>
        public static class DialParameter
        {
          /// <summary>
          /// ObjectObjectClass is the directory class and ObjectType is the tree type; the two
          /// belong together.
          /// </summary>
          public const string ObjectObjectClass = "calberelAtlasDialParam";
          public const string ObjectType = "DialParam.Object";
        }

        /// <summary>
        /// PBXs and their lines in the directory
        /// </summary>
        public static class PBX
        {
          public const string ObjectObjectClass = "calberelAtlasPBX";
          public const string ObjectType = "PBX.Object";
          /// <summary>
          /// Lines share the PBX container but have their own directory class and tree type.
          /// </summary>
          public const string ObjectObjectClassLine = "calberelAtlasPBXLine";
          public const string LineType = "Line.Object";
        }
      }
    }
  }
}
