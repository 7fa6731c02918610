/*
 * Pairs an icon path with its names. The params array is copied into a list, so passing no names
 * gives an empty list.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Calculator.Core.Graphics.TabBars
{
	class BarItem
	{
		public List<string> Names { get; set; }
		public string IconPath { get; set; }

		public BarItem(string iconPath, params string[] names) {
			Names = names.ToList();
			IconPath = iconPath;
		}
	}
}
