/*
 * Holds a string fixed at construction, changeable only by subclasses, and formats it for display.
 */
namespace Zenmerio.Calculator.Core.Graphics
{
	public class Text
	{
		public Text(string text)
		{
			PublicText = text;
		}

		public string PublicText
		{
			get;
			protected set;
		}

		public override string ToString()
		{
			return string.Format("[Text: {0}]", PublicText);
		}
	}
}
