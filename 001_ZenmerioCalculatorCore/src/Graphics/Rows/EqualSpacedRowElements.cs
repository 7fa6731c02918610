/*
 * Builds an equal-spaced row under the given parent and adds each child to it in list order.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.Rows
{
	internal static class EqualSpacedRowElements
	{
		public static EqualSpacedRowElement<TEntry> Create<TEntry>(IElement parent, List<TEntry> children) where TEntry : IElement
		{
			var ret = new EqualSpacedRowElement<TEntry>(parent);
			foreach (TEntry child in children)
			{
				ret.Add(child);
			}
			return ret;
		}
	}
}
