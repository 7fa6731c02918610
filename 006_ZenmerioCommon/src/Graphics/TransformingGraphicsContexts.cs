using Zenmerio.Calculator.Core.Graphics;

namespace Zenmerio.Common.Graphics
{
	public static class TransformingGraphicsContexts
	{
		/// <summary>
		/// A new wrapper around g starting from no translation, so the caller's using block
		/// disposes only the wrapper, never the context it was handed. transformText says whether
		/// text moves with the other drawing; over a transforming g it does as it does in g.
		/// </summary>
		public static TransformingGraphicsContext GetOrCreate(GraphicsContext g, bool transformText = false)
		{
			var existing = g as TransformingGraphicsContext;
			return new TransformingGraphicsContext(g, existing?.TransformText ?? transformText);
		}
	}
}
