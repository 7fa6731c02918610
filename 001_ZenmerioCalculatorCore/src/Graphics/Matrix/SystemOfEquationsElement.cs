/*
 * Adapts the matrix editor for a system of equations. It reserves a larger share of the height for
 * the equations, draws on a white background, uses its own style sheet and picks one of two
 * keyboard groups from a flag given at construction.
 */
using System.Drawing;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using static Zenmerio.Calculator.Core.Keyboard.KeyboardGroups;

namespace Zenmerio.Calculator.Core.Graphics.Matrix
{
    internal partial class SystemOfEquationsElement : GenericMatrixEditElement
    {

        #region "Initialization"

        public bool MoreKeyboard { get; set; }

        /// <summary>
        /// The base constructor has already built the display by this point, using this class's
        /// GetStyleSheet override. That override must not depend on MoreKeyboard, which is set only
        /// here.
        /// </summary>
        public SystemOfEquationsElement(IElement parent, ICurrentExpressionContext context, IExpressionUIState wrappedGrid, bool more) : base(parent, context, wrappedGrid)
        {
            MoreKeyboard = more;
        }

        #endregion

        #region "Per-keyboard Changes"

        /// <summary>
        /// False selects the standard system-of-equations keys and true selects the extended set.
        /// </summary>
        public override KeyboardGroup WhichKeyboard
        {
            get
            {
                if ( !MoreKeyboard )
                {
                    return KeyboardGroups.SystemOfEquations;
                }
                return KeyboardGroups.SystemOfEquationsMore;
            }
        }

        #endregion

        #region "Layout"

        /// <summary>
        /// Raises the matrix minimum from the base share. Example: for 800 pixels the equations are
        /// owed at least 360 instead of 280.
        /// </summary>
        public override float MatrixHeightProportion()
        {
            return 0.45f;
        }

        #endregion

        #region "Styles"

        public override Color GetBackgroundColor()
        {
            return Color.White;
        }

        public override IStyleSheet GetStyleSheet()
        {
            return this.GetSystemOfEquationsSSViaWM();
        }

        #endregion

    }
}
