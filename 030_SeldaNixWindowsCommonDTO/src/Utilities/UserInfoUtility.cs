using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SeldaNix.Windows.Common.Utilities
{
    /// <summary>
    /// The signed-in user's names.
    /// </summary>
    public static class UserInfoUtility
    {
        private const int NameDisplay = 3;

        [DllImport("secur32.dll", CharSet = CharSet.Unicode)]
        private static extern bool GetUserNameEx(int nameFormat, StringBuilder userName, ref uint size);

        /// <summary>
        /// The user's display name; when there is none, the account name, or, with
        /// <paramref name="fallbackToUserName"/> false, an empty string.
        /// </summary>
        public static string GetUserFriendlyName(bool fallbackToUserName)
        {
            try
            {
                uint size = 256;
                var name = new StringBuilder((int)size);
                if (GetUserNameEx(NameDisplay, name, ref size) && name.Length > 0)
                {
                    return name.ToString();
                }
            }
            catch
            {
                // No display name service on this system.
            }

            return fallbackToUserName ? Environment.UserName : string.Empty;
        }
    }
}
