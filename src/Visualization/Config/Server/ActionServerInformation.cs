/*
 * Gathers read-only server status for display. GetParameter builds a new information object and
 * fills it in turn with the control mode, two feature flags, health-manager warnings, two security
 * checks and the licensed system id. Execute only reports success, and GetActionInfo marks the
 * action hidden, so the action's data comes out through GetParameter. The security step checks
 * whether any super-admin has an email address. It also checks whether the stored password hash of
 * the user ATServices.UserXSAtlasAdminGuid equals the MD5 of "admin".
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.License;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.Visualization.Config.Server
{
	[ATVisualActionType(
		ActionType = ATVisualActionTypes.TypeView,
		ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.AuthenticationLevelDefault)]
	[ATVisualActionLogging(LoggingEnabled = false)]
	internal class ActionServerInformation : ATVisualAction
	{
		internal ActionServerInformation()
		{
		}

        public override string ActionID
		{
			get
			{
				return "AtlasServer.Settings.ActionServerInformation";
			}
        }

		public override string DisplayName
		{
			get
			{
                // An empty display name fits with the action being marked hidden in GetActionInfo.
                return String.Empty;
			}
		}

		public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
		{
			return new ATVisualActionResultOk();
		}

		public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
		{
			ATVisualActionInfo info = new ATVisualActionInfo(this.ActionID, this.DisplayName);
			// The only extra property is "Hidden", set to true.
			info.AddProperty("Hidden", true);
			return info;
		}

		public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
		{
			CFGAtlasServerInformation paramObject = new CFGAtlasServerInformation();
			InitControlMode(paramObject);
			InitFeatures(paramObject);
			InitHealthManagerWarnings(paramObject);
			InitSecurity(paramObject);
			InitSystemId(paramObject);
			return paramObject;
		}

		private void InitControlMode(CFGAtlasServerInformation param)
		{
			param.ControlMode = ATInstallation.ControlMode;
		}

		private void InitFeatures(CFGAtlasServerInformation param)
		{
			param.HasFeatureAnalytics = ATInstallation.HasFeature(ATInstallationFeatures.Feature_Analytics);
			param.HasFeatureConference_AnyDevice = ATInstallation.HasFeature(ATInstallationFeatures.Feature_Conference_AnyDevice);
		}

		private void InitHealthManagerWarnings(CFGAtlasServerInformation param)
		{
            param.HealthManagerWarnings = HealthManagement.ATHealthManagementServices.GetHealthManager().GetWarnings();
		}

		private void InitSecurity(CFGAtlasServerInformation param)
		{
			IATAdministratorManager mgr = null;
			// If the manager or the admin list is null, SuperadminWithEMailExists stays at the
			// value the new object was constructed with.
			if (null != (mgr = CALBEREL.Atlas.Config.Base.Administrator.AdministratorManager))
			{
				System.Collections.Generic.List<ATAdministrator> admins = null;
				if (null != (admins = mgr.AdminQueryAll()))
				{
					// AdminRole is tested as a bit mask, so a role with the super-admin bit plus
					// other bits still counts. An admin counts only if its EMail is also
					// non-blank; for example, a super-admin with an EMail of "  " is not counted.
					if (admins.Count(a => ((a.AdminRole & ATAdministratorRole.AdminRoleSuperAdmin) == ATAdministratorRole.AdminRoleSuperAdmin) && (!String.IsNullOrWhiteSpace(a.EMail))) > 0)
					{
						param.SuperadminWithEMailExists = true;
					}
				}
			}

			IATUserManager userManager = null;
			if (null != (userManager = CALBEREL.Atlas.Config.Base.User.UserManager))
			{
				byte[] savedHash = null;
				// The hash is read under a pushed system token. The finally pops it even when the
				// read throws, so the caller's token is restored.
				ATAuthenticationServices.PushSystemToken();
				try { savedHash = userManager.UserGetPasswordHash(ATServices.UserXSAtlasAdminGuid, UserIdType.Username); }
				catch { savedHash = null; }
				finally { ATAuthenticationServices.PopAuthenticationToken(); }
                
                if (savedHash != null)
				{
                    using (MD5 md5 = MD5.Create())
                    {
                        // The comparison hashes the UTF-16 (Encoding.Unicode) bytes of "admin". A
                        // stored hash only matches if it was made from the same bytes.
                        param.AdminPasswortIsDefault = savedHash.SequenceEqual(md5.ComputeHash(Encoding.Unicode.GetBytes("admin")));
                    }
				}
			}
		}

		private void InitSystemId(CFGAtlasServerInformation param)
		{
			ATLicensePackage licPackage = null;
			// Without an installed license package, ComputerIdentifier is left unset.
			if (null != (licPackage = CALBEREL.Atlas.Config.Base.License.LicenseConfiguration.GetInstalledLicensePackage()))
			{
				param.ComputerIdentifier = licPackage.SystemId;
			}
		}
	}
}
