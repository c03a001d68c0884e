/*
 * Turns a null or database-null value into a default string and any other value into its ToString.
 */
using System;

namespace Solredex.CC.DigitalHelper
{
    public static class DigitalConvert
    {
        public static string ToString(object value, string defaultValue)
        {
            return value == null || value is DBNull ? defaultValue : value.ToString();
        }
    }
}
