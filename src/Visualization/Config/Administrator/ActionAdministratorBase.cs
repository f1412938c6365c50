using System;
using System.Linq;
using CALBEREL.Atlas.Config;
using Base = CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Visualization;


namespace CALBEREL.Atlas.Visualization.Config.Administrator
{
	using User = CALBEREL.Atlas.User;
	/// <summary>
	/// Shared mapping between an ATAdministrator and its CFGAdministrator form, including which
	/// fields the current client may edit.
	/// </summary>
	internal abstract class ActionAdministratorBase : ATVisualAction
	{
		#region public functions

		/// <summary>
		/// Fills param from admin and sets edit rights per field. These depend on the client's
		/// superadmin role, whether admin is the client's own account or the default admin, the
		/// installed product and the UC feature.
		/// </summary>
		protected void InitParamFromAdmin(User.ATAdministrator admin, CFGAdministrator param)
		{
			param.Accountname = admin.AccountName;
			param.Description = admin.Description;            
            param.EMail = admin.EMail;
			param.Firstname = admin.FirstName;
			param.Lastname = admin.LastName;
			param.LockDescription = admin.LockDescription;
			param.Locked = admin.Locked;
			param.Id = admin.ObjectGuid.ToString();

			// The default admin is recognised only by this fixed GUID string; being it disables or
			// locks most fields below.
			param.IsDefaultAdmin = admin.ObjectGuid.ToString().Equals("00000000-0000-0000-0000-000000000004");

			param.PasswordComplexity = Base.User.UserManager.GetPasswordComplexity(admin.ObjectGuid);

			// A role is true only when all its bits are set in AdminRole.
			param.RoleConfigConnector = (admin.AdminRole & User.ATAdminRoleEnum.EnAdminRoleConfigConnector) == User.ATAdminRoleEnum.EnAdminRoleConfigConnector;
			param.RoleConfigVoicemail = (admin.AdminRole & User.ATAdminRoleEnum.EnAdminRoleConfigVoicemail) == User.ATAdminRoleEnum.EnAdminRoleConfigVoicemail;
			param.RoleConfigWorkgroups = (admin.AdminRole & User.ATAdminRoleEnum.EnAdminRoleConfigWorkgroups) == User.ATAdminRoleEnum.EnAdminRoleConfigWorkgroups;
			param.RoleDashboardDesigner = (admin.AdminRole & User.ATAdminRoleEnum.EnAdminRoleDashboardDesigner) == User.ATAdminRoleEnum.EnAdminRoleDashboardDesigner;
			param.RoleDataProtectionOfficer = (admin.AdminRole & User.ATAdminRoleEnum.EnAdminRoleDataProtectionOfficer) == User.ATAdminRoleEnum.EnAdminRoleDataProtectionOfficer;
			param.RoleTeamDeskEditor = (admin.AdminRole & User.ATAdminRoleEnum.EnAdminRoleTeamDeskEditor) == User.ATAdminRoleEnum.EnAdminRoleTeamDeskEditor;
			param.RoleSuperadmin = (admin.AdminRole & User.ATAdminRoleEnum.EnSuperadmin) == User.ATAdminRoleEnum.EnSuperadmin;

			// An empty GUID marks an admin not yet stored; its password is cleared.
			if (admin.ObjectGuid.Equals(ATGuid.EmptyGuid()))
			{
				param.Password = null;
			}

			// Every branch is listed, marked selected when admin already has it, ordered by Value.
			// Keys are GUID strings that InitAdminFromParam parses back.
			param.ListBranches.AddRange(
				Base.Branch.Branches.Select(b => new ATVisualListItem(b.ObjectGuid.ToString(), b.Name, admin.ListBranches.Exists(ab => { return ab.Equals(b.ObjectGuid); }))).OrderBy(li => li.Value));

			// Felder definieren, die je nach Berechtigungen ausgeblendet/readonly sind ( Config/Administratoren/Rollen )

			var isUCEnabled = Atlas.Config.ATInstallation.HasFeature(Atlas.Config.ATInstallationFeatures.FeatureUnifiedCommunications);
			// These describe who is editing, taken from the client session, not the admin being
			// edited.
			var isAdminSuper = Base.Administrator.HasRoleSuperadmin;
			var isMyAccount = admin.ObjectGuid.Equals(Security.ATAuthenticationServices.ClientIdentity.UserGuid);

			// The installed product is read from the registry on every call.
			var isNuRecProduct = new ATProductInfoFromRegistry().GetInstalledProduct() == ATProductCALBEREL.NuRec;

			// Only a superadmin may edit the account name, and never the default admin's;
			// otherwise Disabled, not Readonly.
			param.SetParameterInfo(new ATVisualParameterInfo(
                "Accountname",
				Base.ResX.Ids_ActionAdministratorAccountname,
				true,
                string.Empty)
            {
                VisualInfo = !param.IsDefaultAdmin && isAdminSuper ?
                    ATVisualServices.EnVisualInfo.Enabled : ATVisualServices.EnVisualInfo.Disabled // Das Feld darf nur bearbeitbar sein, falls nicht der Defaultadmin
            }
           );
			param.SetParameterInfo(new ATVisualParameterInfo(
                "Description",
				Base.ResX.Ids_ActionAdministratorDescription,
				false,
                string.Empty)
            {
                VisualInfo = !param.IsDefaultAdmin ? // Das Feld darf nur bearbeitbar sein, falls nicht der Defaultadmin
                    ATVisualServices.EnVisualInfo.Enabled : ATVisualServices.EnVisualInfo.Disabled
            }
           );
			// No VisualInfo here or for Password, so both keep the ATVisualParameterInfo default
			// for every admin.
			param.SetParameterInfo(new ATVisualParameterInfo(
                "EMail",
				Base.ResX.Ids_ActionAdministratorEMail,
				false,
                string.Empty)
            );
			param.SetParameterInfo(new ATVisualParameterInfo(
                "Firstname",
				Base.ResX.Ids_ActionAdministratorFirstname,
				false,
                string.Empty)
            {
                VisualInfo = !param.IsDefaultAdmin ? // Das Feld darf nur bearbeitbar sein, falls nicht der Defaultadmin
                    ATVisualServices.EnVisualInfo.Enabled : ATVisualServices.EnVisualInfo.Disabled
			}
           );
			param.SetParameterInfo(new ATVisualParameterInfo(
                "Lastname",
				Base.ResX.Ids_ActionAdministratorLastname,
				true,
                string.Empty)

            {
                VisualInfo = !param.IsDefaultAdmin ? // Das Feld darf nur bearbeitbar sein, falls nicht der Defaultadmin
                    ATVisualServices.EnVisualInfo.Enabled : ATVisualServices.EnVisualInfo.Disabled
			}
           );
			// Branches and roles share one rule: editable only by a superadmin, never for the
			// default admin, one's own account or on NuRec. So an admin can never widen their own
			// rights here.
			param.SetParameterInfo(new ATVisualParameterInfo(
				"ListBranches",
				Base.ResX.Ids_ActionAdministratorListBranches,
				false,
				string.Empty)
			{
				VisualInfo = !param.IsDefaultAdmin && !isMyAccount && !isNuRecProduct && isAdminSuper ? // Admins mit Rolle Superadmin, dürfen alle Felder, die nicht MyAccount oder den Defaultadmin angehen, bearbeiten
					ATVisualServices.EnVisualInfo.Enabled : ATVisualServices.EnVisualInfo.Readonly // Alle anderen Admins dürfen nur lesen
			}
			);
		    // The lock fields apply the same rule without the NuRec check.
		    param.SetParameterInfo(new ATVisualParameterInfo(
				"LockDescription",
				Base.ResX.Ids_ActionAdministratorLockDescription,
				false,
				string.Empty)
			{
				VisualInfo = !param.IsDefaultAdmin && !isMyAccount && isAdminSuper ? // Admins mit Rolle Superadmin, dürfen alle Felder, die nicht MyAccount oder den Defaultadmin angehen, bearbeiten
					ATVisualServices.EnVisualInfo.Enabled : ATVisualServices.EnVisualInfo.Readonly // Alle anderen Admins dürfen nur lesen
			}
			);
			param.SetParameterInfo(new ATVisualParameterInfo(
               "Locked",
				Base.ResX.Ids_ActionAdministratorLocked,
				true,
                string.Empty)
            {
                VisualInfo = !param.IsDefaultAdmin && !isMyAccount && isAdminSuper ? // Admins mit Rolle Superadmin, dürfen alle Felder, die nicht MyAccount oder den Defaultadmin angehen, bearbeiten
                    ATVisualServices.EnVisualInfo.Enabled : ATVisualServices.EnVisualInfo.Readonly // Alle anderen Admins dürfen nur lesen
            }
           );
			param.SetParameterInfo(new ATVisualParameterInfo(
                "Password",
				Base.ResX.Ids_ActionAdministratorPassword,
				true,
                string.Empty)
           );
			param.SetParameterInfo(new ATVisualParameterInfo(
                "RoleConfigConnector",
				Base.ResX.Ids_ActionAdministratorRoleConfigConnector,
				true,
                string.Empty)
            {
                VisualInfo = !param.IsDefaultAdmin && !isMyAccount && !isNuRecProduct && isAdminSuper ? // Admins mit Rolle Superadmin, dürfen alle Felder, die nicht MyAccount oder den Defaultadmin angehen, bearbeiten
                    ATVisualServices.EnVisualInfo.Enabled : ATVisualServices.EnVisualInfo.Readonly // Alle anderen Admins dürfen nur lesen
            }
           );
			// The voicemail role additionally needs the UC feature.
			param.SetParameterInfo(new ATVisualParameterInfo(
                "RoleConfigVoicemail",
				Base.ResX.Ids_ActionAdministratorRoleConfigVoicemail,
				true,
                string.Empty)
            {
                VisualInfo = !param.IsDefaultAdmin && !isMyAccount && !isNuRecProduct && isAdminSuper && isUCEnabled ? // Admins mit Rolle Superadmin, dürfen alle Felder, die nicht MyAccount oder den Defaultadmin angehen, bearbeiten
                    ATVisualServices.EnVisualInfo.Enabled : ATVisualServices.EnVisualInfo.Readonly // Alle anderen Admins dürfen nur lesen
            }
           );
			param.SetParameterInfo(new ATVisualParameterInfo(
                "RoleConfigWorkgroups",
				Base.ResX.Ids_ActionAdministratorRoleConfigWorkgroups,
				true,
                string.Empty)
            {
                VisualInfo = !param.IsDefaultAdmin && !isMyAccount && !isNuRecProduct && isAdminSuper ? // Admins mit Rolle Superadmin, dürfen alle Felder, die nicht MyAccount oder den Defaultadmin angehen, bearbeiten
                    ATVisualServices.EnVisualInfo.Enabled : ATVisualServices.EnVisualInfo.Readonly // Alle anderen Admins dürfen nur lesen
            }
           );
			param.SetParameterInfo(new ATVisualParameterInfo(
                "RoleDashboardDesigner",
				Base.ResX.Ids_ActionAdministratorRoleDashboardDesigner,
				true,
                string.Empty)
            {
                VisualInfo = !param.IsDefaultAdmin && !isMyAccount && !isNuRecProduct && isAdminSuper ? // Admins mit Rolle Superadmin, dürfen alle Felder, die nicht MyAccount oder den Defaultadmin angehen, bearbeiten
                    ATVisualServices.EnVisualInfo.Enabled : ATVisualServices.EnVisualInfo.Readonly // Alle anderen Admins dürfen nur lesen
            }
           );

			param.SetParameterInfo(new ATVisualParameterInfo(
                "RoleDataProtectionOfficer",
				Base.ResX.Ids_ActionAdministratorRoleDataProtectionOfficer,
				true,
                string.Empty)
            {
                VisualInfo = !param.IsDefaultAdmin && !isMyAccount && !isNuRecProduct && isAdminSuper ? // Admins mit Rolle Superadmin, dürfen alle Felder, die nicht MyAccount oder den Defaultadmin angehen, bearbeiten
                    ATVisualServices.EnVisualInfo.Enabled : ATVisualServices.EnVisualInfo.Readonly // Alle anderen Admins dürfen nur lesen
            }
            );

			param.SetParameterInfo(new ATVisualParameterInfo(
                "RoleSuperadmin",
				Base.ResX.Ids_ActionAdministratorRoleSuperadmin,
				true,
                string.Empty)
            {
                VisualInfo = !param.IsDefaultAdmin && !isMyAccount && !isNuRecProduct && isAdminSuper ? // Admins mit Rolle Superadmin, dürfen alle Felder, die nicht MyAccount oder den Defaultadmin angehen, bearbeiten
                    ATVisualServices.EnVisualInfo.Enabled : ATVisualServices.EnVisualInfo.Readonly // Alle anderen Admins dürfen nur lesen
            }
            );
			param.SetParameterInfo(new ATVisualParameterInfo(
                "RoleTeamDeskEditor",
				Base.ResX.Ids_ActionAdministratorRoleTeamDeskEditor,
				true,
                string.Empty)
            {
                VisualInfo = !param.IsDefaultAdmin && !isMyAccount && !isNuRecProduct && isAdminSuper ? // Admins mit Rolle Superadmin, dürfen alle Felder, die nicht MyAccount oder den Defaultadmin angehen, bearbeiten
                    ATVisualServices.EnVisualInfo.Enabled : ATVisualServices.EnVisualInfo.Readonly // Alle anderen Admins dürfen nur lesen
            });
		}

