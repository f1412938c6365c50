/*
 * Drives the licence manager actions through ModuleHost.Run and ModuleHost.Parameter, always with
 * the Manager constant. After each refused or harmless action, the package container listing is
 * read to show that nothing was installed. The contingent tests create a branch, and sometimes a
 * user in it, with ModuleHost.NewBranch and NewUser. They then find that branch's row in the
 * contingent DataSet by its id. ProductList and Contingents wrap the two parameter reads used by
 * several tests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config.License;
using Xunit;
using ResX = CALBEREL.Atlas.Config.Base.ResX;

namespace ConfigModule.Tests
{
    /// <summary>
    /// The licences ("ActionManager.License") and the licence listings. The stand-in's server holds no
    /// valid licence: every package is refused, and every user waits for a licence.
    /// </summary>
    public class LicenseTests
    {
        private const string Manager = "ActionManager.License";
        /// <summary>
        /// Container id used by the add, check, remove and online licensing actions and by the
        /// package listing.
        /// </summary>
        private const string PackagesId = "00000000-0000-0000-0000-000000000256";
        private const string PackagesType = "Licenses.Container.LicensePackage";
        private const string UserInfoType = "Licenses.Container.LicenseInfoUser";
        private const string LineInfoType = "Licenses.Container.LicenseInfoLine";

        [Fact]
        public void ProductListHoldsTheUserOrTheLineProductsBehindTheEmptyEntry()
        {
            // ProductList always runs on UserInfoType. The container type whose products are
            // wanted travels in the parameter instead.
            ICollection user = ProductList(new ATVisualParamString(UserInfoType));
            ICollection line = ProductList(new ATVisualParamString(LineInfoType));

            Assert.Contains("Atlas Collaboration", user.Cast<object>());
            Assert.DoesNotContain("Atlas TAPI Line", user.Cast<object>());
            // Ordering by ToString makes the check independent of the order the server returns.
            // The line list holds only the "no product" filter entry and the TAPI line product.
            Assert.Equal(new object[] { ResX.Ids_FilterNoForLicenseProducts, "Atlas TAPI Line" }, line.Cast<object>().OrderBy(v => v.ToString()));
            // The package container type yields only the "no product" entry, and a null parameter
            // yields an empty collection.
            Assert.Equal(new object[] { ResX.Ids_FilterNoForLicenseProducts }, ProductList(new ATVisualParamString("Licenses.Container.LicensePackage")).Cast<object>());
            Assert.Empty(ProductList(null));
        }

        [Fact]
        public void AddedLicensePackageIsRefusedAndNoPackageIsListed()
        {
            var package = ModuleHost.Parameter<CFGLicensePackageParm>(Manager, "Action.License.AddPackage", PackagesId, string.Empty);
            // The AddPackage default parameter arrives with the server's hardware id filled in.
            // The test only adds a file name and XML content.
            Assert.False(string.IsNullOrEmpty(package.HardwareID));
            package.FileName = ModuleHost.Unique() + ".lic";
            package.LicenseXmlStream = "<LicensePackage Number=\"4711\"/>";

            string error = ModuleHost.Error(ModuleHost.Run(Manager, PackagesType, "Action.License.AddPackage", PackagesId, string.Empty, package));
            Assert.Contains(package.FileName, error);
            // The refusal names both the file and the hardware id it was checked against.
            Assert.Contains("not valid for this server (hardware id " + package.HardwareID + ")", error);

            package.LicenseXmlStream = " ";
            Assert.Contains("is empty", ModuleHost.Error(ModuleHost.Run(Manager, PackagesType, "Action.License.AddPackage", PackagesId, string.Empty, package)));
            // Neither refused add left a package in the listing.
            Assert.Empty(ModuleHost.Listing(PackagesId, PackagesType));
        }

        [Fact]
        public void CheckedLicensePackageIsRefusedWithoutResult()
        {
            // Built directly with a null argument, carrying a file name and a few bytes of
            // content, without a server default.
            var package = new CFGLicensePackageParm(null) { LicenseFileName = ModuleHost.Unique() + ".lic", LicenseFileBytes = new byte[] { 0x3C, 0x4C, 0x3E } };

            string error = ModuleHost.Error(ModuleHost.Run(Manager, PackagesType, "Action.License.CheckPackage", PackagesId, string.Empty, package));
            Assert.Contains(package.LicenseFileName + "\" is not valid for this server", error);
            // The refused check leaves CheckResult on the local parameter null.
            Assert.Null(package.CheckResult);

            package.LicenseFileBytes = new byte[0];
            // A zero-length byte array is reported as empty.
            Assert.Contains("is empty", ModuleHost.Error(ModuleHost.Run(Manager, PackagesType, "Action.License.CheckPackage", PackagesId, string.Empty, package)));
        }

        [Fact]
        public void RemovingTheLicensePackageIsRefusedWhenNoneIsInstalled()
        {
            // The object type is Licenses.LicensePackage and the object id is a random Guid. The
            // exact error text is checked.
            string error = ModuleHost.Error(ModuleHost.Run(Manager, "Licenses.LicensePackage", "Action.License.RemovePackage", PackagesId, Guid.NewGuid().ToString(), null));

            Assert.Equal("No license package is installed on this server.", error);
            Assert.Empty(ModuleHost.Listing(PackagesId, PackagesType));
        }

        [Fact]
        public void LicenseContingentsAreSwitchedOnAndOffAndShowTheBranchesUsersWaiting()
        {
            string branchName = ModuleHost.Unique(), branchId = ModuleHost.NewBranch(branchName);
            ModuleHost.NewUser(branchId, "Tests");

            CFGLicenseContingentsParam contingents = Contingents();
            // Rows.Find needs the table's primary key, so the branch id is that key. Find returns
            // the row created for the new branch.
            DataRow row = contingents.ContingentConfiguration.Tables[0].Rows.Find(branchId);
            Assert.Equal(ResX.Ids_BranchConfigGroup_User(branchName), row["BranchName"]);
            // ProductCode_0 holds an index into Products. The _0 suffix marks the first product
            // column of the row.
            Assert.Equal("Atlas Collaboration", contingents.Products[(int)row["ProductCode_0"]]);
            // The one user created in the branch counts as waiting for a licence.
            Assert.Equal(1, row["UserWaitingForLicenseCount_0"]);

            contingents.IsEnabled = true;
            // Saving uses the root object type with empty container and object ids, and the same
            // action id that loads the settings.
            ModuleHost.Ok(ModuleHost.Run(Manager, "Licenses.Container.Root", "Action.LicenseContingents.Settings", string.Empty, string.Empty, contingents));
            Assert.True(Contingents().IsEnabled);

            // A fresh load before switching off makes this save start from what the server kept,
            // not from the earlier local object.
            CFGLicenseContingentsParam off = Contingents();
            off.IsEnabled = false;
            ModuleHost.Ok(ModuleHost.Run(Manager, "Licenses.Container.Root", "Action.LicenseContingents.Settings", string.Empty, string.Empty, off));
            Assert.False(Contingents().IsEnabled);
        }

        [Fact]
        public void LicenseContingentBeyondThePackageIsRefused()
        {
            string branchId = ModuleHost.NewBranch(ModuleHost.Unique());
            CFGLicenseContingentsParam contingents = Contingents();
            bool enabledBefore = contingents.IsEnabled;
            // Asks for 2 licences in the branch's first product column, which is more than the
            // package holds.
            contingents.ContingentConfiguration.Tables[0].Rows.Find(branchId)["ConfiguredLicenseCount_0"] = 2;
            contingents.IsEnabled = true;

            string error = ModuleHost.Error(ModuleHost.Run(Manager, "Licenses.Container.Root", "Action.LicenseContingents.Settings", string.Empty, string.Empty, contingents));

            // The message gives both the configured count and what the package holds, here 2
            // against 0.
            Assert.Equal("The license contingents hand out 2 licenses of Atlas Collaboration, but the license package holds 0.", error);
            // The refusal leaves IsEnabled as it was before, so nothing of the rejected settings
            // was stored.
            Assert.Equal(enabledBefore, Contingents().IsEnabled);
        }

        [Fact]
        public void LicensesValidInformationTellsThatNoValidLicenseIsInstalled()
        {
            var info = ModuleHost.Parameter<CFGLicensesValidInformationParam>(Manager, "Action.License.GetLicensesValidInformation", string.Empty, string.Empty);

            // With no valid package the validity is int.MaxValue and the information table has no
            // rows.
            Assert.Equal(int.MaxValue, info.Validity);
            Assert.Empty(info.ValidInformation.Tables[0].Rows);
            // Either the English or the German text is accepted, depending on the server's
            // language.
            Assert.Contains(info.InfoText, new[] { "No valid license package is installed on this server.", "Auf diesem Server ist kein gültiges Lizenzpaket installiert." });
            Assert.False(string.IsNullOrEmpty(info.WarningText));
            Assert.Equal(CALBEREL.Atlas.License.Up2DateOptions.NoAssurance, info.Up2DateValidity);
            Assert.Null(info.Up2DateDate);
        }

        [Fact]
        public void BranchWhoseUsersWaitForALicenseIsListedWithLicenseErrors()
        {
            string branchName = ModuleHost.Unique(), withUser = ModuleHost.NewBranch(branchName), withoutUser = ModuleHost.NewBranch(ModuleHost.Unique());
            ModuleHost.NewUser(withUser, "Tests");

            // Both actions must fill ConfigGroupIdsWithLicenseErrors the same way.
            foreach (string actionId in new[] { "Action.License.GetConfigGroupIdsWithLicenseErrors", "Action.License.GetLicensesValidInformation" })
            {
                // Keys are turned into strings so they can be compared with the branch ids that
                // NewBranch returns.
                Dictionary<string, string> errors = ModuleHost.Parameter<CFGLicensesValidInformationParam>(Manager, actionId, string.Empty, string.Empty)
                    .ConfigGroupIdsWithLicenseErrors.ToDictionary(e => e.Key.ToString(), e => e.Value);
                Assert.Contains(branchName, errors[withUser]);
                // The action id is the assertion message, so a failure shows which action listed
                // the branch without users.
                Assert.False(errors.ContainsKey(withoutUser), actionId);
            }
        }

        [Fact]
        public void OnlineLicensingHandsOutTheHardwareIdAndInstallsNothing()
        {
            var olive = ModuleHost.Parameter<CFGLicenseOlive>(Manager, "Action.License.Olive", PackagesId, string.Empty);

            // Online licensing offers the same hardware id as the AddPackage default parameter.
            Assert.Equal(ModuleHost.Parameter<CFGLicensePackageParm>(Manager, "Action.License.AddPackage", PackagesId, string.Empty).HardwareID, olive.HardwareID);
            Assert.False(string.IsNullOrEmpty(olive.HardwareID));
            // Running the online licensing action succeeds but adds no package.
            ModuleHost.Ok(ModuleHost.Run(Manager, PackagesType, "Action.License.Olive", PackagesId, string.Empty, olive));
            Assert.Empty(ModuleHost.Listing(PackagesId, PackagesType));
        }

        [Fact]
        public void UserAndLineLicenseListingsAreTypedAndHoldNoLicenseEvenFiltered()
        {
            // Pairs each licence listing container id with its object type, one pair for users and
            // one for lines.
            foreach (var listing in new[] { Tuple.Create("00000000-0000-0000-0000-000000000258", UserInfoType), Tuple.Create("00000000-0000-0000-0000-00000000025A", LineInfoType) })
            {
                // Builds a product filter for the listing's type and clears its LicenseOwner
                // element.
                IATVisualFilter filter = ModuleHost.Filter(listing.Item2, "ProductGuid", "00000000-0000-0000-0001-000000000000");
                filter.GetFilterElement("LicenseOwner").FilterValue = string.Empty;

                // Each listing is fetched once without a filter and once with it.
                foreach (IATVisualFilter used in new[] { null, filter })
                {
                    // Reads the listing straight from the Explorer. The container's ObjectType
                    // must match the requested type, and it must hold no resources either way.
                    var container = (ATVisualResourceContainer)ModuleHost.Explorer.GetContextList(listing.Item1, listing.Item2, false, ATVisualResourceTypes.Resource, true, used);
                    Assert.Equal(listing.Item2, container.ObjectType);
                    Assert.Empty(container.GetResources().Cast<IATVisualObject>());
                }
            }
        }

        private static ICollection ProductList(IATVisualParamObject a_containerType)
        {
            // Ok fails the test if the action fails. The result's Param is the product list, and
            // only the values of its Products are returned.
            IATVisualActionResult result = ModuleHost.Ok(ModuleHost.Run(Manager, UserInfoType, "Action.License.ProductList", string.Empty, string.Empty, a_containerType));
            return ((CFGLicenseProductListParam)result.Param).Products.Values;
        }

        private static CFGLicenseContingentsParam Contingents()
        {
            // Loads the contingent settings with empty container and object ids, under the same
            // action id used when saving them.
            return ModuleHost.Parameter<CFGLicenseContingentsParam>(Manager, "Action.LicenseContingents.Settings", string.Empty, string.Empty);
        }
    }
}
