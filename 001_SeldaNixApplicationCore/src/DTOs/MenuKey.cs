using System;
using Newtonsoft.Json;
using SeldaNix.ApplicationCore.DTOs.Converters;

namespace SeldaNix.ApplicationCore.DTOs
{
    /// <summary>
    /// Integer key of a menu (window menu, context menu or sub menu). Invalid (-1) marks a key that was not found,
    /// Null (0) a key that names nothing.
    /// </summary>
    [JsonConverter(typeof(BaseKeyJsonConverter<MenuKey>))]
    public struct MenuKey : IBaseKey, IEquatable<MenuKey>
    {
        public static readonly MenuKey Null = new MenuKey(0);

        public static readonly MenuKey Invalid = new MenuKey(-1);

        public MenuKey(int value)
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

        public bool Equals(MenuKey other) => Value == other.Value;

        public override bool Equals(object obj) => obj is MenuKey other && Equals(other);

        public override int GetHashCode() => Value;

        public override string ToString() => Value.ToString();

        public static bool operator ==(MenuKey left, MenuKey right) => left.Equals(right);

        public static bool operator !=(MenuKey left, MenuKey right) => !left.Equals(right);
    }
}
