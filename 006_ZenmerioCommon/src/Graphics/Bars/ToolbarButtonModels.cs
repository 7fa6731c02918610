/*
 * Creates and configures toolbar button models. Create makes a new model and hands it to Setup.
 * Setup stores the type and press action, sets the bitmap path, and replaces the text with a
 * black, proportional-font title from GetAttributedTitle. Setup can also be run on an existing
 * model to reconfigure it.
 */
namespace Zenmerio.Common.Graphics.Bars {
    using System;
    using System.Drawing;


    public static class ToolbarButtonModels {
        public static ToolbarButtonModel Create(
            string title,
            string bitmapName,
            Action action,
            ToolbarButtonModelType modelType = ToolbarButtonModelType.General) {
            var result = new ToolbarButtonModel();
            Setup(result, title, bitmapName, action, modelType);
            return result;
        }

        public static AttributedString GetAttributedTitle(string title) {
            var font = CommonFonts.ProportionalFont(1);
            var baseColor = Color.Black;
            var result = new AttributedString(title, font, baseColor);
            return result;
        }

        public static void Setup(
            ToolbarButtonModel model,
            string title,
            string bitmapName,
            Action action,
            ToolbarButtonModelType modelType) {
            model.ModelType = modelType;
            model.PressAction = action;
            model.SetBitmapPath(bitmapName);
            var attributedTitle = GetAttributedTitle(title);
            model.AttributedText = attributedTitle;
        }
    }
}
