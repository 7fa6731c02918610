namespace Zenmerio.Calculator.Core.Contexts.ContextInterfaces
{
}
