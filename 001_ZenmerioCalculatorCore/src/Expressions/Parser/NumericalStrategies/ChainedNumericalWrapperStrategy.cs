/*
 * Runs each child strategy in list order on the same text and returns the first non-null wrapper.
 * It returns null when every child returns null or the list is empty.
 */
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.Expressions.Parser.NumericalStrategies
{
	using Zenmerio.Calculator.Core.Expressions.TreeTokens;

	using Zenmerio.Common;

	using System.Linq;

	internal class ChainedNumericalWrapperStrategy : NumericalWrapperStrategy
	{
		public List<NumericalWrapperStrategy> Children { get; set;}

		public ChainedNumericalWrapperStrategy(IEnumerable<NumericalWrapperStrategy> children)
		{
			// ToList copies the sequence, so later changes to the caller's collection leave the
			// chain unchanged.
			this.Children = Enumerable.ToList(children);
		}

		/// <summary>
		/// Only this constructor sets Encoding; the other leaves it null.
		/// </summary>
		public ChainedNumericalWrapperStrategy(string encoding, params NumericalWrapperStrategy[] children) : this(children.AsEnumerable())
		{
			this.Encoding = encoding;
		}

		public string Encoding { get; set; }

		public override string GetEncoding()
		{
			return Encoding;
		}

		public override IWrapper Parse(string text)
		{
			IWrapper retval = null;

			foreach (var child in Children)
			{
				retval = child.Parse(text);

				if (retval != null)
				{
					break;
				}
			}

			return retval;
		}
	}
}
