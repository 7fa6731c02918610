/*
 * Supplies the Table screen's title bar, with an Options right button.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
	internal static class TableContextStatics
	{
		public static TitleBarInfo GetTitleBarInfo()
		{
			return TitleBarInfos.WithButtons("Table", "Options", null);
		}
	}
}
