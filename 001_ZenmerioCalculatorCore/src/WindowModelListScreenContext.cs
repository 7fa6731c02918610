/*
 * Gives list screens their window's model, expression store, store and met requirements. The
 * window model is taken once at construction, and the other three are read through it on each
 * call.
 */
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Tabs;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;

namespace Zenmerio.Calculator.Core
{
	public abstract class WindowModelListScreenContext : ActionListScreenContext,
		IWindowActionScreenContext
	{
		CalculatorWindowModel _WindowModel
		{
			get;
			set;
		}
		/// <summary>
		/// The window model is read here once. A later change to the source's model is not seen.
		/// </summary>
		protected WindowModelListScreenContext(IGetWindowModel source) : base()
		{
			_WindowModel = source.GetWindowModel();
		}
		public CalculatorWindowModel GetWindowModel()
		{
			return _WindowModel;
		}
		public UserExpressionStore GetExpressionStore()
		{
			return this.GetExpressionStoreViaWM();
		}
		public IStore GetStore()
		{
			return this.GetStoreViaWM();
		}

        public override Requirements LocalMetRequirements => this.GetMetRequirementsViaWM();
    }
}
