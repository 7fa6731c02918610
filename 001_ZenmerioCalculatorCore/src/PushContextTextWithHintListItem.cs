using System;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Navigation;

namespace Zenmerio.Calculator.Core
{
	/// <summary>
	/// Similar to a setting, where there's some text and a Hint or sub-text,
	/// but also a > on the right for a disclosure
	/// </summary>
	public class PushContextTextWithHintListItem : TextWithHintListItem
	{
		public PushContextTextWithHintListItem(
			string text,
			string hint,
			Func<IScreenContext> childContextGetter) : base(text, hint)
		{
			this.ChildContextGetter = childContextGetter;
		}

		/// <summary>
		/// Called when the item is selected, not at creation, so the sub-screen is built fresh.
		/// </summary>
		public Func<IScreenContext> ChildContextGetter
		{
			get;
			set;
		}

		public override AccessoryType GetAccessoryType()
		{
			return AccessoryType.Submenu;
		}

		public override ContextAction GetSelectionAction()
		{
			// A null getter throws here.
			return new PushContextAction(ChildContextGetter());
		}
	}
}
