/*
 * Adds key programming to the current-expression context. Programming starts from a program
 * string, deprogramming takes none, and ProgrammingState records which of the two is under way. It
 * also inherits a check for whether the last key press inserted Euler's e, and it can switch the E
 * key's state.
 */
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Common.Actions;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;


namespace Zenmerio.Calculator.Core.Contexts
{
    internal interface IKeyProgrammingActionContext : ICurrentExpressionContext, ILastKeypressWasInsertEulerE
    {
        void CancelKeyProgramming();
        void BeginKeyProgramming(string programString);
        void BeginKeyDeprogramming();
        ProgrammingType ProgrammingState {
            get; set;
        }
        void UpdateEKey(EKeyState state);
    }

    public interface ILastKeypressWasInsertEulerE
    {
        bool LastKeypressWasInsertEulerE();
    }
}
