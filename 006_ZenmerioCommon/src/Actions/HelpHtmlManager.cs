using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

namespace Zenmerio.Common.Actions
{
	/// <summary>
	/// Collects a screen's keyboard help as its bindings are set up: intro paragraphs, then a table
	/// of keys and what they do, which GetHelpHtml writes out as HTML.
	/// </summary>
	public class HelpHtmlManager
	{
		readonly List<string> _IntroParagraphs = new List<string>();
		readonly List<KeyValuePair<string, string>> _KeypressLines = new List<KeyValuePair<string, string>>();

		public void AddIntroParagraph(string text)
		{
			_IntroParagraphs.Add(text);
		}

		/// <summary>
		/// Says that maths can be typed, naming the variables the screen knows, if any.
		/// </summary>
		public void AddTypingIntro(params string[] variableNames)
		{
			var text = "Type math with the keyboard, e.g. 2+3*4 or sin(pi/2).";
			if (variableNames != null && variableNames.Length > 0)
			{
				text += " Variables: " + string.Join(", ", variableNames) + ".";
			}
			AddIntroParagraph(text);
		}

		/// <summary>
		/// A key and what it does; an empty key continues the line above.
		/// </summary>
		public void AddKeypressHelpLine(string keys, string description)
		{
			_KeypressLines.Add(new KeyValuePair<string, string>(keys, description));
		}

		public void AddEnterLine(string description)
		{
			AddKeypressHelpLine("Enter", description);
		}

		/// <summary>
		/// Every screen can be left with Shift+Escape.
		/// </summary>
		public void AddShiftEscapeExitLine(object context)
		{
			AddKeypressHelpLine("Shift+Esc", "leave this screen");
		}

		public string GetHelpHtml()
		{
			var html = new StringBuilder();
			foreach (var paragraph in _IntroParagraphs)
			{
				html.Append("<p>").Append(WebUtility.HtmlEncode(paragraph)).Append("</p>\n");
			}
			if (_KeypressLines.Any())
			{
				html.Append("<table>\n");
				foreach (var line in _KeypressLines)
				{
					html.Append("<tr><td>").Append(WebUtility.HtmlEncode(line.Key))
						.Append("</td><td>").Append(WebUtility.HtmlEncode(line.Value)).Append("</td></tr>\n");
				}
				html.Append("</table>\n");
			}
			return html.ToString();
		}
	}
}
