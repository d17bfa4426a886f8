using System;

namespace TroubleInEuclidea.Structure
{
    internal static class ReflectionHelper
    {
        /// <summary>
        /// The generic type definition of T, made with the given type arguments.
        /// </summary>
        public static Type MakeGenericType<T>(Type[] arguments)
        {
            return typeof(T).GetGenericTypeDefinition().MakeGenericType(arguments);
        }
    }
}
