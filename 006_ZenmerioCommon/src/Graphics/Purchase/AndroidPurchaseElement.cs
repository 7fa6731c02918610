/*
 * A text-with-buttons element for the pro upgrade that shows the product description before
 * purchase and a thank-you string otherwise. Before purchase, a Purchase button posts a purchase
 * request notification and a No thanks button posts a pop-screen request. In every other state, a
 * lone Done button also pops the screen. The description is read from a resource path on first use
 * and cached. The captions and path are settable, but the constructor has already built text and
 * buttons from their initial values.
 */
using Zenmerio.Common.Resources;
using Zenmerio.Common.Notifications;
using Zenmerio.Calculator.Core.Graphics;

namespace Zenmerio.Common.Graphics.Purchase
{
    /// <summary>
    /// WARNING: Name is dumb - used to be android-specific purchase element - now used for iOS as well.
    /// </summary>
    public class AndroidPurchaseElement : TextElementWithButtons
    {
        public string ProductDescriptionPath { get; set;} = "Resources.Text.PaidVersion.txt";
        public string ThankYouForPurchaseString { get; set; } = "Thank you for purchasing the pro upgrade.";
        public string PurchaseString { get; set; } = "Purchase";
        public string NoThanksString { get; set; } = "No thanks";
        public string DoneText { get; set; } = "Done";

        /// <summary>
        /// Property initializers have run before this body, so the default strings and path are
        /// used. Changing them later has no effect until CreateTextElement or CreateButtons is
        /// called again.
        /// </summary>
        public AndroidPurchaseElement(AndroidPurchaseElementState state)
            : base(null)
        {
            // This element replaces main text with a description for the pro upgrade.
            CreateTextElement(state);

            CreateButtons(state);
        }

        /// <summary>
        /// Reads the file at ProductDescriptionPath through the app's resource provider; subclasses
        /// may override it.
        /// </summary>
        protected virtual string GetProductDescription()
        {
            var path = ProductDescriptionPath;
            var result = AppType.ResourceProvider.StringFromFile(path);
            return result;
        }

        string _ProductDescription { get; set; }
        /// <summary>
        /// Loaded on first read and cached. A null result is fetched again on the next read, and
        /// setting null resets the cache.
        /// </summary>
        public string ProductDescription
        {
            get
            {
                if (_ProductDescription == null)
                {
                    _ProductDescription = GetProductDescription();
                }
                return _ProductDescription;
            }
            set
            {
                _ProductDescription = value;
            }
        }


        /// <summary>
        /// Only NotPurchased shows the description; every other state gets the thank-you string.
        /// </summary>
        public string GetText(AndroidPurchaseElementState state)
        {
            var result = state == AndroidPurchaseElementState.NotPurchased ?
                                        ProductDescription
                                        :
                                        ThankYouForPurchaseString;             
            return result;
        }

        public void CreateTextElement(AndroidPurchaseElementState state)
        {
            var text = GetText(state);
            CreateOrUpdateTextElement(text);
        }

        /// <summary>
        /// Posts PurchaseRequest with this element as sender; any further purchase handling is up
        /// to observers of that key.
        /// </summary>
        public void YesButtonPressed()
        {
            NotificationCenter.DefaultCenter.Post(NotificationKey.PurchaseRequest, this);
        }

        public void NoButtonPressed()
        {
            NotificationCenter.DefaultCenter.PostPopScreenRequest(this);
        }

        public void BackButtonPressed()
        {
            NotificationCenter.DefaultCenter.PostPopScreenRequest(this);
        }

        /// <summary>
        /// The button for "Yes" or "Purchase", depending what nonPurchased state we're in.
        /// </summary>
        public MeasuringButtonElement CreateLeftButton()
        {
            var localizedText = TextElementWithButtons.ButtonTextEmpty();
            localizedText.Text = PurchaseString;
            var buttonImageName = "KeyboardLayouts.Images.buttonBigDarkGreen";
            var result = new MeasuringButtonElement(
                localizedText,
                buttonImageName,
                YesButtonPressed
                );
            return result;
        }

        /// <summary>
        /// The button for "Yes" or "Purchase", depending what nonPurchased state we're in.
        /// </summary>
        public MeasuringButtonElement CreateLeftButton(AndroidPurchaseElementState state)
        {
            MeasuringButtonElement result;
            switch (state)
            {
            case AndroidPurchaseElementState.NotPurchased:
                result = CreateLeftButton();
                break;
            default:
                result = CreateBackButton();
                break;
            }
            return result;
        }

        /// <summary>
        /// The button for "No" or "Installed", depending what nonPurchased state we're in.
        /// </summary>
        public MeasuringButtonElement CreateRightButton(AndroidPurchaseElementState state)
        {
            MeasuringButtonElement result;
            switch (state)
            {
            case AndroidPurchaseElementState.NotPurchased:
                var localizedText = TextElementWithButtons.ButtonTextEmpty();
                localizedText.Text = NoThanksString;
                var buttonImageName = "KeyboardLayouts.Images.buttonBigDarkRed";
                result = new MeasuringButtonElement( 
                    localizedText,
                    buttonImageName,
                    NoButtonPressed
                );
                break;
            default:
                // no right button, but should always pair with the left button (the back button as done)
                result = null;
                break;
            }
            return result;
        }

        /// <summary>
        /// Done is wired to BackButtonPressed, which pops the screen just as No thanks does.
        /// </summary>
        public MeasuringButtonElement CreateBackButton()
        {
            var localizedText = TextElementWithButtons.ButtonTextEmpty();
            localizedText.Text = DoneText;
            var buttonImageName = "KeyboardLayouts.Images.buttonBigDarkGreen";
           return new MeasuringButtonElement(
                localizedText,
                buttonImageName,
                BackButtonPressed
            );
        }

        public void CreateButtons(AndroidPurchaseElementState state)
        {
            // The left button is never null; the right one is null after purchase.
            var leftButton = CreateLeftButton(state);
            var rightButton = CreateRightButton(state);

            CreateOrUpdateButtons(false, new[] {
                leftButton,
                rightButton,    
            });
        }
    }
}
