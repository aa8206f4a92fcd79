/*
 * Replaces each case-insensitive occurrence of the current user name and machine name with
 * %USERNAME% and %COMPUTERNAME%. The string overload returns null or empty input unchanged. The
 * array overload applies it to each item and returns a new array, which is empty for null or empty
 * input.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SeldaNix.Common.App.Utilities
{
    public class UserInformationObfuscationPlugin : IObfuscationPlugin
    {
        public string ObfuscateSensitiveValues(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            string result = value;

            // Obfuscate user and computer name in strings
            string userName = Environment.UserName;
            string machineName = Environment.MachineName;

            // The IndexOf check skips the regex when the name is absent, and Regex.Escape makes
            // dots or other metacharacters in a name match literally. The user name is replaced
            // first, so with user "dev" and machine "DEV-PC", "DEV-PC" becomes "%USERNAME%-PC" and
            // the machine-name step no longer matches.
            result = result.IndexOf(userName, StringComparison.OrdinalIgnoreCase) >= 0 ? Regex.Replace(result, Regex.Escape(userName), "%USERNAME%", RegexOptions.IgnoreCase) : result;
            result = result.IndexOf(machineName, StringComparison.OrdinalIgnoreCase) >= 0 ? Regex.Replace(result, Regex.Escape(machineName), "%COMPUTERNAME%", RegexOptions.IgnoreCase) : result;

            return result;
        }

        public string[] ObfuscateSensitiveValues(string[] value)
        {
            if (value == null || value.Length == 0)
            {
                return new string[] { };
            }

            List<string> list = new List<string>();
            foreach (string item in value)
            {
                string obfuscatedItem = ObfuscateSensitiveValues(item);
                list.Add(obfuscatedItem);
            }
            return list.ToArray();
        }
    }
}
