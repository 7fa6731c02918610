/*
 * Shows purchase text with two buttons whose roles depend on the purchase state. When not
 * purchased, the text comes from the purchase model's product description, and the buttons are
 * Purchase, which posts a purchase request notification carrying this element, and No thanks,
 * which pops the screen context. Otherwise, the text is the model's thank-you string, or the
 * ThankYouForPurchaseString property when the model's string is null. In that case the left button
 * is Done, which posts a pop-screen request, and the right button is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Contexts;
using Newtonsoft.Json;
using Zenmerio.Calculator.Core.Graphics;

namespace Zenmerio.Common.Graphics.Purchase
{
	public class GenericPurchaseElement : TextElementWithButtons, IGetScreenContext, IGetPurchaseModel
	{
		IPurchaseModel _PurchaseModel { get; set; }
		public IPurchaseModel GetPurchaseModel()
		{
			return _PurchaseModel;
		}
		/// <summary>
		/// These property initialisers run before the constructor body, so the texts are already
		/// set when the buttons are built.
		/// </summary>
		public string ThankYouForPurchaseString { get; set; } = "Thank you for purchasing the pro upgrade.";
		public string PurchaseString { get; set; } = "Purchase";
		public string NoThanksString { get; set; } = "No thanks";
		public string DoneText { get; set; } = "Done";
		public IScreenContext GetScreenContext()
		{
			return _ContextReference.TryGetTarget();
		}
		WeakReference<IScreenContext> _ContextReference { get; set; }

		public GenericPurchaseElement(
			ScrollElement parent, IScreenContext context, GenericPurchaseElementState state, IPurchaseModel model) : base(parent)
		{
			_PurchaseModel = model;
			// The screen context is held weakly, so NoButtonPressed does nothing once the context
			// is gone.
			_ContextReference = new WeakReference<IScreenContext>(context);
			CreateTextElement(state);
			IEnumerable<Func<IElement, ButtonElement>> buttonFuncs = CreateButtons(state);
			// The buttons are passed as factories that take a parent, so they are built with
			// whatever parent CreateOrUpdateButtons supplies.
			CreateOrUpdateButtons(true, buttonFuncs.ToArray());
		}

		public string GetText(GenericPurchaseElementState state)
		{
			string productDescription = 
				state == GenericPurchaseElementState.NotPurchased ? this.GetProductDescriptionViaPM() : this.GetThankYouStringViaPM() ?? ThankYouForPurchaseString;
			return productDescription;
		}

		public void CreateTextElement(GenericPurchaseElementState state)
		{
			string text = GetText(state);
			this.CreateOrUpdateTextElement(text);
		}
		
		public void YesButtonPressed()
		{
			WJNotificationCenter center = WJNotificationCenter.DefaultCenter;
			center.Post(NotificationKey.PurchaseRequest, this);
		}

		public void NoButtonPressed()
		{
			IScreenContext context = GetScreenContext();
			context?.Pop();
		}

		public void BackButtonPressed()
		{
			WJNotificationCenter center = WJNotificationCenter.DefaultCenter;
			center.PostPopScreenRequest(this);
		}

		public ButtonElement CreateYesButton(IElement parent)
		{
			AttributedString text = TextElementWithButtons.ButtonTextEmpty();
			// The label is read from PurchaseString when the button is built, so changing the
			// property later does not relabel an existing button.
			text.Text = PurchaseString;
			string imagePath = "KeyboardLayouts.Images.buttonBigDarkGreen";
			return ButtonElements.Measuring(parent, text, imagePath, YesButtonPressed);
		}

		public ButtonElement CreateLeftButton(IElement parent, GenericPurchaseElementState state)
		{
			switch(state)
			{
				case GenericPurchaseElementState.NotPurchased:
					return CreateYesButton(parent);
				default:
					return CreateBackButton(parent);
			}
		}

		public ButtonElement CreateRightButton(IElement parent, GenericPurchaseElementState state)
		{ 
			switch(state)
			{
				case GenericPurchaseElementState.NotPurchased:
				{
					AttributedString text = TextElementWithButtons.ButtonTextEmpty();
					text.Text = NoThanksString;
					string imagePath = "KeyboardLayouts.Images.buttonBigDarkRed";
					ButtonElement r = ButtonElements.Measuring(parent, text, imagePath, NoButtonPressed);
					return r;
				}
				default:
					// Purchased states have no right button.
					return null;
			}
		}

		public ButtonElement CreateBackButton(IElement parent)
		{
			AttributedString text = TextElementWithButtons.ButtonTextEmpty();
			text.Text = DoneText;
			string imagePath = "KeyboardLayouts.Images.buttonBigDarkGreen";
			return ButtonElements.Measuring(parent, text, imagePath, BackButtonPressed);
		}

		public IEnumerable<Func<IElement, ButtonElement>> CreateButtons(GenericPurchaseElementState state)
		{
			// Each factory captures state, so the buttons match the state given to the
			// constructor.
			yield return parent => CreateLeftButton(parent, state);
			yield return parent => CreateRightButton(parent, state);
		}
	}
}
