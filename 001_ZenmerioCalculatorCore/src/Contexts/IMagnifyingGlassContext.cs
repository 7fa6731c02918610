/*
 * Passes moved touch locations to the owner of the magnifying glass, and several points may arrive
 * in one call.
 */
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.SystemKeyboard;
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Contexts
{
	public interface IMagnifyingGlassContext
	{
		void HandleTouchesMovedInMagnifyingGlassOwner(IEnumerable<PointF> locations);
	}
}
