/*
 * Maps each graph background type to a pair of suggested colors, with the foreground being the
 * opposite of the background (white gives black text, black gives white text). Any other enum
 * value throws SomethingIsWrongException.
 */
using System.Drawing;
using Zenmerio.Common.Debugging;

using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Graphing
{
    static class GraphBackgroundTypeAdditions {
        public static Color SuggestedBackgroundColor(this GraphBackgroundType backgroundType) {
            if(backgroundType == GraphBackgroundType.White) { return Color.White; }
            if(backgroundType == GraphBackgroundType.Black) { return Color.Black; }
            throw new SomethingIsWrongException();
        }
        public static Color SuggestedForegroundColor(this GraphBackgroundType backgroundType) {
            if(backgroundType == GraphBackgroundType.White) { return Color.Black; }
            if(backgroundType == GraphBackgroundType.Black) { return Color.White; }
            throw new SomethingIsWrongException();
        }

    }
}
