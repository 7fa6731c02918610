/*
 * A search/replace pair that can be applied to a string or run backwards. Extensions apply a
 * sequence of pairs in order and build the inverse sequence, with the order reversed and each pair
 * swapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Zenmerio.Common
{
   public class StringReplacement
   {
      public String Search { get; set; }
      public String Replace { get; set; }

      public StringReplacement(string search, string replace)
      {
         Search = search;
         Replace = replace;
      }

      public String Apply(String target)
      {
         return target.Replace(Search, Replace);
      }

      public String Unapply(String target)
      {
         // This exactly inverts Apply only when the target held no Replace text before Apply; any
         // such text also becomes Search.
         return target.Replace(Replace, Search);
      }
   }

   public static class StringReplacementAdditions
   {
      public static StringReplacement Reverse(this StringReplacement replacement)
      {
         return new StringReplacement(search: replacement.Replace, replace: replacement.Search);
      }

      public static string ApplyAll(this IEnumerable<StringReplacement> replacements, string target)
      {
         foreach (var replacement in replacements)
         {
            target = replacement.Apply(target);
         }

         return target;
      }

      public static IEnumerable<StringReplacement> ReverseReplacements(this IEnumerable<StringReplacement> enumerable)
      {
         if (enumerable.ReturningNullCheck())
         {
            // The method is an iterator, so nothing runs until the result is enumerated;
            // Enumerable.Reverse then buffers the whole sequence.
            var reversedReplacements = enumerable.Reverse();

            foreach (var replacement in reversedReplacements)
            {
               yield return replacement.Reverse();
            }
         }
      }
   }
}
