// Stand-in for the Atlas server: a row of the EF data model's Graph app table (an app registered
// with Microsoft Graph that the server signs in as).
using System;

namespace CALBEREL.Atlas.EfDataModel
{
    public class EfGraphApp
    {
        public Guid Id { get; set; }

        /// <summary>The app's client id at Microsoft.</summary>
        public string AppId { get; set; }

        public string AuthorizationRedirectUrl { get; set; }

        public string ClientSecret { get; set; }

        public string Description { get; set; }

        public string Displayname { get; set; }

        public string Tenant { get; set; }

        public EfGraphApp Clone()
        {
            return (EfGraphApp)MemberwiseClone();
        }
    }
}
