/*
 * Contract for any object that can supply its GraphSettings on request.
 */
#region Using directives


#endregion

namespace Zenmerio.Calculator.Core
{
    public interface IGetGraphSettings
    {
        GraphSettings GetGraphSettings();
    }
}
