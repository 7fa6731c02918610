/*
 * A base for settings screens that answers expression-store, store and requirement lookups by
 * forwarding each one to the window model given at construction.
 */
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Contexts
{
    internal abstract class WindowModelCalculatorSettingsScreenContext : AbstractCalculatorSettingsScreenContext, IGetWindowModel, IGetExpressionStore, IGetStore
    {
        protected WindowModelCalculatorSettingsScreenContext(IGetWindowModel source)
            : base(source)
        {
        }

        public UserExpressionStore GetExpressionStore()
        {
            return this.GetExpressionStoreViaWM();
        }

        public IStore GetStore()
        {
            return this.GetStoreViaWM();
        }

        /// <summary>
        /// Requirements are read from the window model on every access rather than kept here.
        /// </summary>
        public override Requirements LocalMetRequirements => this.GetMetRequirementsViaWM();
    }
}
