/*
 * Builds and recycles the pro-upgrade banner shown in a bar. CreateBarElement returns a
 * ProUpgradeBannerElement with a fixed height only when the platform app reports that an upgrade
 * is possible and the model is a ProUpgradeInfoMode; otherwise it returns null.
 * CreateOrUpdateBarElement reuses an existing banner by giving it a fresh button action and model,
 * and builds a new banner through CreateBarElement when there is none to reuse. Pressing the
 * banner's button pushes a purchase screen onto the context that was passed in.
 */
using System;
using Zenmerio.Common;
using Zenmerio.Common.Graphics.Bars;
using Zenmerio.Calculator.Core.Graphics.Purchase;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Calculator.Core.Graphics.Bars
{
	public static class CalculatorBarElementFactories
	{

		/// <summary>
		/// One shared factory instance, created when the class is first used.
		/// </summary>
		public static CalculatorBarElementFactory SillyPro { get; } = new CalculatorBarElementFactory();

	}

	public class CalculatorBarElementFactory : BarElementFactory
	{
		/// <summary>
		/// The closure captures the screen context. The purchase model is fetched when the button
		/// is pressed, not when the banner is built.
		/// </summary>
		private static Action<ButtonElement> ButtonPress(IScreenContext context)
		{
			return (btn) => {
				var pushContext = new PurchaseScreenContext(
					CalculatorAppEnvironment.GetPlatformCalculatorApp()
						.GetProUpgradePurchaseModel() as IGetPurchaseModel
				);
				context.Push(pushContext, false);
			};
		}

		public override IBarElement CreateBarElement(IElement parent, IBarModel model, IScreenContext context)
		{
			var model2 = model as ProUpgradeInfoMode;
			IBarElement ret = null;
			if (CalculatorAppEnvironment.GetPlatformCalculatorApp().CouldProUpgrade()) {
				if (model2 != null) {
					var buttonPress = ButtonPress(context);
					ret = new ProUpgradeBannerElement(parent, model2, (Action<Common.Graphics.ButtonElement>)buttonPress);
					// The height is either 1.2 cm on the main screen (height0) or 100 divided by
					// the screen scale (height1). height1 is used only when it is under a fifth of
					// height0. For example, height0 = 60 and height1 = 10 gives a ratio of 0.167,
					// so the height is 10. height0 = 60 and height1 = 50 gives 0.83, so the height
					// is 60.
					var height0 = ScreenAdditions.ScreenCM(Screen.MainScreen, 1.2f, true);
					var height1 = 100 / Screen.MainScreen.Scale;
					float height;
					if (Math.Abs(height1 / height0) < 0.2f)
						height = height1;
					else
						height = height0;
					// Equal minimum and maximum pin the banner to exactly this height.
					ret.MinHeight = ret.MaxHeight = height;
				}
			}
			return ret;
		}

		public override IBarElement CreateOrUpdateBarElement(IElement parent, IBarModel model, IBarElement recycleMe, IScreenContext context)
		{
			// Unlike CreateBarElement, this path does not check CouldProUpgrade. It casts the
			// model directly, so a model that is not a ProUpgradeInfoMode throws
			// InvalidCastException.
			if (recycleMe is ProUpgradeBannerElement ret) {
				var buttonPress = ButtonPress(context);
				ret.UpgradeButtonPressAction = (Action<Common.Graphics.ButtonElement>)buttonPress;
				ret.UpdateModel((ProUpgradeInfoMode)model);
				return recycleMe;
			} else
				return CreateBarElement(parent, model, context);
		}
	}
}
