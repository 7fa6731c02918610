/*
 * Maps an integer to its English ordinal word.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Calculator.Core;

namespace Zenmerio.Calculator.Core.Maths
{
  public static class Ordinals
  {
    public static string NameForNth(int n)
    {
      switch (n)
      {
        case 0: return "zeroth";
        case 1: return "first";
        case 2: return "second";
        case 3: return "third";
        case 4: return "fourth";
        case 5: return "fifth";
        case 6: return "sixth";
        case 7: return "seventh";
        case 8: return "eighth";
        case 9: return "ninth";
        case 10: return "tenth";
        // Only 0 through 10 have words; any other value, including negatives, gives null, so
        // callers must handle a missing word.
        default: return null;
      }
    }
  }
}
