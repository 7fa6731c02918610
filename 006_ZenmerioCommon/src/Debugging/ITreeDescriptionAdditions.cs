using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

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
		/// The description tree below root, one node a line (ToShortString), children indented.
		/// </summary>
		public static string ToStringTree(this ITreeDescription root)
		{
			return ToStringTree<object>(root,
				node => (node as ITreeDescription)?.GetTreeDescriptionChildren(),
				"", false,
				node => (node as ITreeDescription)?.ToShortString() ?? node?.ToString());
		}

		/// <summary>
		/// The tree under root, one line per node described by describe, children indented.
		/// </summary>
		public static string ToStringTreeGeneric<T, TChild>(this T root, Func<T, string> describe, Func<T, IEnumerable<TChild>> getChildren)
			where TChild : T
		{
			return ToStringTree(root, node => EnumerateAs<T, TChild>(getChildren(node)), "", false, describe);
		}

		static IEnumerable<T> EnumerateAs<T, TChild>(IEnumerable<TChild> children) where TChild : T
		{
			foreach (var child in children)
			{
				yield return child;
			}
		}

		/// <summary>
		/// Writes the description tree to the debug log now (no delays, or a delay of 0) and again
		/// after each other delay, in seconds. A node whose short string contains recursionStop is
		/// described without its children.
		/// </summary>
		public static void DebugLog(this ITreeDescription root, string recursionStop, params int[] delays)
		{
			Action log = () => {
				var tree = ToStringTree<object>(root,
					node => {
						var description = node as ITreeDescription;
						var stop = !string.IsNullOrEmpty(recursionStop) && (description?.ToShortString() ?? "").Contains(recursionStop);
						return stop ? null : description?.GetTreeDescriptionChildren();
					},
					"", false,
					node => (node as ITreeDescription)?.ToShortString() ?? node?.ToString());
				CommonDebug.WriteLine(tree);
			};
			if (delays == null || delays.Length == 0 || delays.Contains(0))
			{
				log();
			}
			foreach (var delay in (delays ?? new int[0]).Where(d => d > 0))
			{
				CommonDebug.DebugTimers.Add(new Timer(_ => log(), null, 1000 * delay, Timeout.Infinite));
			}
		}
	}
}
