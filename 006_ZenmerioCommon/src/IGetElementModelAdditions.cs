/*
 * Reads an element's background color through its model, giving Transparent when GetModel returns
 * null.
 */
namespace Zenmerio.Common
{
	public static class IGetElementModelAdditions
	{
		public static System.Drawing.Color GetBackgroundColorViaEM(this IGetElementModel getModel)
		{
			return getModel.GetModel()?.GetBackgroundColor() ??
				System.Drawing.Color.Transparent;
		}
	}
}
