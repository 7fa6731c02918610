/*
 * Output form built from an inner and an outer wrapper function under a caller-chosen name, which
 * it reports as both its function name and its parser name.
 */
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
    internal class ComposedOutputForm : Compose, IGetFunctionName
    {
        public string Name { get; set; }

        public ComposedOutputForm(IWrapperFunction inner, IWrapperFunction outer, string name)
            : base(inner, outer)
        {
            Name = name;
        }

        public override string FunctionName
        {
            get { return Name; }
        }

        public override string GetParserName()
        {
            return Name;
        }
    }
}
