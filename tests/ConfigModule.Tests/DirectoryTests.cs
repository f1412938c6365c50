/*
 * Runs the config module's Active Directory calls against an LDAP directory that the nested
 * Directory fixture starts once for this test class. The fixture finds its script by walking up
 * from the test binaries. It starts the directory on the port taken from the same
 * ATADServices.Server setting that Server is built from. Each test calls ModuleHost.Explorer or
 * runs a Generic action and compares the results against the fixed entries named by the constants,
 * so the expectations hold only for that directory's contents. The last test also creates a user
 * in a new branch and reads the stored account back through UserTests.Properties.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CALBEREL.Atlas;
using CALBEREL.Atlas.AD;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Config.AD;
using CALBEREL.Atlas.Visualization.Config.User;
using Xunit;
using ResX = CALBEREL.Atlas.Config.Base.ResX;

namespace ConfigModule.Tests
{
    /// <summary>The Active Directory calls against the directory of stubs/AD, which the fixture runs.</summary>
    public class DirectoryTests : IClassFixture<DirectoryTests.Directory>
    {
        /// <summary>
        /// Bind name and password of the directory's administrator, for calls that need explicit
        /// LDAP credentials.
        /// </summary>
        private const string Admin = "cn=admin,dc=atlas,dc=test", AdminPassword = "Atlas#2026";
        /// <summary>
        /// Anna sits in the Berlin OU below Sales, Bernd directly in Sales and Clara in Support;
        /// the tree and subtree tests rely on these positions.
        /// </summary>
        private const string Anna = "cn=Anna Berger,ou=Berlin,ou=Sales,dc=atlas,dc=test", Bernd = "cn=Bernd Kaiser,ou=Sales,dc=atlas,dc=test", Clara = "cn=Clara Vogel,ou=Support,dc=atlas,dc=test";
        /// <summary>
        /// String form of the empty ATGuid, passed as both object IDs of the Generic action runs.
        /// </summary>
        private static readonly string Empty = ATGuid.EmptyGuid().ToString();
        /// <summary>
        /// LDAP URL prefix ending in a slash so that a DN can be appended directly; the fixture
        /// strips the slash again to find the port.
        /// </summary>
        private static readonly string Server = "LDAP://" + ConfigurationManager.AppSettings["ATADServices.Server"] + "/";

        /// <summary>slapd with the files of stubs/AD on the port of the setting ATADServices.Server, stopped by its pid.</summary>
        public sealed class Directory : IDisposable
        {
            private readonly string m_script, m_folder;

            public Directory()
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                // Walks up one directory per pass from the test binaries until a folder holds
                // stubs/AD/slapd.sh.
                while (!File.Exists(Path.Combine(dir, "stubs", "AD", "slapd.sh")))
                {
                    // A trailing separator is trimmed first; otherwise GetDirectoryName would
                    // return the same directory and the loop would not climb.
                    dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
                }

                m_script = Path.Combine(dir, "stubs", "AD", "slapd.sh");
                m_folder = Script("start " + Server.TrimEnd('/').Split(':').Last()).Split(' ')[1];
            }

            /// <summary>
            /// Stops the directory by the folder that start reported; xUnit calls this after all
            /// tests of the class.
            /// </summary>
            public void Dispose() => Script("stop " + m_folder);

            /// <summary>
            /// Runs slapd.sh through bash and returns its trimmed standard output. All output is
            /// read before WaitForExit, so a full pipe cannot hold the child. A nonzero exit code
            /// fails the test and names the arguments.
            /// </summary>
            private string Script(string a_args)
            {
                using (Process process = Process.Start(new ProcessStartInfo("bash", m_script + " " + a_args) { UseShellExecute = false, RedirectStandardOutput = true }))
                {
                    string output = process.StandardOutput.ReadToEnd().Trim();
                    process.WaitForExit();
                    Assert.True(process.ExitCode == 0, "slapd.sh " + a_args);
                    return output;
                }
            }
        }

        [Fact]
        public void AccessNeedsTheRightPasswordAndReadPermissionAPresentDN()
        {
            // LocalDomain with the path * and no credentials counts as OK.
            Assert.Equal("OK", ModuleHost.Explorer.CheckAccessAD("*", ATADAccessTypes.LocalDomain, string.Empty, string.Empty, string.Empty));
            Assert.Equal("OK", ModuleHost.Explorer.CheckAccessAD(Server + "dc=atlas,dc=test", ATADAccessTypes.LDAP, string.Empty, Admin, AdminPassword));
            // A wrong password yields the LDAP error text as the result instead of an exception.
            Assert.Equal("Invalid Credentials", ModuleHost.Explorer.CheckAccessAD(Server + "dc=atlas,dc=test", ATADAccessTypes.LDAP, string.Empty, Admin, "wrong"));
            Assert.Equal("Connect Error", ModuleHost.Explorer.CheckAccessAD("*", ATADAccessTypes.DomainRemote, "127.0.0.1:1", Admin, AdminPassword));

            // Bernd binds with his own password and can read Sales, while an OU that does not
            // exist gives false even for the administrator.
            Assert.True(ModuleHost.Explorer.CheckReadPermissionsAD(Server + "ou=Sales,dc=atlas,dc=test", ATADAccessTypes.LDAP, string.Empty, Bernd, "Secret#2026"));
            Assert.False(ModuleHost.Explorer.CheckReadPermissionsAD(Server + "ou=Missing,dc=atlas,dc=test", ATADAccessTypes.LDAP, string.Empty, Admin, AdminPassword));
        }

        [Fact]
        public void TreeBelowAnOuHoldsItsSubOusAsParentsAndItsUsersAsChildren()
        {
            // The own domain's root, addressed with *, has its top component dc=atlas as its only
            // parent entry.
            CFGADDirectoryEntry root = ModuleHost.Explorer.ResolveRootDirectoryAsTreeAD("*", true, true, false, ATADAccessTypes.LocalDomain, string.Empty, string.Empty, string.Empty);
            Assert.Equal(new[] { "dc=atlas" }, root.Parents.Select(p => p.Name));

            // Below Sales the sub-OU Berlin is the only parent, and Bernd is the only direct
            // child; Anna, who is inside Berlin, is not listed here.
            CFGADDirectoryEntry sales = ModuleHost.Explorer.ResolveRootDirectoryAsTreeAD(Server + "ou=Sales,dc=atlas,dc=test", true, true, false, ATADAccessTypes.LDAP, string.Empty, Admin, AdminPassword);
            Assert.Equal(new[] { "ou=Berlin" }, sales.Parents.Select(p => p.Name));
            Assert.Equal(new[] { "cn=Bernd Kaiser" }, sales.Children.Select(c => c.Name));
        }

        [Fact]
        public void SearchQueryFindsTheFilteredObjectsAndSecurityGroupItsMembers()
        {
            const string users = "(&(objectCategory=person)(objectClass=user))";
            // The bool argument switches subtree search on: with it Anna in Berlin is found too,
            // without it only Bernd directly in Sales.
            Assert.Equal(new[] { Anna, Bernd }, ModuleHost.Explorer.CheckSearchQueryAD(Server + "ou=Sales,dc=atlas,dc=test", users, true, Admin, AdminPassword));
            Assert.Equal(new[] { Bernd }, ModuleHost.Explorer.CheckSearchQueryAD(Server + "ou=Sales,dc=atlas,dc=test", users, false, Admin, AdminPassword));
            // without a server the own domain's directory, read with the host's account
            Assert.Equal(new[] { Clara }, ModuleHost.Explorer.CheckSearchQueryAD("dc=atlas,dc=test", "(sAMAccountName=cv*)", true, string.Empty, string.Empty));

            // Group members come back as full DNs, here Anna and Clara.
            Assert.Equal(new[] { Anna, Clara }, ModuleHost.Explorer.CheckSecurityGroupAD("cn=Phone Users,cn=Users,dc=atlas,dc=test", string.Empty, string.Empty));
            // A group that does not exist throws, and the LDAP error text becomes the exception
            // message.
            Assert.Equal("No Such Object", Assert.ThrowsAny<Exception>(() => ModuleHost.Explorer.CheckSecurityGroupAD("cn=Missing,cn=Users,dc=atlas,dc=test", Admin, AdminPassword)).Message);
        }

        [Fact]
        public void ImportableUsersAreTheOwnDomainsUsers()
        {
            // The count depends on the fixed directory contents, so adding a user there changes
            // the expected 3.
            Assert.Equal(3, ModuleHost.Explorer.GetNoOfImportableUsers());
        }

        [Fact]
        public void ResolveWindowsSidKnowsTheDirectorysAndTheWellKnownAccountsOnlyAndANewUserKeepsIt()
        {
            // A user principal name and a lower-case builtin name both resolve to the DOMAIN\name
            // form with the directory's casing.
            Assert.Equal("ATLAS\\aberger", Resolve("aberger@atlas.test"));
            Assert.Equal("BUILTIN\\Administrators", Resolve("builtin\\administrators"));
            // A name unknown to the directory, a bare SID string and a domain other than the
            // directory's own are each refused with the error message that names the input.
            foreach (string unknown in new[] { "nobody", "S-1-5-32-544", "OTHER\\aberger" })
            {
                Assert.Equal(ResX.Ids_ErrNoValidWindowsSid(unknown), ModuleHost.Error(ModuleHost.Run("ActionManager.Generic", "User.ObjectType", "Generic.ActionIdResolveWindowsSid", Empty, Empty, new CFGResolveWindowsSidParm { WindowsSid = unknown })));
            }

            string branch = ModuleHost.Unique();
            ModuleHost.NewBranch(branch);
            string group = ModuleHost.FromPath(branch);
            // The user is saved with only the bare account name; the read-back holds the
            // domain-qualified name and the account's SID, so the save resolves the account.
            CFGUser read = UserTests.Properties(ModuleHost.NewUser(group, "Tests", u => u.WindowsAccountName = "cvogel"));
            Assert.Equal("ATLAS\\cvogel", read.WindowsAccountName);
            Assert.Equal("S-1-5-21-1004336348-1177238915-682003330-1106", read.WindowsAccountSid);
        }

        /// <summary>
        /// Runs the resolve action with the name in WindowsSid and returns that same field from the
        /// result's parameter, where the action puts the resolved account name.
        /// </summary>
        private static string Resolve(string a_name)
        {
            var param = ModuleHost.Parameter<CFGResolveWindowsSidParm>("ActionManager.Generic", "Generic.ActionIdResolveWindowsSid", Empty, Empty);
            param.WindowsSid = a_name;
            return ((CFGResolveWindowsSidParm)ModuleHost.Ok(ModuleHost.Run("ActionManager.Generic", "User.ObjectType", "Generic.ActionIdResolveWindowsSid", Empty, Empty, param)).Param).WindowsSid;
        }
    }
}
