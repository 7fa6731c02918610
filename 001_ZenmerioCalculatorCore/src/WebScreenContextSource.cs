/*
 * Holds the HTML text that a web screen is built from.
 */
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Tabs;

namespace Zenmerio.Calculator.Core
{
	public class WebScreenContextSource : IContextSource
	{
		public string Html { get; set; }
		public WebScreenContextSource(string html)
		{
			Html = html;
		}
	}
}
