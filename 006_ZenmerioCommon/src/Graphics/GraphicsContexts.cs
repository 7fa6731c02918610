/*
 * Helper that returns a transforming graphics context for an existing context, reusing the
 * existing one when it already is one unless wrapping is forced.
 */
using System.Drawing;
using Zenmerio.Common.Maths;

namespace Zenmerio.Common.Graphics
{
    public static class GraphicsContexts
    {
        public static TransformingGraphicsContext TransformingFromContext(GraphicsContext existing, bool alwaysWrap)
        {
            TransformingGraphicsContext result = null;
            if (!alwaysWrap)
            {
                result = existing as TransformingGraphicsContext;
            }
            if (result == null)
            {
                // Reached when alwaysWrap is true or existing is not a
                // TransformingGraphicsContext; a new wrapper is built around existing.
                result = new TransformingGraphicsContext(existing, true);
            }
            return result;
        }
    }
}
