namespace SeldaNix.MediaClient.DTOs
{
    using System;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;

    /// <summary>
    /// Defines the <see cref="MediaRatio"/>
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaRatio: IEquatable<MediaRatio>
    {
        /// <summary>
        /// Defines the denominator
        /// </summary>
        private uint denominator = 1;

        /// <summary>
        /// Gets or sets the Numerator
        /// </summary>
        public uint Numerator
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Denominator
        /// </summary>
        public uint Denominator
        {
            get
            {
                return denominator;
            }
            set
            {
                // Zero is rejected so GetDecimal never divides by zero.
                if(value == 0u)
                {
                    throw new ArgumentException("Setting a denominator to zero is illegal!", nameof(value));
                }

                denominator = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaRatio"/> class.
        /// </summary>
        public MediaRatio()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaRatio"/> class.
        /// </summary>
        /// <param name="numerator">The <see cref="uint"/></param>
        /// <param name="denominator">The <see cref="uint"/></param>
        public MediaRatio(uint numerator, uint denominator)
        {
            if (denominator == 0)
            {
                throw new ArgumentException("Setting a denominator to zero is illegal!", nameof(denominator));
            }

            this.Numerator = numerator;
            this.Denominator = denominator;
        }

        /// <summary>
        /// The GetDecimal
        /// </summary>
        /// <returns>The <see cref="double"/></returns>
        public double GetDecimal(){
            // The zero check cannot be true, because the setter and constructor reject 0; for
            // example, 30000/1001 gives about 29.97.
            return this.Denominator == 0u? 0.0: (double)this.Numerator / (double)this.Denominator;
        }

        /// <summary>
        /// The DeepCopy
        /// </summary>
        /// <returns>The <see cref="MediaRatio"/></returns>
        public MediaRatio DeepCopy()
        {
            return new MediaRatio(this.Numerator, this.Denominator);
        }

        /// <summary>
        /// The ==
        /// </summary>
        /// <param name="left">The <see cref="MediaRatio"/></param>
        /// <param name="right">The <see cref="MediaRatio"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator ==(MediaRatio left, MediaRatio right)
        {
            if (ReferenceEquals(left, right))
                return true;

            if ((object)left == null)
                return false;

            return left.Equals(right);
        }

        /// <summary>
        /// The !=
        /// </summary>
        /// <param name="left">The <see cref="MediaRatio"/></param>
        /// <param name="right">The <see cref="MediaRatio"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator !=(MediaRatio left, MediaRatio right)
        {
            return !(left == right);
        }

        /// <summary>
        /// The Equals
        /// </summary>
        /// <param name="other">The <see cref="MediaRatio"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public bool Equals(MediaRatio other)
        {
            if (System.Object.ReferenceEquals(other, null))
                return false;

            if (System.Object.ReferenceEquals(this, other))
                return true;
        

            // Only the raw numbers are compared, so 1/2 and 2/4 are not equal even though
            // GetDecimal gives 0.5 for both.
            return other.Numerator == this.Numerator &&
                   other.Denominator == this.Denominator;
        }

        /// <summary>
        /// The Equals
        /// </summary>
        /// <param name="obj">The <see cref="object"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as MediaRatio);
        }

        /// <summary>
        /// The GetHashCode
        /// </summary>
        /// <returns>The <see cref="int"/></returns>
        public override int GetHashCode()
        {
            int hash = 82729;
            // No unchecked block is used; this works because projects normally build with overflow
            // checks off, where multiplication wraps around.
            hash = hash * 499 ^ this.Numerator.GetHashCode();
            hash = hash * 499 ^ this.Denominator.GetHashCode();
            return hash;
        }

        /// <summary>
        /// The ToString
        /// </summary>
        /// <returns>The <see cref="string"/></returns>
        public override string ToString()
        {
            return string.Format("{0}", this.GetDecimal());
        }
    }
}
