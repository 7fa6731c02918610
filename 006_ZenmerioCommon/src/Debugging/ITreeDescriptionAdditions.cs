using System;
using System.Collections.Generic;

namespace Zenmerio.Common.Debugging
{
	public static class ITreeDescriptionAdditions
	{
		/// <summary>
		/// One line per node, each child indented one step more than its parent: "prefix" +
		/// describe(node). Without getChildren only the root is described; without describe the
		/// node's ToString is used. With childrenOnly the root's own line is left out.
		/// </summary>
		public static string ToStringTree<T>(T root, Func<T, IEnumerable<T>> getChildren, string prefix, bool childrenOnly, Func<T, string> describe)
		{
			var result = "";
			if (!childrenOnly)
			{
				var text = (describe != null) ? describe(root) : root?.ToString();
				result = prefix + text + Environment.NewLine;
			}
			var children = (getChildren != null && root != null) ? getChildren(root) : null;
			if (children != null)
			{
				foreach (var child in children)
				{
					result += ToStringTree(child, getChildren, prefix + "  ", false, describe);
				}
			}
			return result;
		}

		/// <summary>
		/// The tree under root, one line per node described by describe, children indented.
		/// </summary>
		public static string ToStringTreeGeneric<T, TChild>(this T root, Func<T, string> describe, Func<T, IEnumerable<TChild>> getChildren)
			where TChild : T
		{
			return ToStringTree(root, node => EnumerateAs(getChildren(node)), "", false, describe);
		}

		static IEnumerable<T> EnumerateAs<T, TChild>(IEnumerable<TChild> children) where TChild : T
		{
			foreach (var child in children)
			{
				yield return child;
			}
		}
	}
}
