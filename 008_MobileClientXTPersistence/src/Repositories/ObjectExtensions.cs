using System;

namespace MobileClientXT.Persistence.Repositories
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Hands the object to the function and returns its result, so an object can be changed inside an expression.
        /// </summary>
        public static T With<T>(this T obj, Func<T, T> action)
        {
            return action(obj);
        }
    }
}
