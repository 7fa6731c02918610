/*
 * Lets an object hand back a Tab through one GetTab method.
 */
using Zenmerio.Common.Tabs;

namespace Zenmerio.Common
{
	public interface IGetTab
	{
		Tab GetTab();
	}
}
