/*
 * Shared base for the branch actions. It copies data between an ATBranch and its CFGBranch edit
 * form in both directions. InitParamFromBranch fills the form from a branch and registers a label
 * and visibility for each field. InitBranchFromParam writes an edited form back onto a branch.
 * Both use the same ten function names, which must match the CFGBranch Function properties and the
 * ResX Ids_WorkstationFunction labels, because both are looked up by reflection from those names.
 * A function counts as Blocked exactly when its name appears in the branch's Functions list.
 */
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Template;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using System;
using System.Linq;

namespace CALBEREL.Atlas.Visualization.Config.Branch
{
    internal abstract class ActionBranchBase : ActionBase
    {
        protected void InitParamFromBranch(ATBranch branch, CFGBranch param, bool duplicate = false)
        {
            // Each function maps to Blocked when its name is listed in branch.Functions and to
            // Unblocked otherwise. The string must match the name that InitBranchFromParam writes
            // back. For example, a list of ["Fax"] yields FunctionFax Blocked and the other nine
            // Unblocked.
            param.FunctionCollaboration = branch.Functions.Contains("Collaboration") ? ATTemplateFunctionTypes.Blocked : ATTemplateFunctionTypes.Unblocked;
            param.FunctionContactList = branch.Functions.Contains("ContactList") ? ATTemplateFunctionTypes.Blocked : ATTemplateFunctionTypes.Unblocked;
            param.FunctionFax = branch.Functions.Contains("Fax") ? ATTemplateFunctionTypes.Blocked : ATTemplateFunctionTypes.Unblocked;
            param.FunctionInstantMessaging = branch.Functions.Contains("InstantMessaging") ? ATTemplateFunctionTypes.Blocked : ATTemplateFunctionTypes.Unblocked;
            param.FunctionMobileControl = branch.Functions.Contains("MobileControl") ? ATTemplateFunctionTypes.Blocked : ATTemplateFunctionTypes.Unblocked;
            param.FunctionPresence = branch.Functions.Contains("Presence") ? ATTemplateFunctionTypes.Blocked : ATTemplateFunctionTypes.Unblocked;
            param.FunctionSms = branch.Functions.Contains("Sms") ? ATTemplateFunctionTypes.Blocked : ATTemplateFunctionTypes.Unblocked;
            param.FunctionTelephony = branch.Functions.Contains("Telephony") ? ATTemplateFunctionTypes.Blocked : ATTemplateFunctionTypes.Unblocked;
            param.FunctionVoicemail = branch.Functions.Contains("Voicemail") ? ATTemplateFunctionTypes.Blocked : ATTemplateFunctionTypes.Unblocked;
            param.FunctionFederation = branch.Functions.Contains("Federation") ? ATTemplateFunctionTypes.Blocked : ATTemplateFunctionTypes.Unblocked;
            // With duplicate set, the description starts empty and the name gets the duplicate
            // suffix, so "Head Office" becomes "Head Office - " plus the localized text. Id still
            // carries the source branch's guid.
            param.Description = duplicate ? string.Empty : branch.Description;
            param.Id = branch.ObjectGuid.ToString();
            param.Name = duplicate ? (branch.Name + " - " + ResX.Ids_ActionBranchDuplicate) : branch.Name;
            // Builds a lookup from function name to its localized label. Each label is read from
            // the static ResX property named Ids_WorkstationFunction plus the function name,
            // matched case-insensitively. Adding a function therefore needs both a matching
            // resource and an entry in this array.
            var functionsConfigureTuple = new[] { "Collaboration", "ContactList",
                "Fax", "InstantMessaging", "MobileControl",
                "Presence", "Sms", "Telephony",
                "Voicemail", "Federation" }
                .Select(f => new { Function = f, LableText = (string)typeof(ResX).GetProperty($"Ids_WorkstationFunction{ f }",
                                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.GetProperty).GetValue(null) })
                .ToDictionary(i => i.Function, i => i);
            // The Fax, Sms and Voicemail fields are shown only when the installation has the
            // matching feature. MobileControl and Federation depend on configuration flags
            // instead, and the other functions keep the default visibility.
            var faxActivated = ATInstallation.HasFeature(ATInstallationFeatures.Fax);
            var smsActivated = ATInstallation.HasFeature(ATInstallationFeatures.Sms);
            var voicemailActivated = ATInstallation.HasFeature(ATInstallationFeatures.Voicemail);
            // Description is the only field registered with false as the third argument; every
            // other field, including Name, passes true.
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(CFGBranch.Description), ResX.Ids_Description, false, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(CFGBranch.FunctionCollaboration), functionsConfigureTuple["Collaboration"].LableText, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(CFGBranch.FunctionContactList), functionsConfigureTuple["ContactList"].LableText, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(CFGBranch.FunctionFax), functionsConfigureTuple["Fax"].LableText, true, string.Empty) { VisualInfo = (faxActivated ? ATVisualServices.EnVisualInfo.Editable : ATVisualServices.EnVisualInfo.Hidden) });
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(CFGBranch.FunctionInstantMessaging), functionsConfigureTuple["InstantMessaging"].LableText, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(CFGBranch.FunctionMobileControl), functionsConfigureTuple["MobileControl"].LableText, true, string.Empty) { VisualInfo = (ATConfigFile.MobileControlConfigurationEnabled ? ATVisualServices.EnVisualInfo.Editable : ATVisualServices.EnVisualInfo.Hidden) });
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(CFGBranch.FunctionPresence), functionsConfigureTuple["Presence"].LableText, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(CFGBranch.FunctionSms), functionsConfigureTuple["Sms"].LableText, true, string.Empty) { VisualInfo = (smsActivated ? ATVisualServices.EnVisualInfo.Editable : ATVisualServices.EnVisualInfo.Hidden) });
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(CFGBranch.FunctionTelephony), functionsConfigureTuple["Telephony"].LableText, true, string.Empty));
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(CFGBranch.FunctionVoicemail), functionsConfigureTuple["Voicemail"].LableText, true, string.Empty) { VisualInfo = (voicemailActivated ? ATVisualServices.EnVisualInfo.Editable : ATVisualServices.EnVisualInfo.Hidden) });
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(CFGBranch.FunctionFederation), functionsConfigureTuple["Federation"].LableText, true, string.Empty) { VisualInfo = (ATConfigFile.IsFederationActivated ? ATVisualServices.EnVisualInfo.Editable : ATVisualServices.EnVisualInfo.Hidden) });
            param.SetParameterInfo(new ATVisualParameterInfo(nameof(CFGBranch.Name), ResX.Ids_Name, true, string.Empty));
        }

        protected void InitBranchFromParam(ATBranch branch, CFGBranch param)
        {
            // Reads each CFGBranch Function property by reflection from the function name, so the
            // property names must stay "Function" plus the exact name. The resulting list keeps
            // the array order.
            var functions = new[] { "Collaboration", "ContactList",
                "Fax", "InstantMessaging", "MobileControl",
                "Presence", "Sms", "Telephony",
                "Voicemail", "Federation" }
                .Select(f => new { Function = f, BranchActivation = (ATTemplateFunctionTypes)typeof(CFGBranch).GetProperty($"Function{ f }",
                                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.GetProperty).GetValue(param) })
                .ToList();
            branch.Description = param.Description;
            // Only Blocked functions are stored, in array order. For example, FunctionSms and
            // FunctionFax Blocked gives ["Fax", "Sms"], and all Unblocked gives an empty list.
            branch.Functions = functions.Where(f => f.BranchActivation == ATTemplateFunctionTypes.Blocked).Select(f => f.Function).ToList();
            branch.Name = param.Name;
            // A form whose Id is the empty guid string gets a fresh guid. Any other Id leaves the
            // branch's existing ObjectGuid untouched, so the Id text is never parsed back onto the
            // branch.
            if (param.Id.Equals(ATGuid.EmptyGuid().ToString()))
            {
                branch.ObjectGuid = ATGuid.NewGuid();
            }
        }
    }
}
