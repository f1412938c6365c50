// Stand-in for the Atlas server: a certificate of this machine's certificate store, as the
// federation settings offer it for the federation module's TLS connections.
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace CALBEREL.Atlas.Federation
{
    [Serializable]
    public class ATCertificate
    {
        public ATCertificate(string a_expirationDate, string a_friendlyName, string a_issuer, string a_subject, string a_thumbprint, X509ExtensionCollection a_extensions)
        {
            ExpirationDate = a_expirationDate;
            FriendlyName = a_friendlyName;
            Issuer = a_issuer;
            Subject = a_subject;
            Thumbprint = a_thumbprint;
            Extensions = new List<string>();
            if (a_extensions != null)
            {
                foreach (X509Extension extension in a_extensions)
                {
                    string name = extension.Oid == null ? string.Empty : (extension.Oid.FriendlyName ?? extension.Oid.Value);
                    Extensions.Add(name + ": " + extension.Format(false));
                }
            }
        }

        public string ExpirationDate { get; private set; }

        public string FriendlyName { get; private set; }

        public string Issuer { get; private set; }

        public string Subject { get; private set; }

        public string Thumbprint { get; private set; }

        /// <summary>The certificate's extensions, each as "name: value".</summary>
        public List<string> Extensions { get; private set; }

        public override string ToString() => string.Format("{0} ({1})", string.IsNullOrEmpty(FriendlyName) ? Subject : FriendlyName, Thumbprint);
    }
}
