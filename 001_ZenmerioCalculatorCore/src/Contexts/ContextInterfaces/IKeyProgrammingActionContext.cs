/*
 * Expression context that can program keys: it starts programming from a program string, starts
 * deprogramming, cancels either, and takes E-key updates.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Calculator.Core.Contexts.ContextInterfaces
{
	/**
	 * A context which is can program keys.
	 */
	public interface IKeyProgrammingActionContext : ICurrentExpressionContext, IActionContext, IContext
	{
		void CancelKeyProgramming ();

		void BeginKeyProgramming (string programString);

		void BeginKeyDeprogramming();

		/// <summary>
		/// The current programming state, readable and settable from outside.
		/// </summary>
		ProgrammingType ProgrammingState { get; set; }

		void UpdateEKey(EKeyState state);
	}
}
