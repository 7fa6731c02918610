namespace Zenmerio.Calculator.Core.Commands.GenericProperties
{
}
