using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework; 
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.ListView
{
	/// <summary>
	/// The element is created lazily and cached until ClearCache discards it.
	/// </summary>
	public abstract class AbstractListItem : IListItem, IClearCache
	{
		public AbstractListItem()
		{

		}

		IElement _CachedElement
		{
			get;
			set;
		}
		public void ClearCache()
		{
			_CachedElement = null;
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

		public virtual IElement GetExistingElement()
		{
			var element = _CachedElement;
			return element;
		}

		public abstract IElement CreateElement();
		public virtual AccessoryType GetAccessoryType()
		{
			return AccessoryType.None;
		}

		public virtual ContextAction GetAccessoryAction()
		{
			return new NoContextAction();
		}

		public virtual ContextAction GetSelectionAction()
		{
			return new NoContextAction();
		}
	}
}
