/*
 * Factory helpers that build drawer models and attach a style sheet. When none is given they fill
 * in a default: WhiteTextOnBlackBackground for images and ListItem for settings text. Titles
 * always get ListSectionTitle.
 */
using Zenmerio.Common.Resources;
using System.Drawing;
using Zenmerio.Calculator.Core;

namespace Zenmerio.Common.Graphics
{
	public static class DrawerModels
	{
		public static ImageDrawerModel Image(string path, ResourceProvider provider, IStyleSheet sheet = null, SizeF requestedSize = default(SizeF))
		{
			// Constructing the model requests its bitmap versions, so calling this has that side
			// effect before anything is drawn.
			var sliderModel = new ImageDrawerModel(path, provider, requestedSize);
			sheet = sheet ?? StyleSheets.WhiteTextOnBlackBackground;
			sliderModel.SetStyleSheet(sheet);
			return sliderModel;
		}
		public static TextElementModel SettingsText(string text, IStyleSheet sheet = null)
		{
			var toReturn = new TextElementModel(text);
			sheet = sheet ?? StyleSheets.ListItem;
			toReturn.SetStyleSheet(sheet);
			return toReturn;
		}
		public static TextElementModel SettingsTitle(string text)
		{
			var toReturn = new TextElementModel(text);
			var sheet = StyleSheets.ListSectionTitle;
			toReturn.SetStyleSheet(sheet);
			return toReturn;
		}
		public static ListDrawerModel List(IStyleSheet sheet, params IDrawerModel[] children)
		{
			return new ListDrawerModel(sheet, children);
		}
	}
}
