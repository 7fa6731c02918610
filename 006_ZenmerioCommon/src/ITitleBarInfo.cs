using System.Collections.Generic;

namespace Zenmerio.Common
{
	/// <summary>
	/// What a title bar shows: the titles it may use (the first that fits) and its button titles.
	/// </summary>
	public interface ITitleBarInfo
	{
		IEnumerable<string> PossibleTitles { get; set; }
		string RightButtonTitle { get; set; }
		string LeftButtonTitle { get; set; }
	}
}
