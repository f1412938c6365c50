// Stand-in for the Atlas server: the pool of apps registered with Microsoft Graph that the server signs in as.
using System;
using System.Collections.Generic;
using CALBEREL.Atlas.EfDataModel;

namespace CALBEREL.Atlas.GraphAppPool
{
    public interface IGraphAppPool
    {
        List<EfGraphApp> GetApps();

        /// <summary>The app, null when there is none with the id.</summary>
        EfGraphApp GetApp(Guid a_id);

        void AddApp(EfGraphApp a_app);

        void UpdateApp(EfGraphApp a_app);

        void RemoveApp(Guid a_id);

        void RemoveApps(Guid[] a_ids);

        /// <summary>Signs the app in at Microsoft Graph and reports what it may be used for.</summary>
        GraphAppEvalutationResult TestGraphAppConfiguration(string a_appId, string a_clientSecret, string a_tenant, string a_authorizationRedirectUrl, string a_displayname);
    }
}
