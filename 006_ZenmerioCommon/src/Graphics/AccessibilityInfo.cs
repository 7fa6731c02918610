namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// What a screen reader says for an element: its label, and whether it is static text rather
	/// than something to act on.
	/// </summary>
	public class AccessibilityInfo
	{
		public AccessibilityInfo(string label, bool isStaticText)
		{
			Label = label ?? "";
			IsStaticText = isStaticText;
		}

		public string Label { get; }

		public bool IsStaticText { get; }

		public bool IsEmpty => Label.Length == 0;

		/// <summary>
		/// Whether a screen reader has anything to say: a label.
		/// </summary>
		public bool IsAccessible()
		{
			return !IsEmpty;
		}

		public string GetAccessibilityLabel()
		{
			return Label;
		}

		/// <summary>
		/// The info holds a label only, so there is no hint to read out: empty.
		/// </summary>
		public string GetAccessibilityHint()
		{
			return "";
		}

		/// <summary>
		/// The info holds a label only, so there is no value to read out: empty.
		/// </summary>
		public string GetAccessibilityValue()
		{
			return "";
		}

		public override string ToString()
		{
			return Label;
		}
	}
}
