/*
 * Walks a visual tree depth-first, hiding the action infos of each node it reaches and descending
 * into containers; the first non-null result from a child ends the walk and is passed up.
 */
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Config
{
	class HideActionCollectionVisitor : IATVisualVisitor
	{
		#region IATVisualVisitor Members

		public HideActionCollectionVisitor()
		{
		}

		public object Visit(IATVisualObject a_node, object a_param)
		{
			a_node.HideActionInfos();
			if (a_node.IsContainer())
			{
				ATVisualResourceContainer li_node = (ATVisualResourceContainer)a_node;
				foreach (IATVisualObject li_item in li_node)
				{
					object li_ret = li_item.Visit(this, a_param);
					if (li_ret != null)
					{
						return li_ret;
					}
				}
			}
			return null;
		}

		#endregion

	}
}
