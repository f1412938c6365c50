// Stand-in for the Atlas server: the answer of the Microsoft Graph stand-in to an app's sign-in.
using System;

namespace CALBEREL.Atlas.GraphAppPool
{
    public class GraphSignInResult
    {
        public bool SignedIn { get; set; }

        /// <summary>Why the sign-in was refused, null when it was not.</summary>
        public string Error { get; set; }

        /// <summary>The redirect URL registered for the app, when it signed in.</summary>
        public string RegisteredRedirectUrl { get; set; }
    }
}
