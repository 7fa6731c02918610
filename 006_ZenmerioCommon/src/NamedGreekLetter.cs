/*
 * Pairs a Greek letter's lowercase name with its lowercase character, as listed in
 * NamedGreekLetters.
 */
namespace Zenmerio.Common
{
	public class NamedGreekLetter
	{
		public string LowercaseName { get; set; }

		public string LowercaseLetter { get; set; }

		public NamedGreekLetter (
			string name, string lowercaseLetter
		)
		{
			this.LowercaseName = name;
			this.LowercaseLetter = lowercaseLetter;
		}
	}
}
