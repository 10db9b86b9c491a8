/*
 * Throws ArgumentNullException carrying the parameter's name when the value is null; otherwise
 * does nothing.
 */
using System;

namespace Newtonsoft.Json.Utilities
{
    internal static class ValidationUtils
    {
        public static void ArgumentNotNull(object value, string parameterName)
        {
            if (value == null)
            {
                throw new ArgumentNullException(parameterName);
            }
        }
    }
}
