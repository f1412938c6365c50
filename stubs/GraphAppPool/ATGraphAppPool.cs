// Stand-in for the Atlas server: the pool of Graph apps. The apps are rows of the EF data model's
// Graph app table (in memory); a test signs the app in at the Microsoft Graph stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Data;
using CALBEREL.Atlas.EfDataModel;

namespace CALBEREL.Atlas.GraphAppPool
{
    public class ATGraphAppPool : IGraphAppPool
    {
        private readonly object m_lock = new object();

        public static ATGraphAppPool Instance { get; } = new ATGraphAppPool();

        private ATGraphAppPool()
        {
        }

        public List<EfGraphApp> GetApps()
        {
            using (EfDbContext context = CreateContext())
            {
                return context.DsGraphApps.OrderBy(a => a.Displayname, StringComparer.CurrentCultureIgnoreCase).Select(a => a.Clone()).ToList();
            }
        }

        public EfGraphApp GetApp(Guid a_id)
        {
            using (EfDbContext context = CreateContext())
            {
                return Find(context, a_id).Clone();
            }
        }

        public void AddApp(EfGraphApp a_app)
        {
            Check(a_app);
            lock (m_lock)
            {
                using (EfDbContext context = CreateContext())
                {
                    if (a_app.Id == Guid.Empty)
                    {
                        a_app.Id = Guid.NewGuid();
                    }
                    else if (context.DsGraphApps.EmFind(a_app.Id) != null)
                    {
                        throw new ArgumentException(string.Format("A Graph app with the id '{0}' exists already.", a_app.Id));
                    }

                    context.DsGraphApps.Add(a_app.Clone());
                    context.SaveChanges();
                }
            }
        }

        public void UpdateApp(EfGraphApp a_app)
        {
            Check(a_app);
            lock (m_lock)
            {
                using (EfDbContext context = CreateContext())
                {
                    context.DsGraphApps.Remove(Find(context, a_app.Id));
                    context.DsGraphApps.Add(a_app.Clone());
                    context.SaveChanges();
                }
            }
        }

        public void RemoveApp(Guid a_id)
        {
            lock (m_lock)
            {
                using (EfDbContext context = CreateContext())
                {
                    context.DsGraphApps.Remove(Find(context, a_id));
                    context.SaveChanges();
                }
            }
        }

        /// <summary>Removes the apps that exist among the ids.</summary>
        public void RemoveApps(Guid[] a_ids)
        {
            lock (m_lock)
            {
                using (EfDbContext context = CreateContext())
                {
                    foreach (EfGraphApp stored in context.DsGraphApps.Where(a => (a_ids ?? new Guid[0]).Contains(a.Id)).ToList())
                    {
                        context.DsGraphApps.Remove(stored);
                    }

                    context.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Signs the app in at the Microsoft Graph stand-in. An app that signs in can read the directory (VDir);
        /// calendar sync also needs the authorization redirect URL registered for the app.
        /// </summary>
        public GraphAppEvalutationResult TestGraphAppConfiguration(string a_appId, string a_clientSecret, string a_tenant, string a_authorizationRedirectUrl, string a_displayname)
        {
            var result = new GraphAppEvalutationResult();
            GraphSignInResult signIn = GraphSignInService.SignIn(a_tenant, a_appId, a_clientSecret);
            if (!signIn.SignedIn)
            {
                result.ContainsFatalErrors = true;
                result.Error = string.Format("The Graph app '{0}' could not sign in: {1}", a_displayname, signIn.Error);
                return result;
            }

            result.IsCorrectlyConfiguredForVDir = true;

            Uri redirect;
            if (!Uri.TryCreate(a_authorizationRedirectUrl ?? string.Empty, UriKind.Absolute, out redirect) || (redirect.Scheme != Uri.UriSchemeHttps && redirect.Scheme != Uri.UriSchemeHttp))
            {
                result.Error = string.Format("The authorization redirect URL '{0}' is not an http(s) address; calendar sync is not possible.", a_authorizationRedirectUrl);
            }
            else if (!string.Equals((signIn.RegisteredRedirectUrl ?? string.Empty).Trim(), redirect.OriginalString.Trim(), StringComparison.OrdinalIgnoreCase))
            {
                result.Error = string.Format("AADSTS50011: The redirect URL '{0}' does not match the redirect URL registered for the app; calendar sync is not possible.", a_authorizationRedirectUrl);
            }
            else
            {
                result.IsCorrectlyConfiguredForCalendarSync = true;
            }

            return result;
        }

        private static EfDbContext CreateContext()
        {
            return EfDbContext.Create(ATDataServices.GetDBConnection(ATDataServices.DB_CONNECTION_NAME_MAIN), false);
        }

        /// <summary>The stored app with the id; an exception when there is none.</summary>
        private static EfGraphApp Find(EfDbContext a_context, Guid a_id)
        {
            EfGraphApp stored = a_context.DsGraphApps.EmFind(a_id);
            if (stored == null)
            {
                throw new ArgumentException(string.Format("The Graph app '{0}' does not exist.", a_id));
            }

            return stored;
        }

        private static void Check(EfGraphApp a_app)
        {
            if (a_app == null)
            {
                throw new ArgumentNullException(nameof(a_app));
            }

            if (string.IsNullOrWhiteSpace(a_app.Displayname) || string.IsNullOrWhiteSpace(a_app.AppId) || string.IsNullOrWhiteSpace(a_app.Tenant) || string.IsNullOrEmpty(a_app.ClientSecret))
            {
                throw new ArgumentException("A Graph app needs a display name, an application id, a tenant and a client secret.");
            }
        }
    }
}
