/*
 * Expression context that owns a unit converter context and hands it out through
 * GetUnitConverterContext.
 */
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Contexts.UnitConverter;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Contexts.ContextInterfaces
{
	/**
	 * A context which owns a unit converter context.
	 */
	public interface IUnitConverterContextOwner :  ICurrentExpressionContext, IActionContext, IContext
	{
		UnitConverterContext GetUnitConverterContext ();
	}
}
