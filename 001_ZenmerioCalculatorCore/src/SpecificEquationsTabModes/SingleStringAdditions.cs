using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.SpecificEquationsTabModes
{
	/// <summary>
	/// The modes give their titles and names as one-string lists: "y".ToList() is the list ["y"],
	/// not its characters.
	/// </summary>
	internal static class SingleStringAdditions
	{
		public static List<string> ToList(this string item)
		{
			return new List<string> { item };
		}
	}
}
