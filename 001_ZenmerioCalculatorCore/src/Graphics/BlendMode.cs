using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Graphics
{
	/**
	Preferences for blend mode.  Some OS'es don't have all or any of the blend modes.  They return booleans based on what's available.
	*/
	public enum BlendMode
	{
		/// <summary>
		/// None means no blending preference; Multiply and Screen may not exist on every OS.
		/// </summary>
		None,
		Multiply,
		Screen
	}
}
