/*
 * Shows a purchase screen for a purchase model that is taken once at construction. Body text is
 * fetched through TextGetter on every read, and the title comes from the model. Each resume tries
 * to reach the app store. On disappearing, it disposes the elements under the cached scroll
 * container that implement IDisposable.
 */
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Purchase;
using System;

namespace Zenmerio.Calculator.Core.Contexts
{ 
	public class PurchaseScreenContext : ScreenContext, IPurchaseScreenContext, IGetPurchaseModel
	{
		private IPurchaseModel _PurchaseModel { get; set; }
		public IPurchaseModel GetPurchaseModel()
		{
			return _PurchaseModel;
		}

		public Func<string> TextGetter { get; set; }
		/// <summary>
		/// TextGetter must be set before Text is read, or the call throws NullReferenceException.
		/// </summary>
		public string Text => TextGetter();

		public string GetRightButtonTitle() {return null;}

		public override TitleBarInfo GetTitleBarInfo(bool tryHard)
		{
			string title = this.GetTitleViaPM();
            // With no title, no title bar info is returned at all.
            if (title == null)
                return null;
			return TitleBarInfos.WithButtons(title, GetRightButtonTitle(), null);
		}

		protected override IElement CreateElement()
		{
			return new PurchaseScrollContainerElement(null, this);
		}

		public PurchaseScreenContext(IGetPurchaseModel getModel)
		{
			_PurchaseModel = getModel.GetPurchaseModel();
		}

		public override ReloadType GetDefaultReloadTypeOnResume()
		{
			return ReloadType.None;
		}

        public override void OnResume()
        {
            Zenmerio.Common.AppEnvironment.PlatformApp.AttemptToContactAppStore();
        }

        public PurchaseScrollContainerElement GetScrollContainerElement()
        {
            var cache = this.GetCacheElement();
            // The result is null when nothing is cached or the cached element is another type, and
            // DisposeNative then does nothing.
            return cache as PurchaseScrollContainerElement;
        }

        public override void OnDisappeared()
        {
            DisposeNative();
        }

        public void DisposeNative()
        {
            var container = GetScrollContainerElement();
            if (container == null)
                return;
            container.ActOnTree(e => (e as IDisposable)?.Dispose(), ElementChildTypes.All, false);
        }
	}
}
