/*
 * Finds the character a WPF key types by asking user32 for the whole keyboard state and the key's
 * scan code, then for its Unicode translation under the current layout.
 */
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Input;

namespace SeldaNix.Common.Utilities
{
    /// <summary>
    /// Keyboard helpers.
    /// </summary>
    public static class KeyboardUtilities
    {
        /// <summary>
        /// Map type 0 asks MapVirtualKey to turn a virtual-key code into a scan code.
        /// </summary>
        private const uint MAPVK_VK_TO_VSC = 0;

        [DllImport("user32.dll")]
        private static extern bool GetKeyboardState(byte[] keyState);

        [DllImport("user32.dll")]
        private static extern uint MapVirtualKey(uint code, uint mapType);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int ToUnicode(uint virtualKey, uint scanCode, byte[] keyState, StringBuilder buffer, int bufferSize, uint flags);

        /// <summary>
        /// Gets the character the key types with the current keyboard layout and state; '\0' when it types none.
        /// </summary>
        public static char GetCharFromKey(Key key)
        {
            var virtualKey = (uint)KeyInterop.VirtualKeyFromKey(key);
            // GetKeyboardState fills one byte for each of the 256 virtual keys, so Shift or Caps
            // Lock change the result.
            var keyState = new byte[256];
            GetKeyboardState(keyState);
            var buffer = new StringBuilder(2);
            var count = ToUnicode(virtualKey, MapVirtualKey(virtualKey, MAPVK_VK_TO_VSC), keyState, buffer, buffer.Capacity, 0);
            // ToUnicode returns the number of characters written, or a negative value for a dead
            // key; only a positive count gives a character, and only the first is returned.
            return count > 0 ? buffer[0] : '\0';
        }
    }
}
