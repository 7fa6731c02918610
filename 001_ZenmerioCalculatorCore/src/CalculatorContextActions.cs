/*
 * Loads a record's HTML page and turns it into a screen that can be pushed from a function list.
 * GetHtml resolves the record name through the root's inbound links to a file under the
 * uncompressed directory, reads it, and wraps the text. FunctionListChildWebScreenContextAction
 * pairs that loader with a builder that makes a child web screen from the loaded text, or a
 * missing-file screen when nothing was loaded.
 */
using Zenmerio.Common;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Navigation;
using Zenmerio.Common.Tabs;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Calculator.Core
{
	public static class CalculatorContextActions
	{
		/// <summary>
		/// Returns null, rather than throwing, when there is no root, no link table, or no link for
		/// recordName. Otherwise it reads "&lt;link&gt;.html" from the directory. It waits on
		/// LinksAreReady before the lookup.
		/// </summary>
		public async static Task<WebScreenContextSource> GetHtml(string recordName)
		{
			var any = await ReferenceContexts.AnyRootAsync();
			ReferenceContext.LinksAreReady.Wait();
			var name = any?.InboundLinks?.GetValueOrDefault(recordName);
			if (name == null)
				return null;
			var path = any.MetaModel.UncompressedDirectoryPath;
			var full = any.PathCombiner(path, name + ".html");
			var thing = await any.GetString(full);
			var model = new WebScreenContextSource(thing);
			return model;

		}
		public static ContextAction FunctionListChildWebScreenContextAction(string recordName)
		{
			Func<Task<WebScreenContextSource>> src = () => GetHtml(recordName);
			// Stays null, so every child screen built here gets a null guid.
			string guid = null;
			Func<IScreenContext, WebScreenContextSource, IScreenContext> name = (IScreenContext parent, WebScreenContextSource source) =>
			{
				var html = source?.Html;
				// A null source or a null Html field both lead to the missing-file screen.
				if (html == null)
					return SpecificTextScreenContexts.MissingFile();
				var store = ReferenceContexts.ExistingAnyRoot();

				var child = WebScreenContexts.ChildWebScreenContext(store, store.MetaModel, recordName, guid, html, true);
				return child;
			};
			// The action gets three arguments: the loader, the screen builder and recordName.
			var action = ContextActions.PreppedPush<FunctionListContext, WebScreenContextSource>(src, name, recordName);
			return action;
		}
    }
}
