/*
 * Text input contract: a placeholder supplied through a Func, the font, the input type, the text,
 * and separate text used for width.
 */
using System;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Common.Graphics
{
	public interface ITextInput : INativeTextInput
	{
		Func<string> GetPlaceholder { get; set; }

		CommonFont GetFont();
		TextInputType GetTextInputType();

		string GetText();
		string GetTextForWidth();
	}
}
