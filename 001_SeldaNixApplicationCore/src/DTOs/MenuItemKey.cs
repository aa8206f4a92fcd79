using System;
using Newtonsoft.Json;
using SeldaNix.ApplicationCore.DTOs.Converters;

namespace SeldaNix.ApplicationCore.DTOs
{
    /// <summary>
    /// Integer key of a menu element (a menu item or separator); Null stands for the root menu. Invalid (-1) marks a key that was not found,
    /// Null (0) a key that names nothing.
    /// </summary>
    [JsonConverter(typeof(BaseKeyJsonConverter<MenuItemKey>))]
    public struct MenuItemKey : IBaseKey, IEquatable<MenuItemKey>
    {
        public static readonly MenuItemKey Null = new MenuItemKey(0);

        public static readonly MenuItemKey Invalid = new MenuItemKey(-1);

        public MenuItemKey(int value)
        {
            Value = value;
        }

        public int Value { get; }

        public bool IsValid() => Value != Invalid.Value;

        public bool IsNull() => Value == Null.Value;

        /// <summary>
        /// True for a key that is valid and not null, i.e. one that names an element.
        /// </summary>
        public bool IsEffectual() => IsValid() && !IsNull();

        public bool Equals(MenuItemKey other) => Value == other.Value;

        public override bool Equals(object obj) => obj is MenuItemKey other && Equals(other);

        public override int GetHashCode() => Value;

        public override string ToString() => Value.ToString();

        public static bool operator ==(MenuItemKey left, MenuItemKey right) => left.Equals(right);

        public static bool operator !=(MenuItemKey left, MenuItemKey right) => !left.Equals(right);
    }
}
