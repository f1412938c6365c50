// Stand-in for the Atlas server: the UM module's resources in the configuration tree: the fax
// queue, the SMS gateways, the auto attendants and the workflows, with their filters, and the UM
// module's action managers by name. The stand-in's server sends no faxes and has no SMS gateway,
// so those listings hold what its queue and gateway list hold: nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.UMS;

namespace CALBEREL.Atlas.Visualization.Config
{
    public static class UMSResourceService
    {
        public const string FaxQueueJobObjectType = "UMS.Fax.Queue.ObjectType";
        public const string SMSGatewayObjectType = "UMS.SMS.Gateway.ObjectType";
        public const string AutoAttendantObjectType = "UMS.PA.AutoAttendant.ObjectType";
        public const string WorkflowObjectType = "UMS.PA.Workflow.ObjectType";

        private static readonly List<CFGUMSFaxQueueJob> s_faxQueue = new List<CFGUMSFaxQueueJob>();
        private static readonly List<string> s_smsGateways = new List<string>();

        /// <summary>The UM module's object with the name, null when it has none.</summary>
        public static object GetObject(string a_objectName)
        {
            switch (a_objectName)
            {
                case ActionManagerUMS.ObjectName:
                    return ActionManagerUMS.Instance;
                default:
                    return null;
            }
        }

        public static IATVisualFilter GetFilterObject(string a_objectType)
        {
            string member;
            switch (a_objectType)
            {
                case "UMS.Fax.Queue.Container.ObjectType":
                    member = "Filter.UMS.Fax.Queue.Fulltext";
                    break;
                case "UMS.PA.AutoAttendantContainer":
                    member = "Filter.UMS.PA.AutoAttendants.Fulltext";
                    break;
                case "UMS.PA.WorkflowContainer":
                    member = "Filter.UMS.PA.Workflows.Fulltext";
                    break;
                default:
                    return ATVisualFilterFactory.CreateFilter(string.Empty, new Dictionary<string, IATVisualFilterElement>());
            }

            var elements = new Dictionary<string, IATVisualFilterElement>
            {
                { member, ATVisualFilterFactory.CreateFilterElement(member, member, new List<ATVisualFilterService.Operators> { ATVisualFilterService.Operators.Contains }, ATVisualFilterFactory.FilterElementType.String) },
            };
            return ATVisualFilterFactory.CreateFilter(a_objectType, elements);
        }

        public static ATVisualTransportContainer CreateFaxQueueResources(string a_containerID, IATVisualFilter a_filter)
        {
            var search = new ATSearchString(GetFulltext(a_filter));
            return new ATVisualTransportContainer(new ATVisualResourceCollection(
                FaxQueue().Where(j => search.Check(new[] { j.JobId, j.Sender, j.Recipient }))
                    .Select(j => CreateFaxQueueResource(a_containerID, j))));
        }

        public static ATVisualTransportContainer CreateSMSGatewayResources(string a_containerID)
        {
            lock (s_smsGateways)
            {
                return new ATVisualTransportContainer(new ATVisualResourceCollection(
                    s_smsGateways.Select(g => (IATVisualObject)new ATVisualResource(g, string.Empty, a_containerID, g, SMSGatewayObjectType, ActionManagerUMS.Instance, null))));
            }
        }

        public static ATVisualTransportContainer CreateAutoAttendantResources(string a_containerID, IATVisualFilter a_filter)
        {
            return CreateWorkflowResources(a_containerID, a_filter, true);
        }

        public static ATVisualTransportContainer CreateWorkflowResources(string a_containerID, IATVisualFilter a_filter)
        {
            return CreateWorkflowResources(a_containerID, a_filter, false);
        }

        /// <summary>The UM module's resource with the ID and object type, null when there is none.</summary>
        public static IATVisualObject GetAVObject(string a_objectID, string a_objectType)
        {
            switch (a_objectType)
            {
                case FaxQueueJobObjectType:
                    CFGUMSFaxQueueJob job = FaxQueue().FirstOrDefault(j => j.JobId == a_objectID);
                    return job == null ? null : CreateFaxQueueResource("00000000-0000-0000-0000-000000001490", job);
                case AutoAttendantObjectType:
                case WorkflowObjectType:
                    bool autoAttendant = a_objectType == AutoAttendantObjectType;
                    UMSWorkflowSerial workflow = UMSWorkflowManager.Instance.GetWorkflows()
                        .FirstOrDefault(w => w.IsAutoAttendant == autoAttendant && w.Guid.ToString().Equals(a_objectID, StringComparison.OrdinalIgnoreCase));
                    return workflow == null ? null : CreateWorkflowResource(autoAttendant ? "00000000-0000-0000-0000-000000001480" : "00000000-0000-0000-0000-000000001481", workflow);
                case SMSGatewayObjectType:
                    lock (s_smsGateways)
                    {
                        return s_smsGateways.Contains(a_objectID) ? new ATVisualResource(a_objectID, string.Empty, "00000000-0000-0000-0000-000000001472", a_objectID, SMSGatewayObjectType, ActionManagerUMS.Instance, null) : null;
                    }
                default:
                    return null;
            }
        }

        private static ATVisualTransportContainer CreateWorkflowResources(string a_containerID, IATVisualFilter a_filter, bool a_autoAttendants)
        {
            var search = new ATSearchString(GetFulltext(a_filter));
            return new ATVisualTransportContainer(new ATVisualResourceCollection(
                UMSWorkflowManager.Instance.GetWorkflows()
                    .Where(w => w.IsAutoAttendant == a_autoAttendants && search.Check(new[] { w.Name, w.Description }))
                    .OrderBy(w => w.Name, StringComparer.CurrentCultureIgnoreCase)
                    .Select(w => CreateWorkflowResource(a_containerID, w))));
        }

        private static IATVisualObject CreateWorkflowResource(string a_containerID, UMSWorkflowSerial a_workflow)
        {
            return new ATVisualResource(a_workflow.Name, a_workflow.Description, a_containerID, a_workflow.Guid.ToString(),
                a_workflow.IsAutoAttendant ? AutoAttendantObjectType : WorkflowObjectType, ActionManagerUMS.Instance, null);
        }

        private static IATVisualObject CreateFaxQueueResource(string a_containerID, CFGUMSFaxQueueJob a_job)
        {
            return new ATVisualResource(a_job.Recipient, a_job.Sender, a_containerID, a_job.JobId, FaxQueueJobObjectType, ActionManagerUMS.Instance, a_job);
        }

        private static List<CFGUMSFaxQueueJob> FaxQueue()
        {
            lock (s_faxQueue)
            {
                return s_faxQueue.OrderBy(j => j.Created).ToList();
            }
        }

        /// <summary>The text of the filter's full-text field (the first field that holds one).</summary>
        private static string GetFulltext(IATVisualFilter a_filter)
        {
            IATVisualFilterElement[] elements = a_filter == null ? null : a_filter.GetFilterElements();
            return elements == null ? null : elements.Where(e => e.FilterValue != null).Select(e => Convert.ToString(e.FilterValue).Trim()).FirstOrDefault(v => v.Length > 0);
        }
    }
}
