using System;
using System.Windows.Input;
using SeldaNix.Common.UI.Controls;

namespace SeldaNix.AppUI.Commands
{
    /// <summary>
    /// The shell window's "What is New" command; checked when there is new content.
    /// </summary>
    public sealed class WhatIsNewCommandProxy : ShellWindowCommandProxy, IWhatIsNewCommandProxy
    {
        public static readonly RoutedUICommand WhatIsNew = new RoutedUICommand("What is New", nameof(WhatIsNew), typeof(BlueWindow));

        public WhatIsNewCommandProxy(BlueWindow window) : base(window, WhatIsNew)
        {
            // Script asks from its own thread; the window blinks the command's button on its own.
            IconFlashRequested += (sender, e) => window.Dispatcher.BeginInvoke(new Action(() => window.FlashTitleBarCommand(this)));
        }

        /// <summary>
        /// Raised when the title bar should flash the command's icon.
        /// </summary>
        public event EventHandler IconFlashRequested;

        /// <inheritdoc />
        public void FlashIcon()
        {
            IconFlashRequested?.Invoke(this, EventArgs.Empty);
        }
    }
}
