using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Expressions.User;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// ScreenContext that holds a window model.
    /// </summary>
    /// <remarks>
    /// Two reasons:
    /// 1. Because it's useful
    /// 2. There seems to be a null reference exception when you don't have one sometimes
    /// (when clicking a stored equation in web lab)
    /// </remarks>

    public class WindowModelWrapperScreenContext : WrapperScreenContext, IGetWindowModel, Expressions.IGetExpressionStore
    {

        #region Constructor
        /// <summary>
        /// Captures the window model once at construction; later changes to the source's model are
        /// not followed.
        /// </summary>
        public WindowModelWrapperScreenContext(IGetWindowModel source)
        { 
            _WindowModel = source.GetWindowModel();
        }
        #endregion

        #region Window model
        CalculatorWindowModel _WindowModel { get; set; }
        #endregion

        #region IGetWindowModel

        public CalculatorWindowModel GetWindowModel()
        {
            return _WindowModel;
        }

        #endregion


        #region IGetExpressionStore

        /// <summary>
        /// Resolves the store through the window model captured at construction.
        /// </summary>
        public Expressions.UserExpressionStore GetExpressionStore()
        {
            return this.GetExpressionStoreViaWM();
        }
        #endregion
    }
}
