/*
 * Four escaping schemes built on CustomEscaping, each pairing a DoEscape override with a
 * DoUnescape override that undoes it. Three replace special characters with the base class's
 * escaped forms, and one encodes the text as a JSON string literal.
 */
using System;
using Newtonsoft.Json;

namespace Zenmerio.Common
{
   public class AttributeEscaping : CustomEscaping
   {
      protected override string DoEscape(string s)
      {
         return s
            .Replace("%", EscapedPercent)
            .Replace(",", EscapedComma)
            .Replace("}", EscapedRightBrace);
      }

      protected override string DoUnescape(string s)
      {
         // Replacements run in the reverse of DoEscape's order, so percent, which is replaced
         // first when escaping, is restored last.
         return s
            .Replace(EscapedRightBrace, "}")          
            .Replace(EscapedComma, ",")
            .Replace(EscapedPercent, "%");
      }
   }

   public class DatasetFileSaveEscaping : HumanFriendlyQuoteEscaping
   {
      public DatasetFileSaveEscaping() : base(true) { }

      protected override string DoEscape(string str)
      {
         // The base scheme escapes first and single quotes are replaced afterward; DoUnescape
         // undoes these two steps in the opposite order.
         return base.DoEscape(str).Replace("'", EscapedSingleQuote);
      }

      protected override string DoUnescape(string str)
      {
         str = str.Replace(EscapedSingleQuote, "'");
         return base.DoUnescape(str);
      }
   }

   public class JsonEscaping : CustomEscaping
   {
      protected override string DoEscape(string str)
      {
         return JsonConvert.SerializeObject(str);
      }

      protected override string DoUnescape(string str)
      {
         try
         {
            // Expects a quoted JSON string literal such as DoEscape produces. If parsing throws,
            // the exception goes to HandleViaOS and the input is returned unchanged.
            return JsonConvert.DeserializeObject<string>(str);
         }
         catch (Exception e)
         {
            e.HandleViaOS();
            return str;
         }
      }
   }

   public class SingleQuotesOnlyEscaping : CustomEscaping
   {
      protected override string DoEscape(string str)
      {
         return str
            .Replace("%", EscapedPercent)
            .Replace("'", EscapedSingleQuote);
      }

      protected override string DoUnescape(string str)
      {
         return str
            .Replace(EscapedSingleQuote, "'")
            .Replace(EscapedPercent, "%");
      }

   }
}
