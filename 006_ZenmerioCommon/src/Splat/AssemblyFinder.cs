/*
 * Creates an instance of a named type by looking in this class's own assembly and then in the same
 * assembly name with ".Portable" removed. It returns the first instance it makes, or the default
 * of T when neither name resolves.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Splat
{
    internal static class AssemblyFinder
    {
        public static T AttemptToLoadType<T>(string fullTypeName)
        {
            var me = typeof(AssemblyFinder);

            // Removing the type's full name and the comma-space after it leaves just the
            // assembly's display name.
            var assemblyStrings = new[]
            {
                me.AssemblyQualifiedName.Replace(me.FullName + ", ", ""),
                me.AssemblyQualifiedName.Replace(me.FullName + ", ", "").Replace(".Portable", "")
            };

            var assemblyNames = assemblyStrings.Select(x => new AssemblyName(x)).ToArray();

            foreach (var assemblyName in assemblyNames)
            {
                // Passing false makes GetType return null instead of throwing when the type is
                // absent.
                var implType = Type.GetType(fullTypeName + ", " + assemblyName.FullName, false);
                if (implType != null)
                {
                    return (T) Activator.CreateInstance(implType);
                }
            }
            return default(T);
        }
    }
}
