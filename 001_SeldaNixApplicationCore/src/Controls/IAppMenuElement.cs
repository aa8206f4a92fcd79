/*
 * Common contract giving menu items and separators a MenuItemKey.
 */
using SeldaNix.ApplicationCore.DTOs;

namespace SeldaNix.ApplicationCore.Controls
{
    public interface IAppMenuElement
    {
        MenuItemKey Key { get; }
    }
}
