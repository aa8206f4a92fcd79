namespace SeldaNix.MediaClient.DTOs
{
    using System;
    using SeldaNix.MediaClient.DTOs.Converters;

    using Newtonsoft.Json;

    /// <summary>
    /// Defines the <see cref="CSRCKey"/>
    /// </summary>
    [Serializable]
    [JsonConverter(typeof(CSRCKeyConverter))]
    public struct CSRCKey : IEquatable<CSRCKey>, IComparable<CSRCKey>, IEquatable<uint>, IComparable<uint>, IComparable
    {
        /// <summary>
        /// Defines the Invalid
        /// </summary>
        public static readonly CSRCKey Invalid = new CSRCKey(0);

        /// <summary>
        /// Gets or sets the Value
        /// </summary>
        public uint Value
        {
            get;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CSRCKey"/> struct.
        /// </summary>
        /// <param name="value">The <see cref="uint"/></param>
        public CSRCKey(uint value)
        {
                this.Value = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CSRCKey"/> struct.
        /// </summary>
        /// <param name="value">The <see cref="CSRCKey"/></param>
        public CSRCKey(CSRCKey value)
        {
            this.Value = value.Value;
        }

        /// <summary>
        /// The IsValid
        /// </summary>
        /// <param name="key">The <see cref="CSRCKey"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool IsValid(CSRCKey key)
        {
            return key.Value != 0u;
        }

        /// <summary>
        /// The IsValid
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        public bool IsValid()
        {
            return IsValid(this);
        }

        /// <summary>
        /// The Parse
        /// </summary>
        /// <param name="value">The <see cref="string"/></param>
        /// <returns>The <see cref="CSRCKey"/></returns>
        public static CSRCKey Parse(string value)
        {
            if (value == null) { throw new ArgumentNullException(nameof(value), "Value cannot be null"); }
            if (string.IsNullOrEmpty(value)) { throw new ArgumentException("Value cannot be empty.", nameof(value)); }
            if (string.IsNullOrWhiteSpace(value)) { throw new ArgumentException("Value cannot be only whitespace.", nameof(value)); }

            uint u;
            // This accepts only what UInt32.TryParse takes with the current culture, so negative
            // numbers and values above 4294967295 fail and do not wrap.
            if (!UInt32.TryParse(value, out u)) { throw new ArgumentException("Value argument must be an integer.", nameof(value)); }
            return new CSRCKey(u);
        }

        /// <summary>
        /// The TryParse
        /// </summary>
        /// <param name="value">The <see cref="string"/></param>
        /// <param name="result">The <see cref="CSRCKey"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool TryParse(string value, out CSRCKey result)
        {
            // Parse is wrapped so any failure, including null or whitespace input, returns false
            // with result set to Invalid.
            try
            {
                result = CSRCKey.Parse(value);
                return true;
            }
            catch
            {
                // NOTE: we swallow all exceptions in this case
            }
            result = CSRCKey.Invalid;
            return false;
        }

        /// <summary>
        /// The CompareTo
        /// </summary>
        /// <param name="obj">The <see cref="object"/></param>
        /// <returns>The <see cref="int"/></returns>
        public int CompareTo(object obj)
        {
            // Null sorts before every key, as the IComparable rules require.
            if (obj == null) { return 1; }
            if (obj is CSRCKey) { return this.CompareTo((CSRCKey)obj); }
            if (obj is uint) { return this.CompareTo((uint)obj); }
            // Other integer types, such as a boxed int, are rejected even when their value fits.
            throw new ArgumentException("Object is not a CSRCKey or integer", "obj");
        }

        /// <summary>
        /// The CompareTo
        /// </summary>
        /// <param name="other">The <see cref="CSRCKey"/></param>
        /// <returns>The <see cref="int"/></returns>
        public int CompareTo(CSRCKey other)
        {
            return this.Value.CompareTo(other.Value);
        }

        /// <summary>
        /// The CompareTo
        /// </summary>
        /// <param name="other">The <see cref="uint"/></param>
        /// <returns>The <see cref="int"/></returns>
        public int CompareTo(uint other)
        {
            return this.Value.CompareTo(other);
        }

        /// <summary>
        /// The Compare
        /// </summary>
        /// <param name="left">The <see cref="CSRCKey"/></param>
        /// <param name="right">The <see cref="CSRCKey"/></param>
        /// <returns>The <see cref="int"/></returns>
        public static int Compare(CSRCKey left, CSRCKey right)
        {
            if ( left.Equals(right) )
            {
                return 0;
            }
            else
            {
                return left.CompareTo(right);
            }
        }

        /// <summary>
        /// The Compare
        /// </summary>
        /// <param name="left">The <see cref="CSRCKey"/></param>
        /// <param name="right">The <see cref="uint"/></param>
        /// <returns>The <see cref="int"/></returns>
        public static int Compare(CSRCKey left, uint right)
        {
            if ( left.Value.Equals( right ) )
            {
                return 0;
            }
            else
            {
                return left.CompareTo( right );
            }
        }

        /// <summary>
        /// The Compare
        /// </summary>
        /// <param name="left">The <see cref="uint"/></param>
        /// <param name="right">The <see cref="CSRCKey"/></param>
        /// <returns>The <see cref="int"/></returns>
        public static int Compare(uint left, CSRCKey right)
        {
            if ( left.Equals( right.Value ) )
            {
                return 0;
            }
            else
            {
                return left.CompareTo( right.Value );
            }
        }

        /// <summary>
        /// The Equals
        /// </summary>
        /// <param name="obj">The <see cref="object"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public override bool Equals(object obj)
        {
            // A boxed uint with the same value also counts as equal, but the reverse is not true,
            // because uint.Equals(object) rejects a CSRCKey.
            if ( obj == null )
            {
                return false;
            }
            else
            if ( obj is CSRCKey )
            {
                CSRCKey csrckey = (CSRCKey)obj;
                return this.Value.Equals( csrckey.Value );
            }
            else
            if ( obj is uint )
            {
                return this.Value.Equals( (uint)obj );
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The Equals
        /// </summary>
        /// <param name="other">The <see cref="CSRCKey"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public bool Equals(CSRCKey other)
        {
            if ( other.Value == this.Value )
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The Equals
        /// </summary>
        /// <param name="other">The <see cref="uint"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public bool Equals(uint other)
        {
            if ( other == this.Value )
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The ==
        /// </summary>
        /// <param name="left">The <see cref="CSRCKey"/></param>
        /// <param name="right">The <see cref="CSRCKey"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator ==(CSRCKey left, CSRCKey right)
        {
            return left.Equals( right );
        }

        /// <summary>
        /// The ==
        /// </summary>
        /// <param name="left">The <see cref="CSRCKey"/></param>
        /// <param name="right">The <see cref="uint"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator ==(CSRCKey left, uint right)
        {
            return left.Value.Equals( right );
        }

        /// <summary>
        /// The ==
        /// </summary>
        /// <param name="left">The <see cref="uint"/></param>
        /// <param name="right">The <see cref="CSRCKey"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator ==(uint left, CSRCKey right)
        {
            return right.Value.Equals( left );
        }

        /// <summary>
        /// The !=
        /// </summary>
        /// <param name="left">The <see cref="CSRCKey"/></param>
        /// <param name="right">The <see cref="CSRCKey"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator !=(CSRCKey left, CSRCKey right)
        {
            return !( left == right );
        }

        /// <summary>
        /// The !=
        /// </summary>
        /// <param name="left">The <see cref="CSRCKey"/></param>
        /// <param name="right">The <see cref="uint"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator !=(CSRCKey left, uint right)
        {
            return !( left == right );
        }

        /// <summary>
        /// The !=
        /// </summary>
        /// <param name="left">The <see cref="uint"/></param>
        /// <param name="right">The <see cref="CSRCKey"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator !=(uint left, CSRCKey right)
        {
            return !( left == right );
        }

        /// <summary>
        /// The &lt;
        /// </summary>
        /// <param name="left">The <see cref="CSRCKey"/></param>
        /// <param name="right">The <see cref="CSRCKey"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator <(CSRCKey left, CSRCKey right)
        {
            int result = CSRCKey.Compare( left, right );
            return result < 0;
        }

        /// <summary>
        /// The &lt;
        /// </summary>
        /// <param name="left">The <see cref="CSRCKey"/></param>
        /// <param name="right">The <see cref="uint"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator <(CSRCKey left, uint right)
        {
            int result = CSRCKey.Compare( left, right );
            return result < 0;
        }

        /// <summary>
        /// The &lt;
        /// </summary>
        /// <param name="left">The <see cref="uint"/></param>
        /// <param name="right">The <see cref="CSRCKey"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator <(uint left, CSRCKey right)
        {
            int result = CSRCKey.Compare( left, right );
            return result < 0;
        }

        /// <summary>
        /// The &lt;=
        /// </summary>
        /// <param name="left">The <see cref="CSRCKey"/></param>
        /// <param name="right">The <see cref="CSRCKey"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator <=(CSRCKey left, CSRCKey right)
        {
            int result = CSRCKey.Compare( left, right );
            // Compare already returns 0 for equal keys, so the extra Equals check does not change
            // the result.
            return ( result < 0 ) || ( left.Equals( right ) );
        }

        /// <summary>
        /// The &lt;=
        /// </summary>
        /// <param name="left">The <see cref="CSRCKey"/></param>
        /// <param name="right">The <see cref="uint"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator <=(CSRCKey left, uint right)
        {
            int result = CSRCKey.Compare( left, right );
            if ( result < 0 )
            {
                return true;
            }
            else
            {
                return left.Value.Equals( right );
            }
        }

        /// <summary>
        /// The &lt;=
        /// </summary>
        /// <param name="left">The <see cref="uint"/></param>
        /// <param name="right">The <see cref="CSRCKey"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator <=(uint left, CSRCKey right)
        {
            int result = CSRCKey.Compare( left, right );
            return ( result < 0 ) || ( left.Equals( right.Value ) );
        }

        /// <summary>
        /// The &gt;
        /// </summary>
        /// <param name="left">The <see cref="CSRCKey"/></param>
        /// <param name="right">The <see cref="CSRCKey"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator >(CSRCKey left, CSRCKey right)
        {
            int result = CSRCKey.Compare( left, right );
            return result > 0;
        }

        /// <summary>
        /// The &gt;
        /// </summary>
        /// <param name="left">The <see cref="uint"/></param>
        /// <param name="right">The <see cref="CSRCKey"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator >(uint left, CSRCKey right)
        {
            int result = CSRCKey.Compare( left, right );
            return result > 0;
        }

        /// <summary>
        /// The &gt;
        /// </summary>
        /// <param name="left">The <see cref="CSRCKey"/></param>
        /// <param name="right">The <see cref="uint"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator >(CSRCKey left, uint right)
        {
            int result = CSRCKey.Compare( left, right );
            return result > 0;
        }

        /// <summary>
        /// The &gt;=
        /// </summary>
        /// <param name="left">The <see cref="CSRCKey"/></param>
        /// <param name="right">The <see cref="CSRCKey"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator >=(CSRCKey left, CSRCKey right)
        {
            int result = CSRCKey.Compare( left, right );
            return ( result > 0 ) || ( left.Equals( right ) );
        }

        /// <summary>
        /// The &gt;=
        /// </summary>
        /// <param name="left">The <see cref="CSRCKey"/></param>
        /// <param name="right">The <see cref="uint"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator >=(CSRCKey left, uint right)
        {
            int result = CSRCKey.Compare( left, right );
            // This gives the same result as result >= 0; the equality branch only repeats what
            // Compare already found.
            if ( result <= 0 )
            {
                return left.Value.Equals( right );
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// The &gt;=
        /// </summary>
        /// <param name="left">The <see cref="uint"/></param>
        /// <param name="right">The <see cref="CSRCKey"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator >=(uint left, CSRCKey right)
        {
            int result = CSRCKey.Compare( left, right );
            return ( result > 0 ) || ( left.Equals( right.Value ) );
        }

        /// <summary>
        /// The GetHashCode
        /// </summary>
        /// <returns>The <see cref="int"/></returns>
        public override int GetHashCode()
        {
            unchecked // allow hash codes to overflow
            {
                // The hash depends only on Value, so keys that are equal always hash the same; any
                // two different values give different hashes.
                int hash = 64849;
                hash = (hash * 499) ^ this.Value.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// The ToString
        /// </summary>
        /// <returns>The <see cref="string"/></returns>
        public override string ToString()
        {
            // The plain decimal value is printed, so the result can go back through Parse without
            // change.
            return this.Value.ToString();
        }
    }
}
