/*
 * Extension methods that return the first or last characters of a string. They treat null as empty
 * and return the whole string when it is shorter than the requested length.
 */
using System;

namespace SELBERO.DeviceSelector.Extensions
{
    public static class clsStringExtension
    {
        /// <summary>
        /// Get left part of string
        /// </summary>
        public static string Left(this string str, int length)
        {
            str = (str ?? string.Empty);
            // Math.Min caps the length, so "abc".Left(5) gives "abc".
            return str.Substring(0, Math.Min(length, str.Length));
        }

        /// <summary>
        /// Get right part of string
        /// </summary>
        public static string Right(this string str, int length)
        {
            str = (str ?? string.Empty);
            // "abcdef".Right(2) gives "ef"; a string shorter than length comes back whole.
            return (str.Length >= length)
                ? str.Substring(str.Length - length, length)
                : str;
        }


    }
}
