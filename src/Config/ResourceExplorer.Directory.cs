/*
 * Reads configuration resources from the directory service and turns them into visual containers
 * for the resource explorer tree and its detail page. Directory_GetContextList picks LDAP class
 * and property names for the object type, builds an optional query from the filter through
 * GetQuery and GetQueryElementFulltext, and then either serves a stored page through GetPageDatas
 * or fetches child objects and hands them to Directory_FillFromDictionary.
 * Directory_FillFromDictionary converts them with CreateVisualObject and arranges them with
 * VisualTreeBuilder. Directory_GetResource reads one object using the same name tables.
 * GetContainer builds or reuses per-user containers, locking m_treesLock and then the user's
 * container dictionary's SyncRoot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Query;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Config.Telephony;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Log;
using CALBEREL.Atlas.Visualization.Wcf.Contracts;
using CALBEREL.Atlas.Visualization.Wcf.Contracts.Config;

namespace CALBEREL.Atlas.Config
{
	/// <summary>
	/// Klasse der Atlas-Konfigurationsdatenbark für die Ansicht des Konfigurationsressourcen-Tree und der Detailseite
	/// </summary>
	public partial class ResourceExplorer : ICFGResourceExplorer, ICFGResourceExplorerContract, IATVisualResourceExplorerContract
	{
		#region Methoden

		#region private Funktionen für Verzeichnisdienst
        /// <summary>
        /// Converts every ATDirectoryObject in a_dict into a visual object and lets
        /// VisualTreeBuilder link them below the node whose ID is a_parentGuid. The result is
        /// written into a_retContainer. Dictionary entries that are not ATDirectoryObject, and
        /// those for which CreateVisualObject returns null, are skipped. The false argument is the
        /// same flag that Directory_GetResource passes as bThrowException.
        /// </summary>
        private void Directory_FillFromDictionary( 
            ref ATVisualResourceContainer a_retContainer, 
            ATDirectoryObjectDictionary      a_dict, 
            string[]                         a_classNames, 
            ATGuid                           a_parentGuid 
            )
        {
			// Prüfen auf Nullwerte
			if (a_dict == null || a_classNames == null)
			{
				// A null dictionary or a null class list leaves a_retContainer exactly as the
				// caller passed it.
				return;
			}

        	// Containers are registered under their own ID and plain resources under their
        	// ParentID, so BuildTree can attach each resource to the container with the matching
        	// ID.
        	VisualTreeBuilder buildTree = new VisualTreeBuilder();
			System.Collections.IEnumerator myEnumerator = a_dict.GetEnumerator();
			myEnumerator.Reset();

			// The enumerator is walked by hand, and Current is cast with "as", so any element of
			// another type becomes null and is ignored.
			while(myEnumerator.MoveNext() == true)
			{
				ATDirectoryObject dictObj = myEnumerator.Current as ATDirectoryObject;

				if (dictObj != null)
				{
					// className is filled by CreateVisualObject through ref but is not read
					// afterwards in this method.
					string className = "";
					ATVisualObject visObj = CreateVisualObject(dictObj, a_classNames, ref className, false);
					if (visObj != null)
					{
                        // IsContainer decides the role: containers can later receive children,
                        // while every other object is only added as a child of its ParentID.
                        if (visObj.IsContainer() == true)
                        {
                            buildTree.AddContainer(visObj.ID, visObj as ATVisualResourceContainer);
                        }
                        else
                        {
                            buildTree.AddRessource(visObj.ParentID, visObj);
                        }
					}
				}

			}
            // The parent GUID string names the root node of the built tree. BuildTree writes the
            // finished tree back through the ref parameter, so the caller's container reference
            // can change.
            buildTree.BuildTree(a_parentGuid.ToString(), ref a_retContainer);
        }

        /// <summary>
        /// Fills retContainer with the children of objectID, but only when type is
        /// ATVisualResourceTypes.Resources. For any other type it returns without touching the
        /// container. If the filter carries paging information and ATVisualResourcePagingService
        /// already has an entry for the session and object, the requested page is read from that
        /// entry instead of the directory, unless ForceRefresh is set.
        /// </summary>
        private void Directory_GetContextList(
            ATVisualResourceContainer   retContainer
            , string                    objectID
            , string                    objectType
            , bool                      recursive
            , ATVisualResourceTypes     type
            , IATVisualFilter           filter
            )
        {
			string[] classNames = null;
			string[] propertyNames = null;

			// The switch has only a default case, so every objectType is resolved through
			// Directory_RessourceClassNames and Directory_RessourcePropertyNames.
			if (type == ATVisualResourceTypes.Resources)
			{
				// Pro Ressourcentyp muß eine andere Abfrage ausgewählt werden
				switch(objectType)
				{
					default:
						classNames   = Directory_RessourceClassNames(objectType);
						propertyNames = Directory_RessourcePropertyNames(objectType);
						break;
				}
			}
			else
			{
				return;
			}	
        	
			// objectID is parsed once, so the directory query and the final tree building both use
			// the same parent GUID.
			ATGuid gParentGuid = ATGuid.Parse(objectID);
			ATDirectoryObjectDictionary dict = null;
			// GetQuery returns null for a null filter and for any filter name other than
			// "PBX.Container.Line", and that null is passed on to GetChildObjects.
			ATQuery query = GetQuery(filter);

			#region Paging (falls gefordert)
			if (filter != null && filter.PagingInformation != null)
			{
				// Contextliste per paging holen

				// die Paging-ID muss für jeden User(in) eindeutig sein
				string clientSessionId = "ResourceExplorer_" + filter.PagingInformation.ClientSessionId + "_" + objectID;

				// A missing entry is the first request for this session and object, so the
				// children are read from the directory.
				if(ATVisualResourcePagingService.Instance[clientSessionId] == null)
				{
					// Tree besteht noch nicht, muß im LDAP geholt und im Cache abgelegt werden
					dict = ATDirectoryServices.GetChildObjects(gParentGuid, propertyNames, classNames, query, recursive);				
				}
				else if (filter.ForceRefresh)
				{
					// Tree besteht, soll aber neu aus LDAP geholt werden und im Cache abgelegt werden
					ATVisualResourcePagingService.Instance.Remove(clientSessionId);
					// The old entry is removed before the new read, so the stored data for this
					// session and object is not reused.
					dict = ATDirectoryServices.GetChildObjects(gParentGuid, propertyNames, classNames, query, recursive);	 
				}
                else
                {
					// Seitenweise Werte zurückgeben
                    retContainer.SetResources(GetPageDatas(clientSessionId, filter).GetResources());
					return;
				}
			}
			else
			{
				// Contextliste ANS LDAP-Verzeichnis holen
				dict = ATDirectoryServices.GetChildObjects(gParentGuid, propertyNames, classNames, query, recursive);				
			}			
			#endregion Paging

			// Konvertierung in Client-Objekte
			Directory_FillFromDictionary(ref retContainer, dict, classNames, gParentGuid);
		}

		/// <summary>
		/// Reads one directory object by GUID and converts it into a visual object. Only
		/// DialParam.Object, Line.Object and PBX.Object are accepted. For any other type, and for
		/// any exception during the read or the conversion, bThrowException decides between
		/// returning null and throwing.
		/// </summary>
		private IATVisualObject Directory_GetResource(           
            string  objectID, 
            string  objectType,
            bool    bThrowException 
            )
		{
			string[] classNames;
			string[] propertyNames;

			if (objectType == "DialParam.Object" || objectType == "Line.Object" || objectType == "PBX.Object")
			{
				// Pro Ressourcentyp muß eine andere Abfrage ausgewählt werden
				classNames = Directory_RessourceClassNames(objectType);
				propertyNames = Directory_RessourcePropertyNames(objectType);
			}
			else
			{
                if (bThrowException == false)
                {
                    return null;
                }
                else
                {
                    // This is reached only with bThrowException set, so callers that pass false
                    // never see an exception for an unknown type.
                    throw new ArgumentException("Unbekannter Objekttyp.", "a_objectType");
                }
			}

			try
			{
                // ReadObject takes a StringCollection, so the property name array is copied into
                // one before the read.
                System.Collections.Specialized.StringCollection propNames = new System.Collections.Specialized.StringCollection()
                {
                };
                propNames.AddRange(propertyNames);

                // The GUID parsing sits inside the try block, so an exception from ATGuid.Parse is
                // handled by the same catch blocks as a failed read.
                ATDirectoryObject directoryObject = ATDirectoryServices.ReadObject(ATGuid.Parse(objectID), propNames);

				string className = "";
				ATVisualObject visualObject = CreateVisualObject(directoryObject, classNames, ref className, bThrowException);

				return visualObject;
			}
			catch (ATDirectoryUnknownObjectException e)
			{
                // An unknown directory object is treated like any other failure: null without the
                // flag, and the caught exception rethrown with it.
                if (bThrowException == false)
                {
                    return null;
                }
                else
                {
                    throw e;
                }
			}
			catch (Exception e)
			{
                if (bThrowException == false)
                {
                    return null;
                }
                else
                {
                    throw e;
                }
			}
		}

        /// <summary>
        /// Liefert für den angegebenen Objekttyp die entsprechende String-Array mit den LDAP-relevanten Klassennamen zurück.
        /// </summary>
        /// <param name="objectType">Der Objekttyp.</param>
        /// <returns>String-Array mit den LDAP-relevanten Klassennamen.</returns>
        private string[] Directory_RessourceClassNames(string objectType)
        {
			// With m_isEssentialsProduct set, every object type maps to the dial parameter class
			// alone, so PBX, line and UMS types are not told apart.
			if (m_isEssentialsProduct == true)
            {
                return new string[]{ "calberelAtlasDialParam" };
            }
            else
            {
                // A container type and its object type map to the same class, so list and single
                // reads match the same entries. For example, both "PBX.Container.Mobile" and
                // "PBX.Object" give calberelAtlasPBX. Any unknown type, including null, falls
                // through to the UMS class list.
                switch (objectType)
                {
                    case "DialParam.Object":
                    case "DialParam.Container":
                        return new string[] { "calberelAtlasDialParam" };
                    case "PBX.Object":
                    case "PBX.Container":
                    case "PBX.Container.Fixnet":
                    case "PBX.Container.FreeSwitch":
                    case "PBX.Container.Mobile":
                        return new string[] { "calberelAtlasPBX" };
                    case "Line.Object":
                    case "PBX.Container.Line":
                        return new string[] { "calberelAtlasPBXLine" };
                    default:
                        // The default list holds several UMS classes. GetClassName returns the
                        // first of them, in this order, that the object carries.
                        return new string[] 
                        { 
                            "calberelAtlasUMSFaxCommon"
                            , "calberelAtlasUMSFaxToPrint"
                            , "calberelAtlasUMSGeneral"
                            , "calberelAtlasUMSIsdnGateway"
                            , "calberelAtlasUMSPACommon"
                            , "calberelAtlasUMSPAMessageWaiting"
                            , "calberelAtlasUMSServicesCommon"
                            , "calberelAtlasUMSSmsCommon"
                            , "calberelAtlasUMSSmsRouting"
                            , "calberelAtlasUMSTrace"
                        };
                }
            }
		}

        /// <summary>
        /// Liefert für den angegebenen Objekttyp die entsprechende String-Array mit den LDAP-relevanten Propertynamen zurück.
        /// </summary>
        /// <param name="objectType">Der Objekttyp.</param>
        /// <returns>String-Array mit den LDAP-relevanten Propertynamen.</returns>
        private string[] Directory_RessourcePropertyNames(string objectType)
		{
			// This mirrors the class name table: with m_isEssentialsProduct set, the dial
			// parameter attribute list is returned for every type.
			if (m_isEssentialsProduct == true)
			{
                return new string[]
                {
                    "objectClass"
                    , "objectGUID"
                    , "calberelAtlasDirectoryClassSecured_securedObject"
                    , "description"
                    , "name"
                    , "calberelAtlasDialParam_LineAddress"
                    , "calberelAtlasDialParam_Computer"
                    , "calberelAtlasDialParam_HomeNumber"
                    , "calberelAtlasDialParam_ObjectType"
                };
			}
            else
            {
                // Each list starts with the same five attributes (objectClass, objectGUID,
                // calberelAtlasDirectoryClassSecured_securedObject, description and name),
                // followed by the type-specific ones. GetResourceBasicProperties reads name and
                // description from whatever the directory returns.
                switch (objectType)
                {
                    case "DialParam.Object":
                    case "DialParam.Container":
                        return new string[] {
                            "objectClass"
                            , "objectGUID"
                            , "calberelAtlasDirectoryClassSecured_securedObject"
                            , "description"
                            , "name"
                            , "calberelAtlasDialParam_LineAddress"
                            , "calberelAtlasDialParam_Computer"
                            , "calberelAtlasDialParam_HomeNumber"
                            , "calberelAtlasDialParam_ObjectType"
                        };

                    // These PBX types share one attribute list. It matches the calberelAtlasPBX
                    // class chosen for the same types in Directory_RessourceClassNames.
                    case "PBX.Object":
				    case "PBX.Container":
				    case "PBX.Container.Fixnet":
				    case "PBX.Container.FreeSwitch":
				    case "PBX.Container.Mobile":
					    return new string[] 
                        {
                            "objectClass"
                            , "objectGUID"
                            , "calberelAtlasDirectoryClassSecured_securedObject"
                            , "description"
                            , "name"
                            , "calberelAtlasPBX_DialParamGuid"
                            , "calberelAtlasPBX_HostIPAddress"
                            , "calberelAtlasPBX_PBXType"
                            , "calberelAtlasPBX_Port"
					    };

                    // Line.Object and the line container read the same line attributes, including
                    // calberelAtlasPBXLine_PBXGuid, which GetQuery filters on.
                    case "Line.Object":
                    case "PBX.Container.Line":
					    return new string[] 
                        {
                            "objectClass"
                            , "objectGUID"
                            , "calberelAtlasDirectoryClassSecured_securedObject"
                            , "description"
                            , "name"
                            , "calberelAtlasPBXLine_Computer"
                            , "calberelAtlasPBXLine_DialParamGuid"
                            , "calberelAtlasPBXLine_PBXGuid"
                            , "calberelAtlasPBXLine_VarConfig"
                        };
                    // Unknown types read the UMS attributes, which pairs with the UMS class list
                    // returned by Directory_RessourceClassNames for the same case.
                    default:
					    return new string[] 
                        {
                            "objectClass",
                            "objectGUID",
                            "calberelAtlasDirectoryClassSecured_securedObject",
                            "description",
                            "name",
                            "calberelAtlasUMSFaxToPrint_Routing",
                            "calberelAtlasUMSUserConfig_faxCallingNumberSource",
                            "calberelAtlasUMSUserConfig_umsFaxNumber",
                            "calberelAtlasUMSUserConfig_voiceMailCallingNumber",
                            "calberelAtlasUMSUserConfig_voiceMailCallingNumberSource",
                        };
				}
            }
		}

		/// <summary>
		/// Liefert zum angegebenen Verzeichnis-Element aus einer String-Liste den entsprechenden Klassenbezeichner. 
		/// </summary>
		/// <param name="_dictObj">Das anzugebenden Datenbank-Verzeichnis-Element. </param>
		/// <param name="_classNames">Klassenbezeichnerliste des Verzeichniseintrags.</param>
		/// <returns>Klassenbezeichner für den Verzeichniseintrag </returns>
		private static string GetClassName(ATDirectoryObject _dictObj, string[] _classNames)
		{
			// The search follows the order of _classNames, not the order of the object's classes.
			// For example, an object carrying calberelAtlasUMSTrace and calberelAtlasUMSGeneral,
			// checked against the default list, yields calberelAtlasUMSGeneral because that class
			// comes first in the list. string.Empty is returned when nothing matches.
			ATDirectoryValue iEnum = _dictObj.ObjectClassCollection;

			foreach (string cls in _classNames)
			{
				if (((StringCollection)iEnum).Contains(cls) == true)
				{
					return cls;
				}
			}
			return string.Empty;
		}

        /// <summary>
        /// Returns the container for objectID from the current user's container cache, building it
        /// on a miss. The general actions, telephony configuration and extended search containers
        /// get fixed IDs and are cached. Branch and config group containers are built from
        /// BranchManager on every call and never cached. On a cache hit, only
        /// ContainerOrganizationRoot.ObjectType is changed: its branch children are replaced. Every
        /// non-null result calls ShowActionInfos.
        /// </summary>
        private ATVisualResourceContainer GetContainer(string objectID, string objectType)
		{
            ATVisualResourceContainer container = null;

            // Checking and creating the user's tree under m_treesLock keeps two requests of the
            // same user from both calling CreateTree. The next lock indexes m_treeContainers with
            // the same user GUID, so it relies on that entry existing after this block.
            lock (m_treesLock)
            {
                if (m_trees.ContainsKey(ATAuthenticationServices.ClientIdentity.UserGuid) == false)
                {
                    this.CreateTree();
                }				    
            }

            // Lookup, insertion and the root refresh for one user all run under that user's
            // dictionary SyncRoot, so they do not interleave with another request from the same
            // user.
            lock (m_treeContainers[ATAuthenticationServices.ClientIdentity.UserGuid].SyncRoot)
            {                
				// A null result means nothing is cached under objectID yet. The object type alone
				// then decides which container is built.
				if ((container = (ATVisualResourceContainer)m_treeContainers[ATAuthenticationServices.ClientIdentity.UserGuid][objectID]) == null)
				{
					IATBranchManager  branchManager = null;

				    // The general actions container has an empty parent GUID and a constant ID, so
				    // it sits at the top level of the tree.
				    if (objectType == "AtlasServer.GenericAction")
				    {
					    container = new ATVisualResourceContainer
						    (
						    ResX.Ids_DisplayNameGeneralActions,
						    ResX.Ids_DescriptionGeneralActions,
						    ATGuid.EmptyGuid().ToString(),
						    "00000000-0000-0000-0000-000000000254",
						    objectType,
						    ActionManagerGeneralActions.Instance,
							null
						    );
				    }
                    else if (objectType == "TelConfig.ObjectType")
                    {
                        container = new ATVisualResourceContainer
                            (
                            string.Empty,
                            string.Empty,
                            ATGuid.EmptyGuid().ToString(),
						    "00000000-0000-0000-0000-000000000701",
						    objectType,
						    ConfigVisTelephonyServices.GetActionManagerTelConfig(),
							null
						    );
                    }
                    else if (objectType == "Branch.ObjectType")
                    {
                        // Dann ist es ein einzelner Container
                        branchManager = Base.Branch.BranchManager;

                        // Without a BranchManager, or if the branch query returns null, container
                        // stays null and the method returns null.
                        if (branchManager != null)
                        {
                            ATBranch branch = null;

                            if ((branch = branchManager.BranchQuery(new ATGuid(objectID), false)) != null)
                            {
                                container = new ATVisualResourceContainer
                                    (
                                    branch.Name,
                                    branch.Description,
                                    branch.ParentObjectGuid.ToString(),
                                    branch.ObjectGuid.ToString(),
                                    "Branch.ObjectType",
                                    ActionManagerContainer.Instance,
									null
                                    );

                                // Config groups are added sorted by name. ObjectData is true only
                                // for the group whose GUID equals the branch's
                                // GuidConfigGroupDefault, which marks the branch's default group.
                                foreach (ATConfigGroup configGroup in branchManager.ConfigGroupQueryAll(branch.ObjectGuid, false, false, false).OrderBy(c => c.Name))
                                {
                                   container.AddChildResource(new ATVisualResourceContainer
                                       (
                                       configGroup.Name,
                                       configGroup.Description,
                                       branch.ObjectGuid.ToString(),
                                       configGroup.ObjectGuid.ToString(),
                                       "ConfigGroup.ObjectType",
                                       ActionManagerContainer.Instance,
										null
                                       ) { ObjectData = configGroup.ObjectGuid.Equals(branch.GuidConfigGroupDefault) });
                                }
                            }
                        }
                    }
                    else if (objectType == "ConfigGroup.ObjectType")
                    {
                        // Dann ist es ein Konfigurationsgruppen-Container

                        // Prüfen, ob Konfigurationsgruppe existiert und hier bestimmen, ob es sich um die Standard-Gruppe handelt
                        if ((branchManager = Base.Branch.BranchManager) != null)
                        {
                            ATConfigGroup configGroup = null;

                            if ((configGroup = branchManager.ConfigGroupQuery(new ATGuid(objectID), true, true, false)) != null)
                            {
                                string name = configGroup.Name;
                                string description = configGroup.Description;
                                // A group that has a ConfigGroupDefault takes that default's
                                // parent as its parent ID; otherwise its own parent is used.
                                // ObjectData is true exactly when ConfigGroupDefault is null.
                                string parentId = configGroup.ConfigGroupDefault != null ? configGroup.ConfigGroupDefault.ParentObjectGuid.ToString() : configGroup.ParentObjectGuid.ToString();
                                string id = configGroup.ObjectGuid.ToString();

                            	container = new ATVisualResourceContainer
                                    (
                                    name,
                                    description,
                                    parentId,
                                    id,
                                    "ConfigGroup.ObjectType",
                                    ActionManagerContainer.Instance,
									null
                                    )
							    { ObjectData = configGroup.ConfigGroupDefault == null };
                            }
                        }
                    }
                    else if (objectType == "ExtendedSearch.ObjectType")
					{
						// Like the other fixed containers, the extended search container has empty
						// texts and a constant ID, and its actions come from
						// ActionManagerExtendedSearch.
						container = new ATVisualResourceContainer
									(
									string.Empty,
									string.Empty,
									ATGuid.EmptyGuid().ToString(),
									"00000000-0000-0000-0000-0000000002C0",
									"ExtendedSearch.ObjectType",
									ActionManagerExtendedSearch.Instance,
									null
									);
                    }

				    // Container nicht per 'Branch.ObjectType' abfragen, sondern mit dem korrespondierenden Nachfolge-Objekttyp 'Container'
					if (container != null && objectType != "Branch.ObjectType" && objectType != "ConfigGroup.ObjectType")
					{
						// Only the fixed containers are stored, so a later call for a branch or
						// config group builds it again from BranchManager data.
						m_treeContainers[ATAuthenticationServices.ClientIdentity.UserGuid].Add(objectID, container);
					}

				}
                else
                {
                    // Only the organization root is refreshed on a cache hit; any other cached
                    // container is returned unchanged.
                    if (objectType == "ContainerOrganizationRoot.ObjectType")
                    {
                        // rootContainer is a temporary holder that only collects the branch
                        // children before they are copied into the cached container.
                        ATVisualResourceContainer rootContainer = new ATVisualResourceContainer
                            (
                            string.Empty,
                            string.Empty,
                            "00000000-0000-0000-0000-000000000000",
                            "00000000-0000-0000-0000-000000000201",
                            "Branch.ObjectType",
                            ActionManagerContainer.Instance,
							null
                            );

                        IATBranchManager branchManager = null;

                        if ((branchManager = Base.Branch.BranchManager) != null)
                        {
                            List<ATBranch> branches = null;

                            if ((branches = branchManager.BranchQueryAll(true, false, ATConfigFile.ClientConfigShowInternalBranches)) != null)
                            {
                                ATAdministrator currentAdmin = Base.Administrator.CurrentAdministrator;

                                foreach (ATBranch branch in branches.OrderBy(b => b.Name))
                                {
                                    // A branch is listed when the role has the Administrator flag,
                                    // or when its GUID is in the administrator's ListBranches.
                                    // ObjectData carries the branch's user count.
                                    if (((currentAdmin.AdminRole & ATRoleFlags.Administrator) == ATRoleFlags.Administrator) ||
                                        (
                                        currentAdmin.ListBranches.Contains(branch.ObjectGuid)
                                        ))
                                    {
                                        rootContainer.AddChildResource(new ATVisualResourceContainer
                                            (
                                               branch.Name,
                                               branch.Description,
                                               "00000000-0000-0000-0000-000000000201",
                                               branch.ObjectGuid.ToString(),
                                               "Branch.ObjectType",
                                               ActionManagerContainer.Instance,
                                				null
                                            )
                                            {
                                                ObjectData = branch.UserCount
                                            });
                                    }
                                }
                            }
                        }

                        // Old Branch.ObjectType children are removed first, so branches that were
                        // deleted or are no longer permitted disappear. Without a BranchManager
                        // the root ends up with no branch children at all.
                        container.RemoveResources(new string[] { "Branch.ObjectType" });                        
                        container.SetResources(((ATVisualResourceCollection)rootContainer.GetResources()).Cast<IATVisualObject>().ToArray(), true);
                    }                    
                }
            }

		    // ShowActionInfos runs for cached and newly built containers alike, but never for a
		    // null result.
		    if (container != null)
			{
		        // Aktionsinformation anzeigen
		        container.ShowActionInfos();
			}

			return container;
		}

        /// <summary>
        /// Returns one page of the data stored under clientSessionId, or an empty
        /// ATVisualTransportContainer when no entry exists. filter and its PagingInformation are
        /// dereferenced without checks. Directory_GetContextList only calls this after confirming
        /// both are non-null.
        /// </summary>
        private ATVisualTransportContainer GetPageDatas(
            string                  clientSessionId
            , IATVisualFilter       filter
            )
        {
            if (ATVisualResourcePagingService.Instance.Contains(clientSessionId))
            {
                // The indexer takes the page number and the page size. Pages are cut from the
                // stored data, not from a new directory read.
                ATVisualTransportContainer retContainer = ATVisualResourcePagingService.Instance[clientSessionId, filter.Page, filter.PagingInformation.PageSize];

                // falls wir Telefonieobjekte haben, müssen wir den Ressourcenstatus auf jeden Fall ermitteln
                if (retContainer.GetObjectTypeOfFirstChild() == "PBX.Object")
                {
                    ConfigVisTelephonyServices.UpdatePBXState(ref retContainer);
                }
                // The type is read again after the possible PBX update, and at most one of the two
                // updates can apply to a page.
                if (retContainer.GetObjectTypeOfFirstChild() == "Line.Object")
                {
                    ConfigVisTelephonyServices .UpdateLineState(ref retContainer);
                }

                return retContainer;
            }
            else
            {
                return new ATVisualTransportContainer();
            }
        }

        /// <summary>
        /// Builds a query only for the filter named "PBX.Container.Line". A null filter or any
        /// other name returns null. For the line filter the result is never null, because the
        /// FreeSwitch exclusion is always added.
        /// </summary>
        private ATQuery GetQuery(IATVisualFilter a_filter)
        {
            if (a_filter != null)
            {
                ATQuery myQuery = new ATQuery();
				IATQueryElement queryElement = null;

				// Übergebenen Abfragefilter auf Standardabfragefilter prüfen
				string filterName = a_filter.Name;


				// Benutzer mit Filter holen
				switch (filterName)
				{
					case "PBX.Container.Line" :						
						// Telefonleitungsfilter hinzufügen

						// Freitextfilter durchsuchen
						queryElement = GetQueryElementFulltext(a_filter, "name", new string[] { "name", "calberelAtlasPBXLine_LineAddressDID" });

						// Elementfilter durchsuchen													
						ATGuid pbxGuid = ATGuid.EmptyGuid();
						IATVisualFilterElement filterElement = null;

						if (a_filter != null)
						{
							if((filterElement = a_filter.GetFilterElement("calberelAtlasPBXLine_PBXGuid")) != null)
							{
								// Element gefunden --> Beungungsabfrage hinzufügen
								pbxGuid = (ATGuid)filterElement.FilterValue;
								// An empty PBX GUID means the filter does not restrict lines to
								// one PBX, and only the FreeSwitch exclusion below applies.
								if (pbxGuid.IsEmptyGuid == false)
								{
									if (queryElement == null)
									{
										queryElement = new ATQueryElementEqual("calberelAtlasPBXLine_PBXGuid", pbxGuid.ToString());
									}
									else
									{
										// Example: search text "abc" and PBX GUID g give
										// And(Or(name~abc, DID~abc), PBXGuid=g). The step below
										// then wraps this as And(that, Not(PBXGuid=FreeSwitch)).
										queryElement = new ATQueryElementAnd(
											queryElement,
											new ATQueryElementEqual("calberelAtlasPBXLine_PBXGuid", pbxGuid.ToString())
											);
									}
								}
							}
						}

						// Ergebnis auswerten
						if (queryElement == null)
						{
							// Standardwert für PbxGuid-Feld --> Alle, außer FreeSwitch
							queryElement = new ATQueryElementNot(new ATQueryElementEqual("calberelAtlasPBXLine_PBXGuid", Base.Telephony.FreeSwitchGuid.ToString()));
						}
						else
						{
							// Elementfilter gefunden (und auch evtl. Suchtext) und Standardwert für PbxGuid-Feld hinzufügen --> Alle, außer FreeSwitch
							queryElement = new ATQueryElementAnd(queryElement, new ATQueryElementNot(new ATQueryElementEqual("calberelAtlasPBXLine_PBXGuid", Base.Telephony.FreeSwitchGuid.ToString())));
						}

						// After the switch, queryElement is null only when the filter name did not
						// match the line case.
						break;
				}

                // Query ausfüllen
                if (queryElement != null)
                {
                    // The combined element becomes the query filter. The new ATQuery has no other
                    // settings made here.
                    myQuery.Filter = queryElement;
                    return myQuery;
                }
            }
            return null;
        }

        /// <summary>
        /// Liefert Freitext-Abfrageelement anhand des vom Visual-Query übergebenen View-Filter-Properties,
        /// wobei dieser eine kommagetrennte Liste aller abzufragenden Spalten enthält.
        /// </summary>
        /// <param name="visualFilter">Der durchsuchte Visual-Filter.</param>
        /// <param name="filterElementMemberName">Name des Filter fur den Suchbegriff (von dem der Suchbegriff gelesen wird)</param>
        /// <param name="columns">Eine String-Array der Spaltennamen über welchen die Freitextsuche durchgeführt wird.</param>
        /// <returns>Abfrageelementinterface anhand der Freitextsuche.</returns>
        private IATQueryElement GetQueryElementFulltext(IATVisualFilter visualFilter, string filterElementMemberName, string[] columns)
        {
            // Returns null when the filter, its element or its value is missing, or when the
            // trimmed value is empty. In those cases the caller adds no fulltext condition.
            IATQueryElement queryElement = null;
            string filterValue = null;
            IATVisualFilterElement filterElement = null;

			if (visualFilter != null)
			{
				if ((filterElement = visualFilter.GetFilterElement(filterElementMemberName)) != null)
				{
					// FilterValue is cast directly to string, so a non-string value throws here
					// instead of being ignored.
					if ((filterValue = (string)filterElement.FilterValue) != null)
					{
						// Leerzeichen entfernen
						if ((filterValue = filterValue.Trim()) != string.Empty)
						{
							// Elementstapel anlegen, da west. mehrere Suchwörter getrennt durch Leerzeichen angegeben werden können.
							ATQueryElementCollection queryElementArray = new ATQueryElementCollection();

							// Suche wörterweise durchführen.
							string[] searchWords = regexSplit.Split(filterValue);

							// Each word becomes an Or over all columns, so it may match in any one
							// of them. A word starting with "-" becomes an And of negated matches,
							// so it must match in none. Example: "abc -x" over name and DID gives
							// Or(name~abc, DID~abc) and And(Not(name~x), Not(DID~x)).
							foreach (string searchWord in searchWords)
							{
								// Fuzzy-Search "*"
								string currentSearchWord = searchWord;
								bool isNot = false;
								ATQueryElementCollection queryElementForSearchWord = new ATQueryElementCollection();

								if (currentSearchWord.StartsWith("-"))
								{
									isNot = true;
									// Only one leading "-" is stripped. A word that was only "-"
									// or "*" becomes an empty substring.
									currentSearchWord = currentSearchWord.Substring(1);
								}

								// Every "*" is removed, so a user's wildcards do not reach the
								// substring element. The word is passed as the only entry of the
								// substring array.
								currentSearchWord = currentSearchWord.Replace("*", string.Empty);

								string[] substringArray = new string[] { currentSearchWord };			
				
								// Suche in allen Spalten durchführen.
								foreach (string column in columns)
								{
									IATQueryElement queryElementForColumn = null;

									// The listed columns get a plain substring match, compared
									// case-insensitively. Any other column gets an And of a
									// faxCallingNumberSource condition and the substring match.
									if (column.Equals("name", StringComparison.InvariantCultureIgnoreCase) ||
										column.Equals("calberelAtlasPBXLine_LineAddressDID", StringComparison.InvariantCultureIgnoreCase) ||
										column.Equals("sn", StringComparison.InvariantCultureIgnoreCase) ||
										column.Equals("givenName", StringComparison.InvariantCultureIgnoreCase) ||
										column.Equals("telephoneNumber", StringComparison.InvariantCultureIgnoreCase))
									{
										queryElementForColumn = new ATQueryElementSubstring(column, null, substringArray, null);
									}
									else // facsimileTelephoneNumber
									{
										// Dann faxCallingNumberSource mit 0,1 sowie FaxNummern (wobei das and leider zusätzlich benötigt wird)

										// Das Feld faxCallingNumberSource hat zwar die Wert nummeric (0,1), allerdings muß hier als SubstringStr ein Str-Wert angegeben werden,
										// damit die Suche funktioniert.

										// calberelAtlasUMSUserConfig_faxCallingNumberSource ist [0="User", 1="Base"]
										ATQueryElementCollection queryElementList = new ATQueryElementCollection();

										// faxCallingNumberSource must equal "0" for
										// facsimileTelephoneNumber (compared case-sensitively
										// here) and "1" for any other unlisted column. The values
										// are given as strings.
										queryElementList.Add(new ATQueryElementEqual("calberelAtlasUMSUserConfig_faxCallingNumberSource", column.Equals("facsimileTelephoneNumber") ? "0" : "1"));
										queryElementList.Add(new ATQueryElementSubstring(column, null, substringArray, null));
										queryElementForColumn = new ATQueryElementAnd(queryElementList);
									}

									if (isNot == true)
									{
										queryElementForSearchWord.Add(new ATQueryElementNot(queryElementForColumn));
									}
									else
									{
										queryElementForSearchWord.Add(queryElementForColumn);
									}
								}

                                if (isNot == true)
                                {
                                    queryElementArray.Add(new ATQueryElementAnd(queryElementForSearchWord));
                                }
                                else
                                {
								    queryElementArray.Add(new ATQueryElementOr(queryElementForSearchWord));
                                }
							}

							// Anzahl der Elemente bestimmen
							if (queryElementArray.Count == 1)
							{
								// Rückgabe des Elements
								queryElement = queryElementArray[0];
							}
							else
							{
								// Rückgabe des Elementstapels
								queryElement = new ATQueryElementAnd(queryElementArray);
							}
						}
					}
				}
			}

            // With a single word, that word's element is returned directly. With several words,
            // they are joined by And, so every word must be satisfied.
            return queryElement;
        }

        /// <summary>
        /// Setzt die Eigenschaften des Rückgabeverzeichnisobjekts auf die als Arugmente angegebenen Werte.
        /// </summary>
        /// <param name="a_directoryObject">Verzeichnisobjekt welches analysiert wird.</param>
        /// <param name="a_className">Ausgabe: Der Name der AD-Klasse.</param>
        /// <param name="a_objectGuid">Ausgabe: Die Guid des Objekts.</param>
        /// <param name="a_displayName">Ausgabe: Der angezeigte Name des Objekts (falls der Verzeichnisdatensatz ein 'name'-Attribut besitzt).</param>
        /// <param name="a_description">Ausgabe: Die Beschreibung des Eintrags eines Objekts, falls vorhanden.</param>
        /// <param name="a_classNamesLookup">Eingabe: Array von evtl. vorhandenen AD-Klassennamen.</param>
        private static void GetResourceBasicProperties(
            ATDirectoryObject       a_directoryObject, 
            out string              a_className, 
            out string              a_objectGuid, 
            out string              a_displayName, 
            out string              a_description,
            string[]                a_classNamesLookup
            ) 
        {            
            // Both start as empty strings, so an object without a name or description attribute
            // yields "" rather than null.
            a_displayName = "";
            a_description = "";

			// className is string.Empty when none of a_classNamesLookup appears on the object.
			a_className = GetClassName(a_directoryObject, a_classNamesLookup);
            a_objectGuid = a_directoryObject.ObjectGuid.ToString();

            if (a_directoryObject.Properties.Names.Contains("name") == true)
            {
                // Only the first value of the attribute is used, even if the directory returns
                // several.
                a_displayName = ((StringCollection)a_directoryObject.Properties["name"].Values)[0];
            }
            if (a_directoryObject.Properties.Names.Contains("description") == true)
            {
                a_description = ((StringCollection)a_directoryObject.Properties["description"].Values)[0];
            }
        }
        #endregion private Funktionen für Verzeichnisdienst

        /// <summary>
        /// Protokolliert eine Debug-Meldung zum Sender
        /// </summary>
        /// <param name="source">Sender/Quelle der Meldung</param>
        /// <param name="msg">Die Meldung</param>
        private void LogDebug(string source, string msg)
        {
            // The fixed string is wrapped in a lambda, so both overloads share the single log
            // level check below.
            LogDebug(source, () => msg);
        }

        /// <summary>
        /// Protokolliert eine Debug-Meldung für einen Sender, deren Meldungstext nur erzeugt wird, falls das Logging aktiviert ist.
        /// </summary>
        /// <param name="source">Sender/Quelle der Meldung</param>
        /// <param name="msg">Die Meldung</param>
        private void LogDebug(string source, Func<String> msg)
        {
            // msg is invoked only when DEBUG logging is enabled, so an expensive message text is
            // not built otherwise.
            if (LogConfig.Generic.IsLogEnabled(ATLogLevel.DEBUG))
            {
                LogConfig.Generic.LOG_DEBUG(source, msg());
            }
        }
        #endregion Methoden
    }
}
