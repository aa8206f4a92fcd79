using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SeldaNix.Common.App.Utilities
{
    /// <summary>
    /// This class will apply our set of obfuscation plugins to a string. 
    /// </summary>
    public static class ObfuscationHelper
    {
        /// <summary>
        /// Sequence number generator. Used to generate sequence number for pluginIds.
        /// </summary>
        private static readonly SequenceNumberGenerator SequenceNumberGenerator;

        /// <summary>
        /// A dictionary of the currently available plugins with the plugin id as the key and the plugin as the value. 
        /// The plugin id is returned by AddPlugin and is used to remove the plugin later.
        /// </summary>
        private static readonly Dictionary<int, IObfuscationPlugin> ObfuscationPlugins;

        /// <summary>
        /// The built-in plugin is registered first, so it always gets id 1.
        /// </summary>
        static ObfuscationHelper() 
        {
            SequenceNumberGenerator = new SequenceNumberGenerator();
            ObfuscationPlugins = new Dictionary<int, IObfuscationPlugin>();

            //Add the built in plugins.
            //Other plugins implement IObfuscationPlugin and are registered with AddPlugin,
            //which returns the id to pass to RemovePlugin.
            AddPlugin(new UserInformationObfuscationPlugin());
        }

        /// <summary>
        /// The match must start at '?' or '&amp;'. The value group is lazy and stops at the next
        /// '&amp;' or at the end of the string. param is used as a regex pattern as given.
        /// </summary>
        private static string MakeParamMatcher(string param)
        {
            return "[?&]" + param + "=(.*?)(&|$)";
        }

        /// <summary>
        /// Add an obfuscation plugin.
        /// </summary>
        /// <param name="plugin">The plugin instance</param>
        /// <returns>plugin id</returns>
        public static int AddPlugin(IObfuscationPlugin plugin)
        {
            if (plugin == null)
            {
                throw new ArgumentNullException("plugin", "The plugin argument is required!");
            }

            // Ids start at 1 and increase with each call, so a removed id is not handed out again.
            int newPluginId = (int)SequenceNumberGenerator.GetNext();
            ObfuscationPlugins.Add(newPluginId, plugin);
            return newPluginId;
        }

        /// <summary>
        /// Remove an obfuscation plugin
        /// </summary>
        /// <param name="pluginId">plugin id</param>
        public static void RemovePlugin(int pluginId)
        {
            // Unknown ids are ignored.
            if (ObfuscationPlugins.ContainsKey(pluginId))
            {
                ObfuscationPlugins.Remove(pluginId);
            }
        }

        /// <summary>
        /// Given a string array, returns an obfuscated version of the string scanned for sensitive information.
        /// </summary>
        /// <param name="value">The value to check for sensitive information</param>
        /// <returns>The input value but with sensitive information obfuscated</returns>
        public static string[] ObfuscateSensitiveValues(this string[] value)
        {
            // Null or empty input gives a new empty array, never null.
            if (value == null || value.Length == 0)
            {
                return new string[] { };
            }

            List<string> list = new List<string>();
            foreach (string item in value)
            {
                // A null element stays null, because the string overload returns null input
                // unchanged.
                string obfuscatedItem = item.ObfuscateSensitiveValues();
                list.Add(obfuscatedItem);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Given a string, returns an obfuscated version of the string scanned for sensitive information.
        /// </summary>
        /// <param name="value">The value to check for sensitive information</param>
        /// <returns>The input value but with sensitive information obfuscated</returns>
        public static string ObfuscateSensitiveValues(this string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            string result = value;

            // Each plugin receives the previous plugin's output.
            foreach (var plugin in ObfuscationPlugins)
            {
                // chain your plugin ObfuscateSensitiveValues output  
                result = plugin.Value.ObfuscateSensitiveValues(result);
            }

            return result;
        }

        public static string ObfuscateEnd(string param, string uri)
        {
            string pattern = MakeParamMatcher(param);
            Match match = Regex.Match(uri, pattern);
            if (match.Success)
            {
                Group valueGroup = match.Groups[1];
                // Keeps all but the last six characters of the value and masks those six; a value
                // of six characters or fewer is masked entirely. For example,
                // "?accessToken=abcdefghij" becomes "?accessToken=abcd******".
                string prev = uri.Substring(0, Math.Max(valueGroup.Index, valueGroup.Index + valueGroup.Length - 6));
                string post = uri.Substring(match.Index + match.Length);

                // Group 2 is the '&' separator, or empty at the end of the string.
                return prev + "******" + match.Groups[2].Value + post;
            }
            return uri;
        }

        public static string ObfuscateAll(string param, string uri)
        {
            string pattern = MakeParamMatcher(param);
            Match match = Regex.Match(uri, pattern);
            if (match.Success)
            {
                // Keeps the separator, the name and '=' (name length + 2 characters) and masks the
                // whole value. For example, "&userToken=secret&x=1" becomes
                // "&userToken=******&x=1".
                string prev = uri.Substring(0, match.Index + param.Length + 2);
                string post = uri.Substring(match.Index + match.Length);
                
                return prev + "******" + match.Groups[2].Value + post;
            }
            return uri;
        }

        /// <summary>
        /// Given an uri, returns an obfuscated version of the string scanned for sensitive information.
        /// </summary>
        /// <param name="uri">The value to check for sensitive information</param>
        /// <returns>The input value but with sensitive information obfuscated</returns>
        public static string ObfuscateUri(Uri uri)
        {
            string transformed = ObfuscateAll("userToken", uri.ToString());
            transformed = ObfuscateEnd("accessToken", transformed);
            transformed = ObfuscateEnd("meetingToken", transformed);
            transformed = ObfuscateEnd("userRefreshToken", transformed);
            return transformed;
        }
    }
}
