/*
 * Holds the text, hint, optional image file name and upgrade-button flag for a purchase info bar.
 * It compares by all four values and draws as text with a hint.
 */
using Zenmerio.Calculator.Core;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.Purchase
{
	public class ProUpgradeInfoMode : IBarModel
	{
		public string Text { get; set; }
		
		public string Hint { get; set; }

		public string Filename { get; set; }

		public bool HasUpgradeButton { get; set; }

		/// <summary>
		/// Called with null this throws. Equals below reaches it only for a non-null
		/// ProUpgradeInfoMode.
		/// </summary>
		public bool EqualsMode(ProUpgradeInfoMode mode) =>
			Text == mode.Text &&
			Filename == mode.Filename &&
			Hint == mode.Hint &&
			HasUpgradeButton == mode.HasUpgradeButton;

		/// <summary>
		/// Uses the same four fields as equality, with null strings counting as 0, so equal modes
		/// give equal hashes.
		/// </summary>
		public override int GetHashCode() => (Text?.GetHashCode() ?? 0) + 2 * (Hint?.GetHashCode() ?? 0) + 5 * (Filename?.GetHashCode() ?? 0) + 11 * HasUpgradeButton.GetHashCode();

		public override bool Equals(object obj)
		{
			if (obj is ProUpgradeInfoMode mode)
			{
				return EqualsMode(mode);
			}
			return false;
		}

		public ProUpgradeInfoMode(string text, string hint, string filename, bool hasUpgradeButton = true)
		{
			Text = text;
			Hint = hint;
			Filename = filename;
			HasUpgradeButton = hasUpgradeButton;
		}

		public bool HasImage()
		{
			return Filename != null;
		}

		public IDrawerModel GetDrawerModel()
		{
			return new TextWithHint(Text, Hint, float.NaN);
		}
	}
}
