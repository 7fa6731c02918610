/*
 * Reflection helpers over Type for assignability checks and for walking the base-type chain.
 */
using System;
using System.Reflection;

namespace Zenmerio.Common
{
   public static class TypeAdditions
   {
      public static bool IsAssignableFrom(this Type sourceType, Type targetType)
      {
         return sourceType.GetTypeInfo().IsAssignableFrom(targetType.GetTypeInfo());
      }

      /// <summary>
      /// With exact set, assignability must hold both ways. For example, a string checked against
      /// object passes by default but fails when exact.
      /// </summary>
      public static bool InstanceOf(this Object source, Type targetType, bool exact = false)
      {
         var sourceType = source.GetType();
         var result = targetType.IsAssignableFrom(sourceType);

         if (exact)
         {
            result &= sourceType.IsAssignableFrom(targetType);
         }

         return result;
      }

      public static Type BaseType(this Type type)
      {
         return type.GetTypeInfo().BaseType;
      }

      /// <summary>
      /// Recurses up BaseType until it reaches null. It is true if type itself or any class
      /// ancestor equals possibleAncestor; interfaces are never reached.
      /// </summary>
      public static bool IsDescendantOf(this Type type, Type possibleAncestor)
      {
         var result = false;

         if (type == possibleAncestor)
         {
            result = true;
         }

         var baseType = type.BaseType();

         if (baseType != type && baseType != null)
         {
            result = result || baseType.IsDescendantOf(possibleAncestor);
         }

         return result;
      }
   }
}
