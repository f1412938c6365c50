using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
   /// <summary>
   /// Parameters of the template part Mobile Control (MXP)
   /// </summary>
   [Serializable]
   public class CFGTemplateMobileControl : CFGTemplateBase
   {
      #region constructors

      /// <param name="a_clientLanguages">Selectable client languages (code, display name)</param>
      /// <param name="a_ucWebSmartphoneURLExample">Example of the UC Web smartphone URL</param>
      public CFGTemplateMobileControl(Dictionary<string, string> a_clientLanguages, string a_ucWebSmartphoneURLExample)
      {
         // A null dictionary becomes empty. The example URL, however, is kept as given and can be
         // null.
         ClientLanguages = a_clientLanguages ?? new Dictionary<string, string>();
         UCWebSmartphoneURLExample = a_ucWebSmartphoneURLExample;
      }

      #endregion constructors

      #region public attributes

      public Dictionary<string, string> ClientLanguages { get; private set; }

      public string UCWebSmartphoneURLExample { get; private set; }

      /// <summary>
      /// Code of the client language, empty for automatic
      /// </summary>
      public string ClientLanguage { get; set; } = string.Empty;

      public int KeepAliveUMTS { get; set; }

      public int KeepAliveWLAN { get; set; }

      public int PopupDelay { get; set; }

      public bool PopupModeExternal { get; set; }

      public bool PopupModeInternal { get; set; }

      public bool PopupModeMobile { get; set; }

      public bool SyncJournal { get; set; }

      /// <summary>
      /// Starts empty rather than null, unlike UCWebSmartphoneURLExample.
      /// </summary>
      public string UCWebSmartphoneURL { get; set; } = string.Empty;

      #endregion public attributes
   }
}
