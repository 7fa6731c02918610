using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Common.Graphics
{
	public static class AccessibilityInfos
	{
		/// <summary>
		/// Nothing to say; Combine skips it.
		/// </summary>
		public static AccessibilityInfo Empty { get; } = new AccessibilityInfo("", true);

		public static AccessibilityInfo Label(string label, bool isStaticText = false)
		{
			return new AccessibilityInfo(label, isStaticText);
		}

		/// <summary>
		/// The non-empty labels in order, joined by ", "; static text only when every part is.
		/// For example, "x equals 5" and "Solve" give "x equals 5, Solve".
		/// </summary>
		public static AccessibilityInfo Combine(IEnumerable<AccessibilityInfo> infos)
		{
			var parts = infos.Where(i => i != null && !i.IsEmpty).ToList();
			if (parts.Count == 0)
			{
				return Empty;
			}
			var label = string.Join(", ", parts.Select(i => i.Label));
			return new AccessibilityInfo(label, parts.All(i => i.IsStaticText));
		}

		public static AccessibilityInfo Combine(params AccessibilityInfo[] infos)
		{
			return Combine((IEnumerable<AccessibilityInfo>)infos);
		}
	}
}
