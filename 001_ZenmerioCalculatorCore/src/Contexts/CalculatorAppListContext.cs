/*
 * Lists two calculator apps and then an app icon. Each app row pushes a web screen built from a
 * bundled HTML resource with its own title. Each screen is handed to PushContext as a delegate, so
 * it is not built while the rows are enumerated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core;
using Zenmerio.Common;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Contexts
{
	public class CalculatorAppListContext : ListScreenContext
	{
		/// <summary>
		/// Rows are yielded lazily and in a fixed order: the Pro page, then the free page, then the
		/// icon.
		/// </summary>
		public override IEnumerable<IListItem> GetRowsForModel()
		{
			{ 
				Func<WebScreenContext> proBlock = () => WebScreenContexts.FromResourceFile("Html.CalculatorFromCat.html", PlatformApp.Current.ResourceProvider, new string[] { "EduCalc Pro" });

				yield return ListItems.PushContext("EduCalc Pro", proBlock);
			}

			{ 
				Func<WebScreenContext> freeBlock = () => WebScreenContexts.FromResourceFile("Html.FreeCalculatorFromCat.html", PlatformApp.Current.ResourceProvider, new string[] { "EduCalc" });

				yield return ListItems.PushContext("EduCalc", freeBlock);
			}
 
			// The icon comes from the calculator resource provider, not from the PlatformApp
			// provider that the HTML pages use.
			IDrawerModel imageNoBorderNoEdge = new ImageDrawerModel("AppIcons.CalculatorAppIcon", AppType.Current.GetCalculatorResourceProvider(), default(SizeF), true);
			imageNoBorderNoEdge.SetStyleSheet(StyleSheets.BlackTextOnWhiteBackground);
			yield return ListItems.Drawer(imageNoBorderNoEdge);
		}


		public override TitleBarInfo GetTitleBarInfo(bool tryHard)
		{
			return new TitleBarInfo("By the author", null, null);
		}
	}
}
