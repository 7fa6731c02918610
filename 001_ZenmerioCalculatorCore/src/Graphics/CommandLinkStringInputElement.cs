/*
 * Ties a text input box to a GenericProperty holding a TextWithCursor, copying text in both
 * directions. Reading from the model shows the property's text, and sending text to the model
 * replaces the value.
 */
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.GenericProperties;

namespace Zenmerio.Calculator.Core.Graphics
{
	public class CommandLinkStringInputElement : TextInputElement
	{
		/// <summary>
		/// The base is given null, and the text source is this link instead.
		/// </summary>
		public CommandLinkStringInputElement(GenericProperty<TextWithCursor> link) : base(null)
		{
			CommandLink = link;
			TextInputType = TextInputType.Text;
		}
		public GenericProperty<TextWithCursor> CommandLink { get; set; }

		public override bool UpdateContentFromModel()
		{	
			GenericProperty<TextWithCursor> link = CommandLink;
			// Returns whatever SetText reports for the property's current text.
			TextWithCursor TWC = link.Value;
			string ret = TWC.GetText();
			return SetText(ret);
		}

		protected override bool SendTextToModelImplementation(string text)
		{
			GenericProperty<TextWithCursor> link = CommandLink;
			// Puts the cursor after the last character, so "abc" gets index 3.
			TextWithCursor value = new TextWithCursor(text,text.Length);
			link.Value = value;
			return true;
		}

	}
}
