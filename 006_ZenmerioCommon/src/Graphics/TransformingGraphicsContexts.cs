using Zenmerio.Calculator.Core.Graphics;

namespace Zenmerio.Common.Graphics
{
	public static class TransformingGraphicsContexts
	{
		/// <summary>
		/// g itself when it already transforms, else a new wrapper around g starting from no
		/// translation. transformText says whether text moves with the other drawing.
		/// </summary>
		public static TransformingGraphicsContext GetOrCreate(GraphicsContext g, bool transformText = false)
		{
			var existing = g as TransformingGraphicsContext;
			return existing ?? new TransformingGraphicsContext(g, transformText);
		}
	}
}
