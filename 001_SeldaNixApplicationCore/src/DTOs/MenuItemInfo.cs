/*
 * Declares MenuItemInfo, a class with no members or behaviour.
 */
using System.Windows;

namespace SeldaNix.ApplicationCore.DTOs
{
    public class MenuItemInfo
    {
    }
}
