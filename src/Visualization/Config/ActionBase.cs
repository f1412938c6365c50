/*
 * Base for visual actions, offering two helpers. One builds action info that is marked hidden
 * unless the object type is among the allowed ones. The other deletes the user objects found
 * beneath a directory parent, one at a time.
 */
namespace CALBEREL.Atlas.Visualization.Config
{
    using System.Linq;
    using CALBEREL.Atlas.Visualization;

    internal abstract class ActionBase : ATVisualAction
    {
        internal ActionBase()
        {
        }

        /// <summary>
        /// Example: objectType "user" with allowed types "group" and "ou" gives info carrying
        /// Hidden = true.
        /// </summary>
        protected ATVisualActionInfo BuildVisualActionInfo(string objectType, params string[] allowedObjectTypes)
        {
            var result = new ATVisualActionInfo(this.ActionID, this.DisplayName);
            if (!allowedObjectTypes.Contains(objectType))
            {
                result.AddProperty("Hidden", true);
            }

            return result;
        }

        /// <summary>
        /// Stops at the first delete that returns an error result and returns that result, leaving
        /// the later users in place. Deletes that return null or a non-error result count as
        /// success. When runningAsync is set, it pauses 100 ms between deletions.
        /// </summary>
        protected IATVisualActionResult CleanUpSubResources(CALBEREL.Atlas.ATGuid parentGuid, bool runningAsync)
        {
            var subResources = Directory.ATDirectoryServices.GetChildObjects(
                parentGuid,
                new[] {"objectGUID"},
                new[] {"user"},
                true);
            if (subResources != null)
            {
                var enumerator = subResources.GetEnumerator();
                enumerator.Reset();

                var deleteAction = new User.ActionUserDelete();

                while (enumerator.MoveNext())
                {
                    if (enumerator.Current is Directory.ATDirectoryObject dirObj)
                    {
                        var retAction = deleteAction.Execute(parentGuid.ToString(), dirObj.ObjectGuid.ToString(), null);

                        if (retAction != null && retAction.Result == ATVisualServices.EnActionResult.Error)
                        {
                            return retAction;
                        }

                        if (runningAsync)
                        {
                            System.Threading.Thread.Sleep(100);
                        }
                    }
                }
            }

            return new ATVisualActionResultOk();
        }
    }
}
