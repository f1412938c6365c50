// Stand-in for the Atlas server: the presence configuration manager's template part.
using System.Collections;

namespace CALBEREL.Atlas.UserPresence
{
    public partial interface IAUPConfigManager
    {
        /// <summary>A new presence template with the default profiles and settings (not saved yet).</summary>
        AUPUserPresenceTemplateSerial CreateTemplate();

        /// <summary>The presence templates (AUPUserPresenceTemplateSerial) with the GUID given, or all when none is given.</summary>
        ArrayList QueryTemplates(AUPTemplateQueryParam a_queryParam, string a_value);

        void SaveTemplate(AUPUserPresenceTemplateSerial a_template);

        void DeleteTemplate(ATGuid a_templateGuid);
    }
}
