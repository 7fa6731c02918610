/*
 * Extension helpers for expression elements. They read plain text from an element whose content is
 * a text content element, refresh an element with a new UI state, and locate a cursor frame among
 * child elements.
 */
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Notifications;
using Zenmerio.Calculator.Core;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Display;

namespace Zenmerio.Calculator.Core
{
    static class ExpressionElementAdditions
    {
        /// <summary>
        /// Returns null instead of throwing, both for a null element and for content that is not a
        /// TextExpressionContentElement.
        /// </summary>
        public static string GetText<TContent>(this ExpressionElement<TContent> element)
            where TContent : ExpressionContentElement
        {
            TextExpressionContentElement textContent = element == null ? null : ExpressionElementAdditions.TextContentElement(element);

            if (textContent == null)
            {
                return null;
            }
            else
            {
                return textContent.Text;
            }

        }

        /// <summary>
        /// Unlike GetText, a null element throws here, because ContentElement is read directly.
        /// </summary>
        public static TextExpressionContentElement TextContentElement<TContent>(this ExpressionElement<TContent> element)
            where TContent : ExpressionContentElement
        {
            return element.ContentElement as TextExpressionContentElement;
        }
    }

    public static class IExpressionElementAdditions
    {
        public static void Update(this IExpressionElement element, Zenmerio.Common.Graphics.Expressions.IExpressionUIState state, InvalidationTime invalidate)
        {
            // The state is always prepared. The layout (the new state may need another size), the
            // cursor and the tree are refreshed only when invalidation is due now.
            element.PrepareUpdate(state, invalidate);
            if (invalidate.ShouldInvalidateNow)
            {
                element.ReLayoutInPlace(false);
                element.AddNativeCursorIfNeeded();
                element.InvalidateTree(ElementChildTypes.All, InvalidationType.All);
            }
        }


        /// <summary>
        /// Takes the first child whose cursor frame passes IsSane, shifts that frame by the child's
        /// arranged location into this element's coordinates, and stops, so later children are
        /// ignored. For example, a frame at (2, 3) in a child placed at (10, 0) gives (12, 3). When
        /// adjustForMyPadding is false it also subtracts element.DXY(). If no child qualifies, the
        /// result is the default empty rectangle at (0, 0).
        /// </summary>
        public static RectangleF GetDescendantCursorFrame(this IExpressionElement element, IEnumerable<IExpressionElement> children, bool adjustForMyPadding)
        {
            RectangleF result = default(RectangleF);

            foreach (var child in children)
            {
                RectangleF frame = child.GetCursorFrame(true);
                if (frame.IsSane())
                {
                    var location = child.GetArranged().Location;


                    result = frame.Plus(location);
                    if (!adjustForMyPadding)
                    {
                        var xy = element.DXY();
                        result = result.Minus(xy);
                    }
                    break;
                }
            }

            return result;
        }
    }
}
