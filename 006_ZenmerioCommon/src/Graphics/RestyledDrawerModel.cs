/*
 * Wrapper that overrides the inner model's style sheet, falling back to the inner sheet while the
 * override is null.
 */
using Zenmerio.Common.Graphics.Expressions;
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	public class RestyledDrawerModel : WrapperDrawerModel
	{
        IStyleSheet _StyleSheet;

		public IDrawerModel GetDrawerModelParent() => null;

        public RestyledDrawerModel(IDrawerModel restyleMe, IStyleSheet style) : base(restyleMe)
		{
			_StyleSheet = style;
		}

        public override IStyleSheet GetStyleSheet()
        {
            var style = _StyleSheet;
			return style != null ? style : InnerModel.GetStyleSheet();
        }

        /// <summary>
        /// Stores the sheet here and leaves the inner model untouched, unlike the base wrapper,
        /// which forwards it. Passing null restores the fallback.
        /// </summary>
        public override void SetStyleSheet(IStyleSheet sheet)
        {
            _StyleSheet = sheet;
        }
	}
}
