/*
 * Shared drawer instances, one per model kind, plus factories for adapted and grid drawers. Dot,
 * SettingsTitle and TextWithHintAsText have setters, so assigning one changes that drawer for
 * every later caller.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.Grid;
using Zenmerio.Common.Graphics.ImageVersions;
using Zenmerio.Common.Resources;
using Zenmerio.Calculator.Core.Graphics.Grid;

namespace Zenmerio.Common.Graphics
{
	public static class ModelDrawers
	{
		public static DotDrawer Dot { get; set; } = new DotDrawer();
		public static HorizontalLineDrawer HorizontalLine { get; } = new HorizontalLineDrawer();
		public static TextWithHintDrawer TextWithHint { get; } = new TextWithHintDrawer();
		public static TextElementDrawer Text { get; } = new TextElementDrawer();
		/// <summary>
		/// Static initializers run in textual order, so Text must stay declared above this line, or
		/// the adapter would capture null as its inner drawer. Each call builds a fresh title model
		/// from the hint's Text.
		/// </summary>
		public static ChainedModelDrawer<TextWithHint, TextElementModel> SettingsTitle { get; set; } = Chained<TextWithHint, TextElementModel>(Text, twh => DrawerModels.SettingsTitle(twh.Text));
		public static TextExpressionDrawer TextExpression { get; } = new TextExpressionDrawer();
		public static ChainedModelDrawer<TextWithHint, TextElementModel> TextWithHintAsText { get; set; } = Chained<TextWithHint, TextElementModel>(Text, twh => DrawerModels.SettingsText(twh.Text));
		public static IModelDrawer<ImageDrawerModel> Image { get; } = new ImageDrawer(ImageVersionErrorFinders.MaxSize(new SizeF(512, 512)));
		public static IModelDrawer<ExpressionUIStateList> ExpressionRow { get; } = new ExpressionRowDrawer();
		public static ChainedModelDrawer<TOuter, TInner> Chained<TOuter, TInner>(IModelDrawer<TInner> innerDrawer, System.Func<TOuter, TInner> map)
			where TOuter : IDrawerModel
			where TInner : IDrawerModel
		{
			return new ChainedModelDrawer<TOuter, TInner>(innerDrawer, map);
        }
		/// <summary>
		/// Nothing is cached here: each call creates a new grid drawer for the given rows.
		/// </summary>
		public static RowMajorTextGridDrawer RowMajorTextGrid(List<List<AttributedString>> textRows)
		{
			return new RowMajorTextGridDrawer(textRows);
		}
	}

}
