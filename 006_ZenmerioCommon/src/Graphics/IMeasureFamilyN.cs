/*
 * Layout strategy for any number of children: children are measured, then arranged within the
 * internal space, and the parent's own size is measured only after its children, as the last
 * method requires.
 */
using System.Drawing;
using System.Collections.Generic;

namespace Zenmerio.Common.Graphics
{
	public interface IMeasureFamilyN
	{
		void MeasureChildren(ILayoutNode element, SizeF internalAvailable);
		void UnadjustedArrangeChildren(SizeF internalAvailable, ILayoutNode parent, IEnumerable<ILayoutNode> children);
		SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(ILayoutNode parent, SizeF internalAvailable);
	}
}
