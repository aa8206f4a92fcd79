using System;
using Newtonsoft.Json;
using SeldaNix.ApplicationCore.DTOs.Converters;

namespace SeldaNix.ApplicationCore.DTOs
{
    /// <summary>
    /// Integer key of a application command. Invalid (-1) marks a key that was not found,
    /// Null (0) a key that names nothing.
    /// </summary>
    [JsonConverter(typeof(BaseKeyJsonConverter<AppCommandKey>))]
    public struct AppCommandKey : IBaseKey, IEquatable<AppCommandKey>
    {
        public static readonly AppCommandKey Null = new AppCommandKey(0);

        public static readonly AppCommandKey Invalid = new AppCommandKey(-1);

        public AppCommandKey(int value)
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

        public bool Equals(AppCommandKey other) => Value == other.Value;

        public override bool Equals(object obj) => obj is AppCommandKey other && Equals(other);

        public override int GetHashCode() => Value;

        public override string ToString() => Value.ToString();

        public static bool operator ==(AppCommandKey left, AppCommandKey right) => left.Equals(right);

        public static bool operator !=(AppCommandKey left, AppCommandKey right) => !left.Equals(right);
    }
}
