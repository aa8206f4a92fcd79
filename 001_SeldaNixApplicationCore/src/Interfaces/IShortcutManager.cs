/*
 * Shortcut binding registry: AddBindings takes any number of Shortcut values, ClearBindings
 * empties them, and KeyCombinationPressed reports presses.
 */
using System;

using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.ApplicationCore.Events;

namespace SeldaNix.ApplicationCore.Interfaces
{
    public interface IShortcutManager
    {
        void AddBindings(params Shortcut[] shortcuts);

        void ClearBindings();

        event EventHandler<ShortcutEventArgs> KeyCombinationPressed;
    }
}
