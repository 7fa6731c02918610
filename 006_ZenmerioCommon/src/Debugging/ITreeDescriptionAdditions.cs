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
	}
}
