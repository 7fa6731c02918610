/*
 * A window context that owns a TabContext built by the AppType from an optional custom tab order,
 * and that returns itself so IGetTabbedWindowContext helpers can reach the tabs.
 */
using System.Collections.Generic;
using Zenmerio.Common.Tabs;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common
{
	public class TabbedWindowContext : WindowContext, ITabbedWindowContext, IGetTabbedWindowContext
	{
		public TabContext TabContext {
			get;
			set;
		}

		public TabbedWindowContext(AppType appType, List<string> customTabOrder=null)
		{
			TabContext = appType.CreateTabContext(customTabOrder);
		}

		public TabContext GetTabContext()
		{
			return TabContext;
		}

		public ITabbedWindowContext GetTabbedWindowContext()
		{
			return this;
		}
	}
}
