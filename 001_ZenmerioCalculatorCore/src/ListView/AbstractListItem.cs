using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework; 
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Navigation;

namespace Zenmerio.Calculator.Core.ListView
{
	/// <summary>
	/// The element is created lazily and cached until ClearCache discards it. The cache, the
	/// selection state and the list view model are the ListItem base's.
	/// </summary>
	public abstract class AbstractListItem : ListItem, IListItem, IClearCache
	{
		public AbstractListItem()
		{

		}

		IElement _CachedElement
		{
			get { return GetCachedElement(); }
			set { CacheElement(value); }
		}

		public IElement GetElement()
		{
			var element = _CachedElement;
			if(element == null)
			{
				element = this.CreateElement();
				_CachedElement = element;
			}
			return element;
		}

		public override IElement GetExistingElement()
		{
			var element = _CachedElement;
			return element;
		}

		public abstract IElement CreateElement();

		public override IElement CreateRawElement(IElement parent)
		{
			return this.CreateElement();
		}

		public override AccessoryType GetAccessoryType()
		{
			return AccessoryType.None;
		}

		public override ContextAction GetAccessoryAction()
		{
			return new NoContextAction();
		}

		public override ContextAction GetSelectionAction()
		{
			return new NoContextAction();
		}
	}
}
