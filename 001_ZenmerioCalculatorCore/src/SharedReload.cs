/*
 * Applies reloaded table data to the calculator window and to each tab's context stack. It
 * proceeds only when AnyType.ReturningNullCheck(tables) holds, and re-enters itself on the main
 * thread when called from elsewhere. It then merges non-global data into the window's current
 * tables if they are a different object and has the main context reload. Tabs whose root context
 * implements ILoad get a newly created root context, identified by the tab's display string.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Navigation;
using Zenmerio.Common.Tabs;
using Zenmerio.DataLayer;
using Zenmerio.DataLayer.UserData;
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core
{
	public static class SharedReload
	{

		public static void HandleCalculatorReload<TTabContextStack>(TableCache tables, IGetNativeObject helper, CalculatorWindowContext mainContext, Dictionary<Tab, TTabContextStack> frontEnd)
			where TTabContextStack : ITabContextStack
		{
			if (AnyType.ReturningNullCheck(tables))
			{
				if (!CalculatorThreadInfo.IsMainThread())
				{
					// Returning right after the re-dispatch means the rest of the method runs only
					// on the main thread.
					helper.PerformOnMainThread(() => HandleCalculatorReload(tables, helper, mainContext, frontEnd), true);
					return;
				}


				var currentTables = mainContext.GetTablesViaWM();
				if (tables != currentTables)
				{
					currentTables.UpdateNonGlobal(tables);
				}
				
				mainContext.HandleDataReload();

				foreach (var tuple in frontEnd)
				{
					// Keys that are not a GenericCalculatorTab are skipped.
					var tab = tuple.Key as GenericCalculatorTab;
					if (tab == null) continue;

					var contextStack = (IContextStack)tuple.Value;

					if (contextStack.GetRootContext() is ILoad)
					{
						var rootContext = tab.CreateRootCalculatorContext(mainContext);
						var identifier = tuple.Key.DisplayString;
						contextStack.HandleReload(rootContext, identifier);
					}
				}
			}
		}

		
	}
}
