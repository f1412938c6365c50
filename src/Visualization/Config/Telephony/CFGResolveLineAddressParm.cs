using System;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
  /// <summary>
  /// Parameter zum Auflösen einer Rufnummer in die Leitung der TK-Anlage: die Rufnummer (und der Benutzer),
  /// danach die gefundene Leitung
  /// </summary>
  [Serializable]
  public class CFGResolveLineAddressParm : ATVisualParamObject
  {
    /// <summary>
    /// Request form before the lookup: the resolved strings start empty and LineGuid starts as the
    /// empty GUID.
    /// </summary>
    public CFGResolveLineAddressParm(string a_lineAddress, ATGuid a_userGuid)
      : this(a_lineAddress, a_userGuid, string.Empty, string.Empty, ATGuid.EmptyGuid())
    {
    }

    /// <summary>
    /// Null GUIDs become the empty GUID, so UserGuid and LineGuid are not null after construction;
    /// the strings are kept as given, null included.
    /// </summary>
    public CFGResolveLineAddressParm(string a_lineAddress, ATGuid a_userGuid, string a_resolvedLineAddress, string a_resolvedLineName, ATGuid a_lineGuid)
    {
      LineAddress = a_lineAddress;
      UserGuid = a_userGuid ?? ATGuid.EmptyGuid();
      ResolvedLineAddress = a_resolvedLineAddress;
      ResolvedLineName = a_resolvedLineName;
      LineGuid = a_lineGuid ?? ATGuid.EmptyGuid();
    }

    /// <summary>
    /// Die eingegebene Rufnummer
    /// </summary>
    public string LineAddress { get; set; }

    /// <summary>
    /// Der Benutzer (die leere GUID für einen neuen Benutzer)
    /// </summary>
    public ATGuid UserGuid { get; set; }

    /// <summary>
    /// Die Rufnummer der gefundenen Leitung
    /// </summary>
    public string ResolvedLineAddress { get; set; }

    public string ResolvedLineName { get; set; }

    /// <summary>
    /// Die GUID der gefundenen Leitung
    /// </summary>
    public ATGuid LineGuid { get; set; }
  }
}
