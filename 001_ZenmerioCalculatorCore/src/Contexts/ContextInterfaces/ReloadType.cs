using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common.Collections;

namespace Zenmerio.Calculator.Core.Contexts.ContextInterfaces
{
	/**
	 * Reload mode

	 */
	public enum ReloadType
	{
		/**
		 * Data has not changed -> no reload required!
		 */
		None,
		/**
		 * Data changed -> reload from top level down.
		 */
		Full,
		/**
		 * Data changed -> reload only listview's rows.
		 */
		ListViewRows
	}
}
