/*
 * Row element that assigns its children no fixed widths, with a non-generic form for plain
 * IElement children.
 */
using Zenmerio.Calculator.Core.Graphics.Framework;
using System.Collections.Generic;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
	public class EqualSpacedRowElement<TEntry> : FixedWidthRowElement<TEntry> where TEntry : IElement
	{
		public EqualSpacedRowElement()
		{

		}

		public EqualSpacedRowElement(List<TEntry> children) : base(children)
		{
			
		}

		/// <summary>
		/// Returns null for every child and index instead of a width.
		/// </summary>
		public override int? GetWidthForChild(TEntry child, int childIndex, float myInternalWidth)
		{
			return null;
		}
	}

	public class EqualSpacedRowElement : EqualSpacedRowElement<IElement>
	{
		public EqualSpacedRowElement()
		{

		}
			
	}
}
