/*
 * Walks a TypeInfo's base-type chain and returns true on meeting possibleAncestor. It returns
 * false once the chain ends in null or a type is its own base.
 */
using System.Reflection;

namespace Zenmerio.Common
{
   public static class TypeInfoAdditions
   {
      public static bool IsDescendantOf(this TypeInfo info, TypeInfo possibleAncestor)
      {
         if (info == possibleAncestor)
         {
            return true;
         }

         var baseType = info.BaseType?.GetTypeInfo();

         if (baseType == info)
         {
            return false;
         }
         
         if (baseType == null)
         {
            return false;
         }
         
         return baseType.IsDescendantOf(possibleAncestor);
      }
   }
}
