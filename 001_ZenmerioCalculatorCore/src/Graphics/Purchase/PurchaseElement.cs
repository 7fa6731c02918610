/*
 * Purchase screen content: a text block plus buttons chosen by whether the pro upgrade is owned.
 * The constructor fills the text first and then the buttons, both from the same state. When not
 * purchased, it shows the paid-version resource text with Purchase and No thanks buttons. When
 * purchased, it shows a thank-you line with a single Done button. Button presses only post
 * notifications to the default center, either a purchase request or a pop-screen request, and
 * leave the actual work to listeners.
 */
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Maths;

using Zenmerio.Common;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Graphics;


namespace Zenmerio.Calculator.Core.Graphics.Purchase
{
	public class PurchaseElement : TextElementWithButtons
	{
		/// <summary>
		/// Null goes to the base, so the text and buttons are set afterwards by the two create
		/// calls.
		/// </summary>
		public PurchaseElement(PurchaseElementState state) : base(null)
		{
			CreateTextElement(state);
			CreateButtons(state);
		}

		#region State

		public enum PurchaseElementState
		{
			Purchased,
			NotPurchased
		}

		#endregion

		public static string GetText(PurchaseElementState state)
		{
			string ret;

			switch(state)
			{
			case PurchaseElementState.NotPurchased:
				var s = "Resources.Text.PaidVersion.txt";
				ret = Zenmerio.Calculator.Resources.CalculatorResourceProvider.StringFromFile(s);
				break;
			case PurchaseElementState.Purchased:
			// Purchased and any unlisted state share the thank-you text.
			default:
				ret = "Thank you for purchasing the pro upgrade.";
				break;
			}

			return ret;
		}

		public void CreateTextElement(PurchaseElementState state)
		{
			string text = GetText(state);

			CreateOrUpdateTextElement(text); 
		}

		#region Buttons

		public void YesButtonPressed()
		{
			NotificationCenter.DefaultCenter.Post(NotificationKey.PurchaseProRequest, this, null);
		}

		/// <summary>
		/// Declining and Done both post the same pop request, so either one closes the screen.
		/// </summary>
		public void NoButtonPressed()
		{
			NotificationCenterAdditions.PostPopScreenRequest(NotificationCenter.DefaultCenter, this, false);
		}

		public void BackButtonPressed()
		{
			NotificationCenterAdditions.PostPopScreenRequest(NotificationCenter.DefaultCenter, this, false);
		}

		public MeasuringButtonElement CreateLeftButton()
		{
			var attS = TextElementWithButtons.ButtonTextEmpty();
			attS.Text = "Purchase";

			var buttonImage = "KeyboardLayouts.Images.buttonBigDarkGreen";

			var result = new MeasuringButtonElement(
				attS,
				buttonImage,
				YesButtonPressed
			);

			return result;
		}

		public MeasuringButtonElement CreateLeftButton(PurchaseElementState state)
		{
			switch(state)
			{
			case PurchaseElementState.NotPurchased:
				return CreateLeftButton();
			case PurchaseElementState.Purchased:
			default:
				return CreateBackButton();
			}
		}

		public MeasuringButtonElement CreateRightButton(PurchaseElementState state)
		{
			switch(state)
			{
			case PurchaseElementState.NotPurchased:
				var attS = TextElementWithButtons.ButtonTextEmpty();
				attS.Text = "No thanks";

				var buttonImage = "KeyboardLayouts.Images.buttonBigDarkRed";

				var result = new MeasuringButtonElement(
					attS,
					buttonImage,
					NoButtonPressed
				);

				return result;
			case PurchaseElementState.Purchased:
			// The purchased state has no right button, so CreateButtons passes a null right button
			// along with Done as the left.
			default:
				return null;
			}
		}

		public MeasuringButtonElement CreateBackButton()
		{
			var attS = TextElementWithButtons.ButtonTextEmpty();
			attS.Text = "Done";

			var buttonImage = "KeyboardLayouts.Images.buttonBigDarkGreen";

			var result = new MeasuringButtonElement(
				attS,
				buttonImage,
				BackButtonPressed
			);

			return result;
		}

		public void CreateButtons(PurchaseElementState state)
		{
			var left = CreateLeftButton(state);
			var right = CreateRightButton(state);

			CreateOrUpdateButtons(false, left, right);
		}

		#endregion
	}
}
