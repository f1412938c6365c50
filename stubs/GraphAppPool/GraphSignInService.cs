// Stand-in for the Atlas server: Microsoft Graph, the sign-in service outside the server. It never reaches the
// network: an app signs in only when the stand-in holds it, i.e. the Graph app table holds an app
// with the same tenant and client id, and the secret is the one stored for it.
using System;
using System.Linq;
using CALBEREL.Atlas.Data;
using CALBEREL.Atlas.EfDataModel;

namespace CALBEREL.Atlas.GraphAppPool
{
    public static class GraphSignInService
    {
        /// <summary>Client-credentials sign-in of an app in a tenant.</summary>
        public static GraphSignInResult SignIn(string a_tenant, string a_clientId, string a_clientSecret)
        {
            string tenant = (a_tenant ?? string.Empty).Trim();
            string clientId = (a_clientId ?? string.Empty).Trim();
            if (tenant.Length == 0 || clientId.Length == 0 || string.IsNullOrEmpty(a_clientSecret))
            {
                return Refused("AADSTS900144: The request body must contain the tenant, the client id and the client secret.");
            }

            EfGraphApp[] inTenant;
            using (EfDbContext context = EfDbContext.Create(ATDataServices.GetDBConnection(ATDataServices.DB_CONNECTION_NAME_MAIN), true))
            {
                inTenant = context.DsGraphApps.Where(a => string.Equals((a.Tenant ?? string.Empty).Trim(), tenant, StringComparison.OrdinalIgnoreCase)).ToArray();
            }

            if (inTenant.Length == 0)
            {
                return Refused(string.Format("AADSTS90002: Tenant '{0}' not found.", tenant));
            }

            EfGraphApp[] withId = inTenant.Where(a => string.Equals((a.AppId ?? string.Empty).Trim(), clientId, StringComparison.OrdinalIgnoreCase)).ToArray();
            if (withId.Length == 0)
            {
                return Refused(string.Format("AADSTS700016: Application with identifier '{0}' was not found in the directory '{1}'.", clientId, tenant));
            }

            EfGraphApp app = withId.FirstOrDefault(a => a.ClientSecret == a_clientSecret);
            if (app == null)
            {
                return Refused(string.Format("AADSTS7000215: Invalid client secret provided for application '{0}'.", clientId));
            }

            return new GraphSignInResult { SignedIn = true, RegisteredRedirectUrl = app.AuthorizationRedirectUrl };
        }

        private static GraphSignInResult Refused(string a_error)
        {
            return new GraphSignInResult { SignedIn = false, Error = a_error };
        }
    }
}
