/*
 * Represents one menu entry. It holds a title, an optional selection callback, a tooltip, a
 * keyboard shortcut and a weakly held context. HandleSelected passes the item itself to the
 * callback, so the callback can read Context back. A child menu comes from a stored getter, and a
 * recursive flag decides when that getter may run.
 */
using System;

namespace Zenmerio.Common.Commands
{
    public class CommonMenuItem : ICommonMenuItem
    {
		//-----------------------------------------------------------------------
		private WeakReference<object> ContextReference { get; set; }

		//-----------------------------------------------------------------------
		private Action<CommonMenuItem> _Selection { get; set; } = null;
		//-----------------------------------------------------------------------
		//-----------------------------------------------------------------------
		private string _ToolTip { get; set; } = null;
		//-----------------------------------------------------------------------
		private string _KeyboardShortcut { get; set; } = null;

        //-----------------------------------------------------------------------
        public void SetKeyboardShortcut(string value)
        {
            this._KeyboardShortcut = value;
        }

        //-----------------------------------------------------------------------
        public string GetKeyboardShortcut()
        {
            return this._KeyboardShortcut;
        }

        //-----------------------------------------------------------------------
        public string GetToolTip()
        {
            return this._ToolTip;
        }

		//-----------------------------------------------------------------------
		public object Context
		{
			get
			{
				return this.ContextReference.TryGetTarget();
			}
		}

        //-----------------------------------------------------------------------
        public CommonMenuItem(IAttributedString title, Action<CommonMenuItem> selection, object context, string toolTip, string keyboardShortcut)
        {
            this._Title = title;
            this._Selection = selection;
			this._ToolTip = toolTip;
			if(context != null)
			{
                // Without a context the reference stays null.
                this.ContextReference = new WeakReference<object>(context);
			}
			
			// The shortcut goes through the same setter that can replace it later.
			this.SetKeyboardShortcut(keyboardShortcut);
        }

		//-----------------------------------------------------------------------
		private IAttributedString _Title { get; set; } = null;
        public IAttributedString GetTitle()
        {
            return this._Title;
        }

        //-----------------------------------------------------------------------
        public void HandleSelected()
        {
            var action = this._Selection;
            if(action != null)
            {
                // The item passes itself so the callback can reach Context and the other getters.
                action(this);
            }
        }

		//-----------------------------------------------------------------------
		private Func<ICommonMenu> _ChildMenuGetter { get; set; } = null;
		//-----------------------------------------------------------------------
		private bool _ChildMenuGetterIsRecursive { get; set; } = false;
		//-----------------------------------------------------------------------
		public void SetChildMenuGetter(Func<ICommonMenu> menu, bool isRecursive)
		{
            this._ChildMenuGetter = menu;
            this._ChildMenuGetterIsRecursive = isRecursive;
		}

		//-----------------------------------------------------------------------
		public void SetChildMenu(ICommonMenu menu, bool isRecursive)
		{
			// A fixed menu is wrapped in a getter that always returns it, so both setters share
			// one path.
			SetChildMenuGetter(() => { return menu; }, isRecursive);
		}

		//-----------------------------------------------------------------------
		public ICommonMenu GetChildMenu(bool recursiveOK)
		{
			ICommonMenu ret = null;

			// Non-recursive getters always run. A recursive one runs only when recursiveOK is
			// true; with isRecursive true and recursiveOK false, the result is null and the getter
			// is not called. With no getter the result is null too.
			if(recursiveOK || !this._ChildMenuGetterIsRecursive)
			{
				ret = this._ChildMenuGetter?.Invoke();
			}

			return ret;
		}
    }
}
