/*
 * Replaces every cell of an editable grid while deferring the redraw. The inner editor is told not
 * to invalidate, and then the whole container tree is invalidated once, only if content changed
 * and the caller asked for an immediate redraw.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Grid;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Graphics.Grid {
	static class EditableTextGridScrollContainerElementAdditions
	{
		public static bool UpdateAllContent(this EditableTextGridScrollContainerElement container,
				List<List<string>> strings, InvalidationTime invalidate)
		{
			var editor = container.ContentElement;
			// NotNow stops the editor from invalidating just its own area; the single tree-wide
			// invalidation below covers it instead.
			var neverInvalidate = invalidate.NotNow();
			var ret = editor.UpdateAllContent(strings, neverInvalidate);
			if (ret && invalidate.ShouldInvalidateNow)
				container.InvalidateAllTree();
			return ret;
		}
	}
}
