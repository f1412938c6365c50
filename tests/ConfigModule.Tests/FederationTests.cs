/*
 * Exercises the federation settings through ModuleHost. Each test loads the settings parameter,
 * changes it, runs the save action with an ActionType and loads again to see what the server kept.
 * Load, Save and State all address the same manager and pass the empty ATGuid as both container
 * and object id, so they read and write one shared settings record. A change one test saves is
 * what the next Load in any later test starts from.
 */
using System;
using System.Linq;
using System.Net;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config.Federation;
using Xunit;

namespace ConfigModule.Tests
{
    public class FederationTests
    {
        private const string Federation = "ActionManager.Federation";
        private const string Settings = "Action.ActionFederationSettings";
        /// <summary>
        /// String form of ATGuid.EmptyGuid(). Every call in this class passes it as both the
        /// container id and the object id.
        /// </summary>
        private static readonly string Empty = CALBEREL.Atlas.ATGuid.EmptyGuid().ToString();

        [Fact]
        public void FederationSettingsSavedAreReadBackWithTheirPeers()
        {
            CFGFederationSettings param = Load();
            // The freshly loaded parameter must already list this machine's host name among its
            // local addresses, compared case-insensitively, before anything is saved.
            Assert.Contains(Dns.GetHostName(), param.LocalhostAddressList, StringComparer.OrdinalIgnoreCase);
            string peer = NewPeerName();
            // Every save in this class sets ActionType 1 first, so that Save stores the values
            // rather than running some other action.
            param.ActionType = 1;
            param.LocalhostPort = 5270;
            // Inverting whatever value the previous test left lets the later comparison prove that
            // a write really happened.
            param.OpenFederationActivation = !param.OpenFederationActivation;
            param.StaticRouteActivation = true;
            param.RemoteAddressList.Add(new CFGEndPoint { RemoteHostName = peer, RemoteHostAddress = "198.51.100.7", RemoteHostPort = 5269, RemoteHostProtocol = "TLS" });
            ModuleHost.Ok(Save(param));

            CFGFederationSettings read = Load();
            Assert.Equal(5270, read.LocalhostPort);
            Assert.Equal(param.OpenFederationActivation, read.OpenFederationActivation);
            Assert.True(read.StaticRouteActivation);
            // Single fails if the peer is missing or stored twice. NewPeerName gives each run its
            // own host name, so peers left by earlier runs cannot match.
            CFGEndPoint saved = read.RemoteAddressList.Single(e => e.RemoteHostName == peer);
            // Address and port are compared as one array, so a failure reports both values
            // together.
            Assert.Equal(new object[] { "198.51.100.7", 5269 }, new object[] { saved.RemoteHostAddress, saved.RemoteHostPort });

            // a removed peer is gone after the next save
            read.ActionType = 1;
            // This changes only the loaded list. The deletion reaches the server through the
            // following Save, and a fresh Load confirms it.
            read.RemoteAddressList.Remove(read.RemoteAddressList.Single(e => e.RemoteHostName == peer));
            ModuleHost.Ok(Save(read));
            Assert.DoesNotContain(Load().RemoteAddressList, e => e.RemoteHostName == peer);
        }

        [Fact]
        public void FederationCertificateCheckRefusesAnInvalidCertificateAndSavesNothing()
        {
            // ActionType 4 only checks the chosen certificate
            CFGFederationSettings check = Load();
            check.ActionType = 4;
            check.CertificateThumbprint = "00112233445566778899AABBCCDDEEFF00112233";
            // Error expects the certificate check to fail. The following Load shows that the
            // refused thumbprint was not stored either.
            ModuleHost.Error(Save(check));
            Assert.NotEqual(check.CertificateThumbprint, Load().CertificateThumbprint);
        }

        [Fact]
        public void FederationModuleStateFollowsTheActivationAndShowsInTheServerWarnings()
        {
            CFGFederationSettings param = Load();
            param.ActionType = 1;
            param.FederationActivation = false;
            ModuleHost.Ok(Save(param));
            // Item1 of the state tuple is 0 while federation is off. Item1 is 2, with the reason
            // in Item3, when it is on without a certificate.
            Assert.Equal(0, State().Item1);
            Assert.DoesNotContain(Warnings(), w => w.StartsWith("Federation:"));

            // activated without a certificate the module cannot run, and the server warns of it
            param = Load();
            param.ActionType = 1;
            param.FederationActivation = true;
            param.CertificateThumbprint = string.Empty;
            ModuleHost.Ok(Save(param));
            Tuple<int, string, string> state = State();
            Assert.Equal(2, state.Item1);
            Assert.Contains("No certificate is chosen.", state.Item3);
            // Server warnings come from ServerTests.Info. The federation ones start with
            // "Federation:" and repeat the module state text.
            Assert.Contains(Warnings(), w => w.StartsWith("Federation:") && w.Contains("No certificate is chosen."));
        }

        private static CFGFederationSettings Load() => ModuleHost.Parameter<CFGFederationSettings>(Federation, Settings, Empty, Empty);

        /// <summary>
        /// Reads a second parameter id, Action.ActionFederationModuleState, through the same
        /// CFGFederationSettings type and keeps only its State tuple.
        /// </summary>
        private static Tuple<int, string, string> State() => ModuleHost.Parameter<CFGFederationSettings>(Federation, "Action.ActionFederationModuleState", Empty, Empty).State;

        private static System.Collections.Generic.List<string> Warnings() => ServerTests.Info().HealthManagerWarnings;

        /// <summary>
        /// Runs the settings action on Federation.ObjectType. What the server does depends on the
        /// ActionType set in the parameter.
        /// </summary>
        private static IATVisualActionResult Save(CFGFederationSettings a_param) => ModuleHost.Run(Federation, "Federation.ObjectType", Settings, Empty, Empty, a_param);

        /// <summary>
        /// Lower-cased unique label under the example.test domain, so that peer names never clash
        /// between runs.
        /// </summary>
        private static string NewPeerName() => ModuleHost.Unique().ToLowerInvariant() + ".example.test";
    }
}
