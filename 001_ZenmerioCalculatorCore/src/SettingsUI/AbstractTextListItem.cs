/*
 * Serves as the base for list rows that show a single text string, returned by a GetText that
 * subclasses may override.
 */
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.SettingsUI
{
	public abstract class AbstractTextListItem : AbstractListItem, IListItem, IGetText, IClearCache
	{
		public AbstractTextListItem(string text) : base()
		{
			Text = text;
		}

		protected string Text { get; set; }

		public virtual string GetText()
		{
			string returnValue = Text;
			return returnValue;
		}
	}
}