		/// <summary>
		/// Writes the form back into admin. Throws before any field changes when a locked admin has
		/// no lock description.
		/// </summary>
		protected void InitAdminFromParam(User.ATAdministrator admin, CFGAdministrator param)
		{
			if (param.Locked)
			{
				if (String.IsNullOrWhiteSpace(param.LockDescription))
				{
					throw new Exception(Base.ResX.Ids_ActionAdministratorLockDescriptionMissing);
				}
			}	
			else 
			{
				// Unlocking drops the description so no old lock text is written to admin.
				param.LockDescription = null;
			}

            admin.AccountName = param.Accountname;
			admin.Description = param.Description;
            admin.EMail = param.EMail;
			admin.FirstName = param.Firstname;
			admin.LastName = param.Lastname;
			admin.LockDescription = param.LockDescription;
			admin.Locked = param.Locked;
			// Replaces AdminRole as a whole. Unchecked roles add EnAdminRoleNone, so with only
			// Connector and Superadmin checked the result is EnAdminRoleConfigConnector |
			// EnSuperadmin, and any other bit admin had is dropped.
			admin.AdminRole =
				(param.RoleConfigConnector ? User.ATAdminRoleEnum.EnAdminRoleConfigConnector : User.ATAdminRoleEnum.EnAdminRoleNone) |
				(param.RoleConfigVoicemail ? User.ATAdminRoleEnum.EnAdminRoleConfigVoicemail : User.ATAdminRoleEnum.EnAdminRoleNone) |
				(param.RoleConfigWorkgroups ? User.ATAdminRoleEnum.EnAdminRoleConfigWorkgroups : User.ATAdminRoleEnum.EnAdminRoleNone) |
				(param.RoleDashboardDesigner ? User.ATAdminRoleEnum.EnAdminRoleDashboardDesigner : User.ATAdminRoleEnum.EnAdminRoleNone) |
				(param.RoleDataProtectionOfficer ? User.ATAdminRoleEnum.EnAdminRoleDataProtectionOfficer : User.ATAdminRoleEnum.EnAdminRoleNone) |
				(param.RoleTeamDeskEditor ? User.ATAdminRoleEnum.EnAdminRoleTeamDeskEditor : User.ATAdminRoleEnum.EnAdminRoleNone) |
				(param.RoleSuperadmin ? User.ATAdminRoleEnum.EnSuperadmin: User.ATAdminRoleEnum.EnAdminRoleNone);

			// A new admin with an empty Id gets a fresh GUID; existing admins keep theirs.
			if (param.Id.Equals(ATGuid.EmptyGuid().ToString()))
			{
				admin.ObjectGuid = ATGuid.NewGuid();
			}

			// The PasswordUnchanged value means the field was not edited, so the stored password
			// stays.
			if (!param.PasswordInternal.Equals(CFGAdministrator.PasswordUnchanged))
			{
				admin.Password = param.PasswordInternal;
			}

			// Only selected items are kept. Keys must be GUID strings, as InitParamFromAdmin
			// writes them.
			admin.ListBranches = param.ListBranches.Where(b => b.Selected).Select(b => new ATGuid(b.Key)).ToList();
		}

		#endregion public functions

		#region constructor/destructor

		protected ActionAdministratorBase()
		{
		}

		#endregion constructor/destructor
	}
}
