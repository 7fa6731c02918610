/*
 * Maps a case-insensitivity flag to the matching ordinal StringComparison value.
 */
using System;

namespace Zenmerio.Common
{
   public static class StringComparisons
   {
      public static StringComparison IgnoreCaseIf(bool ignore)
      {
         return ignore ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
      }
   }
}
