/*
 * List item showing a main text and a hint beneath it, drawn as a
 * TextWithHintElementWithAccessory. TextWithHint builds a new pair on every get from DisplayText
 * and Hint, so subclasses can override DisplayText or GetAccessoryType to change what
 * CreateElement shows without touching Text.
 */
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Calculator.Core.SettingsUI;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core
{
	/// <summary>
	/// Similar to a setting, where there's some text and a Hint or sub-text
	/// </summary>
	public class TextWithHintListItem : AbstractTextListItem
	{
		public TextWithHintListItem(string text, string hint) : base(text)
		{
			this.Hint = hint;
		}

		public string Hint
		{
			get;
			set;
		}

		public virtual string DisplayText { get { return Text; } }

		public virtual TextWithHint TextWithHint
		{
			get
			{
				string text = this.DisplayText;

				string hint = this.Hint;

				var ret = new TextWithHint(text, hint);

				return ret;
			}
		}

		public override IElement CreateElement()
		{
			var twh = this.TextWithHint;
			var accessoryType = this.GetAccessoryType();
			var ret = new TextWithHintElementWithAccessory(twh, accessoryType);

			return ret;
		}
	}
}
