/*
 * Describes a title bar through candidate titles and optional right and left button labels, and
 * compares two such descriptions by value.
 */
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core
{
	public class TitleBarInfo
		: DebugObject
	{
		public TitleBarInfo(IEnumerable<string> possibleTitles, string editButtonTitle, string leftButtonTitle = null) {
			this.PossibleTitles = possibleTitles;
			this.RightButtonTitle = editButtonTitle;
			this.LeftButtonTitle = leftButtonTitle;
		}

		/// <summary>
		/// A single title becomes a one-element list, so both constructors store the same shape.
		/// </summary>
		public TitleBarInfo(string title, string editButtonTitle, string leftButtonTitle = null)
			: this(new List<string>{title}, editButtonTitle, leftButtonTitle) { }

		public IEnumerable<string> PossibleTitles { get; set; }
		public string RightButtonTitle { get; set; }
		public string LeftButtonTitle { get; set; }

		/// <summary>
		/// Walks both title sequences together, comparing pairs with string equality, and then
		/// compares both button titles. Example: titles [A, B] against [A] fail on the second step,
		/// where one MoveNext returns true and the other false.
		/// </summary>
		public bool EqualsTitleBarInfo(TitleBarInfo otherInfo) {
			var bothEnumerables = this.PossibleTitles;
			var otherEnumerables = otherInfo.PossibleTitles;
			var equal = true;
			using (var be = bothEnumerables.GetEnumerator()) {
				using (var oe = otherEnumerables.GetEnumerator()) {
					while (true) {
						var ben = be.MoveNext();
						var one = oe.MoveNext();
						// One sequence ended before the other, so the title counts differ.
						if (ben != one) {
							equal = false;
							break;
						} else if (ben) {
							var bc = be.Current;
							var oc = oe.Current;
							if (bc == oc) {
								continue;
							} else {
								equal = false;
								break;
							}
						} else {
							// Both sequences ended together with every pair equal.
							break;
						}
					}
				}
			}
			if (this.RightButtonTitle != otherInfo.RightButtonTitle) {
				equal = false;
			}
			if (this.LeftButtonTitle != otherInfo.LeftButtonTitle) {
				equal = false;
			}
			return equal;
		}

	}
}
