using System;

namespace Zenmerio.Common
{
   public static class TimeSpanAdditions
   {
      /// Return a string that gives timeSpan, formatted to be friendly to human beings. This 
      /// is probably not useful in programmatic contexts, since the result is not a structured, computer-readable string. 
      public static string ToHumanFriendlyString(this TimeSpan timeSpan)
      {
         double ms = timeSpan.TotalMilliseconds;

         // Zero and negative spans both read as "just now".
         if (ms < 0.0001)
         {
            return "just now";
         }
         else if (ms < 1000)
         {
            return ((int)ms).SingularOrPluralString("ms", "ms");
         }

         // Each unit is truncated, not rounded. For example, 119 seconds is 1.98 minutes, shown as
         // "1 minute", and 36 hours is shown as "1 day".
         double seconds = ms / 1000.0;

         if (seconds < 60)
         {
            return ((int)seconds).SingularOrPluralString("second");
         }

         double minutes = seconds / 60.0;
         
         if (minutes < 60)
         {
            return ((int)minutes).SingularOrPluralString("minute");
         }

         double hours = minutes / 60.0;

         if (hours < 24)
         {
            return ((int)hours).SingularOrPluralString("hour");
         }

         double days = hours / 24.0;
         return ((int)days).SingularOrPluralString("day");
      }
   }
}
