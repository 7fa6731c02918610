/*
 * Extension methods that turn a substring into a string predicate; the case-sensitive one returns
 * false for a null candidate.
 */
using System;

namespace Zenmerio.Common
{
   public static class StringPredicates
   {
      public static Predicate<string> ContainsPredicate(this string substring)
      {
         return (str) => str != null && str.IndexOfInvariant(substring) != -1;
      }

      public static Predicate<string> ContainsPredicateCaseInsensitive(this string substring)
      {
         return (str) => str.ContainsInvariantIgnoreCase(substring);
      }
   }
}
