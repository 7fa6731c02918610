/*
 * Builds an error value from any number of arguments. Each fixed-arity entry point forwards to
 * FList, which concatenates the arguments' payload strings into one message and returns it as an
 * ErrorWrapper.
 */
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Expressions.Parser;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    class Error : UnwrappingFunction
    {
        public override int MinimumNumberOfArguments => 0;
        public override string FunctionName => "Error message creator";
        public override string GetParserName() => "Error";

        public override IWrapper F0(IEvaluationParameter ignored)
        {
            return this.FList(ignored);
        }

        public override IWrapper F1(IEvaluationParameter ignored, IWrapper x)
        {
            return this.FList(ignored, x);
        }

        public override IWrapper F2(IEvaluationParameter ignored, IWrapper xWrapper, IWrapper yWrapper)
        {
            return this.FList(ignored, xWrapper, yWrapper);
        }

        public override IWrapper F3(IEvaluationParameter ignored, IWrapper xWrapper, IWrapper yWrapper, IWrapper zWrapper)
        {
            return this.FList(ignored, xWrapper, yWrapper, zWrapper);
        }

        /// <summary>
        /// Payload strings are appended in argument order with no separator between them, and the
        /// evaluation parameter plays no part in the message.
        /// </summary>
        public override IWrapper FList(IEvaluationParameter parameter, List<IWrapper> arguments)
        {
            string message = "";
            foreach (IWrapper wrapper in arguments)
            {
                message += wrapper.PayloadToString();
            }
            // With zero arguments, or only arguments whose payloads are empty, a fixed placeholder
            // message is used, so the ErrorWrapper never carries empty text.
            if (message == "") message = "Error message is missing!";
            return new ErrorWrapper(message);
        }
    }
}
