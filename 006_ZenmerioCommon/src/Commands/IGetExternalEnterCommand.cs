/*
 * Supplies the command to run on an external Enter keypress.
 */
namespace Zenmerio.Common.Commands
{
    public interface IGetExternalEnterCommand
    {
        IGenericCommand GetEnterKeypressCommand();
    }
}
