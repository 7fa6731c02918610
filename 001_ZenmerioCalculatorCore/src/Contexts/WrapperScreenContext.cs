/*
 * Forwards the screen-context interface to one current sub-context that can be swapped at runtime,
 * so a single screen slot can host several contexts in turn. Its own OnResume and OnPause track
 * whether it is running. SetCurrentContext uses that flag to move the outgoing and incoming
 * contexts through the lifecycle. Saving and loading reach the sub-context only when it implements
 * ISave or ILoad. Apart from IsPaused, which is its own property, the members call into the
 * current context, so one must be set before they are used.
 */
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Contexts
{
    public abstract class WrapperScreenContext : IScreenContext, ISave, ILoad
    {

        #region Protected Constructor
        protected WrapperScreenContext()
        {
            
        }
        #endregion Protected Constructor
        #region Properties

        /// <summary>
        /// The sub-context that calls forward to; it changes only through SetCurrentContext.
        /// </summary>
        private IScreenContext _CurrentContext { get; set; }

        /// <summary>
        /// True after OnResume and false after OnPause; it decides whether a context switch drives
        /// lifecycle calls.
        /// </summary>
        private bool _IsRunning { get; set; }
        #endregion Properties

        #region ISave
        /// <summary>
        /// Does nothing when the current context is not ISave; LoadFromDB follows the same rule
        /// with ILoad.
        /// </summary>
        public void SaveToDB()
        {
            var current = _CurrentContext;
            var saveContext = current as ISave;

            if (saveContext != null)
            {
                saveContext.SaveToDB();
            }
        }

        public void LoadFromDB()
        {
            var current = _CurrentContext;
            var loadContext = current as ILoad;

            if (loadContext != null)
            {
                loadContext.LoadFromDB();
            }
        }
        #endregion ISave

        #region Sub-Context Access
        public virtual IScreenContext GetCurrentContext()
        {
            return _CurrentContext;
        }

        /// <summary>
        /// Setting the same instance does nothing. While running, the outgoing context gets OnPause
        /// and then OnDisappeared, and the incoming one gets OnResume, all before the field
        /// changes. When not running, only the field changes, and the new context is resumed later
        /// by this wrapper's OnResume.
        /// </summary>
        public virtual void SetCurrentContext(IScreenContext context)
        {
            var current = _CurrentContext;

            if (!ReferenceEquals(current, context))
            {
                var isRunning = _IsRunning;

                if (isRunning)
                {
                    current.OnPause();
                    current.OnDisappeared();
                    context.OnResume();
                }

                _CurrentContext = context;
            }
        }
        #endregion Sub-Context Access


        #region ISubContextProvider

        /// <summary>
        /// Reports the current sub-context's type, so the wrapper presents as whatever it hosts.
        /// </summary>
        public virtual ScreenContextType GetScreenContextType()
        {
            var current = GetCurrentContext();
            var result = current.GetScreenContextType();
            return result;
        }

        #endregion ISubContextProvider

        #region IScreenContext

        public bool IsPaused { get; set; }

		public virtual FuzzyBool WantsAd()
		{
			var current = GetCurrentContext();
			var result = current.WantsAd();
			return result;
		}

		#region IAd

		public virtual float GetAdTopMarginCoefficient()
		{
			var current = GetCurrentContext();
			var result = current.GetAdTopMarginCoefficient();
			return result;
		}

		#endregion IAd
		#region ITitle

		public virtual TitleBarInfo GetTitleBarInfo()
		{
			var current = GetCurrentContext();
			var result = current.GetTitleBarInfo();
			return result;
		}

		#endregion ITitle
		#region IBookmark

		public virtual bool IsBookmark()
		{
			var current = GetCurrentContext();
			var result = current.IsBookmark();
			return result;
		}

		#endregion IBookmark
        #region Model/Element

        public virtual ReloadType GetReloadTypeOnResume()
        {
            var current = GetCurrentContext();
            var result = current.GetReloadTypeOnResume();
            return result;
        }

        public virtual IElement GetContentElement()
        {
            var current = GetCurrentContext();
            var result = current.GetContentElement();
            return result;
        }
        #endregion Model/Element

        #region Button Callbacks
        public virtual void RightButtonPressed()
        {
            var current = GetCurrentContext();
            current.RightButtonPressed();
        }

        public virtual void LeftButtonPressed()
        {
            var current = GetCurrentContext();
            current.LeftButtonPressed();
        }
        #endregion Button Callbacks

        #region Lifecycle

        /// <summary>
        /// Clears the running flag before forwarding, so a context switch while paused does not
        /// resume the new context.
        /// </summary>
        public virtual void OnPause()
        {
            _IsRunning = false;
            var current = GetCurrentContext();
            current.OnPause();
        }

        public virtual void OnDisappeared()
        {
            var current = GetCurrentContext();
            current.OnDisappeared();
        }

        /// <summary>
        /// Sets the running flag before forwarding, so later switches drive the outgoing and
        /// incoming contexts' lifecycle.
        /// </summary>
        public virtual void OnResume()
        {
            _IsRunning = true;
            var current = GetCurrentContext();
            current.OnResume();
        }

        #endregion Lifecycle

        #region Native UI

        public virtual TitleBarElement UpdateTitleBar(ScreenElementMetadata meta, bool invalidate)
		{
			var current = GetCurrentContext();
            var result = current.UpdateTitleBar(meta, true);
            return result;
		}

		public virtual WindowElement GetWindowElement()
		{
			var current = GetCurrentContext();
			var result = current.GetWindowElement();
			return result;
		}

		public virtual Requirements LocalMetRequirements
		{
			get
			{
				var current = GetCurrentContext();
				var result = current.LocalMetRequirements;
				return result;
			}
		}

		/// <summary>
		/// Forwards the metadata unchanged, so the sub-context builds and fills its own window
		/// element.
		/// </summary>
		public WindowElement GetWindowElement(ScreenElementMetadata meta)
		{
			var current = GetCurrentContext();
			var result = current.GetWindowElement(meta);
			return result;
		}
		#endregion Native UI

		public NotificationKey PopKey
		{
			get
			{
				var current = GetCurrentContext();
				var result = current.PopKey;
				return result;
			}
		}
		#endregion IScreenContext
	}
}
