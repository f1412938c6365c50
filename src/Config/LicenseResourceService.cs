/*
 * Builds visual resources for the license views and caches them by resource ID so later lookups
 * can find them. Three builders cover leased line licenses, leased user licenses and the installed
 * license package. Each builder clears its table, queries the license services, wraps each entry
 * as an ATVisualResource and stores it by ID. GetAVObject reads those tables, so it only finds
 * objects from the latest build of each kind. The filter factory defines the ProductGuid and
 * LicenseOwner elements that the two leased-license builders read back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using static CALBEREL.Atlas.Config.Base.License;
using CALBEREL.Atlas.ContactList;
using CALBEREL.Atlas.DirectoryConnector;
using CALBEREL.Atlas.License;
using CALBEREL.Atlas.Log;
using CALBEREL.Atlas.Resource;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Config.License;

namespace CALBEREL.Atlas.Config
{
    /// <summary>
    /// Class representing the resourceservice for licenses 
    /// </summary>
    public static class LicenseResourceService
    {
        #region member variables

        /// <summary>
        /// Resources from the latest leased line license build, keyed by resource ID.
        /// </summary>
        private static Hashtable licenseLineInfos;
        /// <summary>
        /// Resources from the latest leased user license build, keyed by resource ID.
        /// </summary>
        private static Hashtable licenseUserInfos;
        /// <summary>
        /// Holds the latest installed-package resource, or nothing if the package was missing or
        /// empty.
        /// </summary>
        private static Hashtable licensePackages;

        #endregion

        #region construction and initialisation

        static LicenseResourceService()
        {
            // A synchronized wrapper locks each single Hashtable call; a builder's Clear and its
            // later Adds are separate calls, so a concurrent reader can see a partly rebuilt
            // table.
            licenseLineInfos = Hashtable.Synchronized(new Hashtable());
            licenseUserInfos = Hashtable.Synchronized(new Hashtable());
            licensePackages = Hashtable.Synchronized(new Hashtable());
        }

        public static IATVisualFilter CreateLicenseInfoContainerFilter(string a_objectType)
        {
            // Only the two leased-license containers get a filter; any other object type gets
            // null.
            if (a_objectType == "Licenses.Container.LicenseInfoLine"
                || a_objectType == "Licenses.Container.LicenseInfoUser")
            {
                Dictionary<string, IATVisualFilterElement> _elements = new Dictionary<string, IATVisualFilterElement>();
                var _lstOps = new List<ATVisualFilterService.Operators>();

                // Element for ProductGuid
                _lstOps = new[] {
                    ATVisualFilterService.Operators.Equal,
                }.ToList();
                // ProductGuid allows only Equal and is typed Guid, which matches the ATGuid cast
                // the builders apply to its value.
                _elements.Add("ProductGuid", ATVisualFilterFactory.CreateFilterElement("ProductGuid", "ProductGuid", _lstOps, ATVisualFilterFactory.FilterElementType.Guid));

                // Element for LicenseOwner 
                _lstOps = new[] {
                    ATVisualFilterService.Operators.Contains,
                }.ToList();
                // LicenseOwner allows only Contains, and the builders read its value back through
                // ToString.
                _elements.Add("LicenseOwner", ATVisualFilterFactory.CreateFilterElement("LicenseOwner", "LicenseOwner", _lstOps, ATVisualFilterFactory.FilterElementType.Unknown));

                return ATVisualFilterFactory.CreateFilter(a_objectType, _elements);
            }
            else
            {
                return null; // not supported objectType
            }

        }

        public static ATVisualTransportContainer CreateLicenseLineInfoResources(string a_parentID, IATVisualFilter a_filter)
        {
            // These empty defaults are passed to the license service when the filter or one of its
            // elements is absent.
            ATGuid productGuid = ATGuid.EmptyGuid();
            String licenseOwner = String.Empty;

            if (a_filter != null)
            {
                IATVisualFilterElement productElement = a_filter.GetFilterElement("ProductGuid");
                IATVisualFilterElement ownerElement = a_filter.GetFilterElement("LicenseOwner");
                // The cast assumes FilterValue holds an ATGuid; any other type throws
                // InvalidCastException.
                if (productElement != null)
                    productGuid = (ATGuid)productElement.FilterValue;
                if (ownerElement != null)
                    licenseOwner = ((object)ownerElement.FilterValue).ToString();
            }
            // Clearing before the query drops the previous build's resources, so their IDs no
            // longer resolve in GetAVObject.
            licenseLineInfos.Clear();

            // ATVisualResource erzeugen

            ATVisualResourceCollection resources = new ATVisualResourceCollection();
            ArrayList licenseInfos = ATLicenseServices.GetLeasedTapiLineLicenses(productGuid, licenseOwner);

            foreach (ATUserLicenseListEntry info in licenseInfos)
            {
                // The single license GUID serves as both the resource ID and the table key;
                // Hashtable.Add throws if two entries share one.
                ATVisualResource avRes = new ATVisualResource(info.Product, String.Empty, a_parentID, info.SingleLicenseGuid.ToString(), "Licenses.SingleLicense", ActionManagerLicense.Instance);
                // This is the line-license overload: it has no department and passes true as its
                // last argument, unlike the user builder.
                avRes.ObjectData = new CFGLicenseUserInfo(info.Product, info.LicenseOwner, info.ValidUntil, true);
                resources.Add(avRes);

                // Hashtable erweitern
                licenseLineInfos.Add(avRes.ID, avRes);
            }

            return new ATVisualTransportContainer(resources);
        }

        public static ATVisualTransportContainer CreateLicensePackageResources(string a_parentID)
        {
            // Cleared first, so a missing or empty package leaves nothing for GetAVObject to find.
            licensePackages.Clear();
            ATVisualResourceCollection avResources = new ATVisualResourceCollection();

            #region find installed license package

            ATLicensePackage package = null;

            package = LicenseConfiguration.GetInstalledLicensePackage();

            if (package != null)
            {

                ArrayList licenseList = null;
                ArrayList licenseArrayList = package.GetAllLicenses();

                licenseList = licenseArrayList;

                if (licenseList != null && licenseList.Count > 0)
                    // wenn anzeigbare Lizenspakete vorhanden sind wird ein ATVisualRessource erzeugt
                    // ansonsten wird gar keine Ressoure erzeugt, da die Lizenz leer ist.
                    // In diesem Fall bleibt die Liste der Lizenzpackages leer.
                {

                    // ATVisualResource erzeugen für das gefundene Paket

                    ATVisualResource resource = new ATVisualResource(ResX.Ids_LicensePackagePrefix + " " + package.LicenseNumber, package.LicenseNumber, a_parentID, ATGuid.NewGuid().ToString(), "Licenses.LicensePackage", ActionManagerLicense.Instance);
                    // Products are ordered by a string key made of "0" or "1" from LicenseForUsers
                    // followed by the name. For example, line product "B" gives "0B" and user
                    // product "A" gives "1A", so "B" sorts first. All non-user products therefore
                    // come before user products, with each group ordered by name.
                    resource.ObjectData = new ATLicenseProductList(ATLicenseServices.GetProductLicensesInfoList().Cast<ATLicenseProduct>().OrderBy(p => (p.LicenseForUsers ? "1" : "0") + p.ProductName));

                    // The resource ID is a fresh GUID on every build, so an ID handed out by an
                    // earlier build is not found after a rebuild.
                    avResources.Add(resource);

                    // Hashtable erweitern
                    licensePackages.Add(resource.ID, resource);
                }
            }

            #endregion

            return new ATVisualTransportContainer(avResources);
        }

        public static ATVisualTransportContainer CreateLicenseUserInfoResources(string a_parentID, IATVisualFilter a_filter)
        {
            ATGuid productGuid = ATGuid.EmptyGuid();
            String licenseOwner = String.Empty;

            if (a_filter != null)
            {
                IATVisualFilterElement productElement = a_filter.GetFilterElement("ProductGuid");
                IATVisualFilterElement ownerElement = a_filter.GetFilterElement("LicenseOwner");
                if (productElement != null)
                    productGuid = (ATGuid)productElement.FilterValue;
                if (ownerElement != null)
                    licenseOwner = ((object)ownerElement.FilterValue).ToString();
            }
            licenseUserInfos.Clear();

            // ATVisualResource erzeugen
            ATVisualResourceCollection resources = new ATVisualResourceCollection();
            // This mirrors the line builder but queries leased user licenses.
            ArrayList licenseInfos = ATLicenseServices.GetLeasedUserLicenses(productGuid, licenseOwner);

            foreach (ATUserLicenseListEntry info in licenseInfos)
            {
                ATVisualResource avRes = new ATVisualResource(info.Product, String.Empty, a_parentID, info.SingleLicenseGuid.ToString(), "Licenses.SingleLicense", ActionManagerLicense.Instance);
                // The user overload also carries the owner's department and passes false where the
                // line builder passes true.
                avRes.ObjectData = new CFGLicenseUserInfo(info.Product, info.LicenseOwner, info.LicenseOwnerDepartment, info.ValidUntil, false);
                resources.Add(avRes);

                // Hashtable erweitern
                licenseUserInfos.Add(avRes.ID, avRes);
            }

            return new ATVisualTransportContainer(resources);
        }

        /// <summary>
        /// Gets an AVObject 
        /// </summary>
        public static IATVisualObject GetAVObject(string a_objectID, string a_objectType)
        {
            // The package table is checked first; for SingleLicense, the user table is checked
            // before the line table when both hold the same ID.
            if (a_objectType == "Licenses.LicensePackage" && licensePackages.ContainsKey(a_objectID))
            {
                return licensePackages[a_objectID] as IATVisualObject;
            }
            else if (a_objectType == "Licenses.SingleLicense" && licenseUserInfos.ContainsKey(a_objectID))
            {
                return licenseUserInfos[a_objectID] as IATVisualObject;
            }
            else if (a_objectType == "Licenses.SingleLicense" && licenseLineInfos.ContainsKey(a_objectID))
            {
                return licenseLineInfos[a_objectID] as IATVisualObject;
            }
            // An unknown type, or an ID that is not in the latest build, yields null.
            return null;
        }

        #endregion

    }
}
