/*
 * Shell command contract: an invoked event plus visible, enabled and checked flags.
 */
using System;

namespace SeldaNix.AppUI.Commands
{
    public interface IShellWindowCommandProxy
    {
        event EventHandler CommandInvoked;

        bool IsVisible { get; set; }

        bool IsEnabled { get; set; }

        bool IsChecked { get; set; }
    }
}
