/*
 * Pairs a MenuItemKey with the WPF Control that displays that item.
 */
using System.Windows.Controls;

namespace SeldaNix.ApplicationCore.DTOs
{
    public class MenuElement
    {
        public MenuItemKey Key { get; set; }
        public Control Item { get; set; }
    }
}
