/*
 * Row container whose measure and arrange strategy defaults to AskingRow. The factory builds the
 * row first and then asks a callback for its children, so the children can be created with the
 * finished row as their parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Common.Graphics
{
	public class RowElement<TChild> : ListElement<TChild>
	where TChild : IElement
	{
		public RowElement(IElement parent, IMeasureFamilyN measureArrangeStrategy = null) : base(parent)
		{
			MeasureArrangeStrategy = measureArrangeStrategy ?? FamilyMeasureStrategiesN.AskingRow;
		}
	}

	public static class RowElements
	{
		public static RowElement<TChild> Create<TChild>(IElement parent, Func<RowElement<TChild>, IEnumerable<TChild>> children = null, IMeasureFamilyN measureArrangeStrategy = null)
			where TChild : IElement
		{
			if (children == null)
			{
				// A missing callback yields an empty row.
				children = (row) => Enumerable.Empty<TChild>();
			}

			var mas = measureArrangeStrategy ?? FamilyMeasureStrategiesN.AskingRow;
			var realRow = new RowElement<TChild>(parent, mas);
			// Each child goes through Add, which sets its parent to the row.
			foreach (var child in children(realRow))
			{
				realRow.Add(child);
			}
			return realRow;
		}
	}
}
