/*
 * Extension that tells observers of the current expression it changed, through Notify.
 */
namespace Zenmerio.Calculator.Core.Contexts {

  internal static class ICurrentExpressionContextAdditions {

    public static void CurrentExpressionWasChanged(this IGetCurrentExpression context) {
      context.GetCurrentExpression().Notify();
    }

  }
}
