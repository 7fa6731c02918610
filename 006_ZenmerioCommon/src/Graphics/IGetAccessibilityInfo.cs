namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// A naming convention for objects that can return their accessibility information in natural language
	/// </summary>
	public interface IGetAccessibilityInfo
	{
		/// <summary>
		/// tryHard lets implementers search further, such as through descendants, for text.
		/// </summary>
		AccessibilityInfo GetAccessibilityInfo(bool tryHard = false);
	}
}
