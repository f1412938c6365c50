// Stand-in for the Atlas server: the user language manager (the languages the clients offer and the language templates).
using System.Collections.Generic;

namespace CALBEREL.Atlas.User.Language
{
    public interface IATUserLanguageManager
    {
        /// <summary>The languages the server supports: two-letter code and display name.</summary>
        Dictionary<string, string> GetSupportedLanguages();

        /// <summary>The language template; a new one with the default language when none is saved yet.</summary>
        ATLanguageTemplate GetLanguageTemplate(ATGuid a_templateGuid);

        void SaveLanguageTemplate(ATGuid a_templateGuid, ATLanguageTemplate a_template);

        /// <summary>The two-letter code of the user's language: the user's own, else that of its config group.</summary>
        string GetUserLanguage(ATGuid a_userGuid);

        /// <summary>The users' default language; empty while none is set.</summary>
        string GetDefaultLanguage();

        void SetDefaultLanguage(string a_language);

        /// <summary>Sets the language of the user (or of the administrator who is no user).</summary>
        void ChangeUserLanguage(ATGuid a_userGuid, string a_language);
    }
}
