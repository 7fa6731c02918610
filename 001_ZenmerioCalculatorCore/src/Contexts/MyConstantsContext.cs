/*
 * A screen context built on the empty screen context. Its only addition is reporting its screen
 * type as FunctionList, so any code that checks the screen type treats it as a function list.
 */
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Contexts
{
    public class MyConstantsContext : EmptyScreenContext
    {
        public MyConstantsContext( ICurrentExpressionContext ancestor ) 
        {
            
        }

        public override ScreenContextType GetScreenContextType()
        {
            return ScreenContextType.FunctionList;
        }

       
    }
}
