/*
 * Holds one value of a small tagged union: VariantType names the kind, and one private slot holds
 * the data, either a bool, an int, or a string that serves both the String and Json kinds. Every
 * setter calls Clear first, so assigning one kind wipes the others, and assigning null leaves the
 * object in the Null kind. Getters throw InvalidOperationException unless the kind matches and the
 * slot is filled, which is why the public ShouldSerialize methods keep Newtonsoft from reading
 * empty slots. Equality, hashing and ToString read the slot that VariantType selects.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Newtonsoft.Json;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// This member is not intended to be called outside of this namespace, and will be
    /// changing soon.
    /// </summary>
    /// <remarks>Variant Object.
    /// </remarks>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public sealed class VariantObject
        : IEquatable<VariantObject>, ICopyable<VariantObject>
    {
        #region Properties and Indexers

        /// <summary>
        /// Publicly writable, so it can be set apart from the slots; the value properties below
        /// keep it in step with the data.
        /// </summary>
        public VariantObjectType VariantType { get; set; }

        /// <summary>
        /// Exposed as bool? for JSON binding, but the getter never returns null: it throws when the
        /// kind is not Boolean or no value is stored.
        /// </summary>
        public bool? BooleanValue
        {
            [SuppressMessage("ReSharper", "PossibleInvalidOperationException")]
            get { return GetBooleanValue(); }
            set { SetBooleanValue(value); }
        }

        /// <summary>
        /// Follows the same contract as BooleanValue, for the Integer kind.
        /// </summary>
        public int? IntegerValue
        {
            [SuppressMessage("ReSharper", "PossibleInvalidOperationException")]
            get { return GetIntegerValue(); }
            set { SetIntegerValue(value); }
        }

        /// <summary>
        /// Reads only the String kind, so a Json value throws here even though its text sits in the
        /// same slot.
        /// </summary>
        public string StringValue
        {
            get { return GetStringValue(); }
            set { SetStringValue(value); }
        }

        #endregion

        #region Constructors

        public VariantObject()
        {
        }

        public VariantObject(bool value)
        {
            BooleanValue = value;        // VariantType = VariantType.Boolean
        }

        public VariantObject(int value)
        {
            IntegerValue = value;        // VariantType = VariantType.Integer
        }

        public VariantObject(string value)
        {
            StringValue = value;        // VariantType = VariantType.String
        }

        /// <summary>
        /// Copies the fields directly rather than through the setters, because each setter would
        /// Clear the slots already copied; strings are immutable, so sharing the reference is
        /// enough.
        /// </summary>
        public VariantObject(VariantObject original)
        {
            if (original == null) return;

            VariantType = original.VariantType;
            booleanValue = original.booleanValue;
            integerValue = original.integerValue;
            stringValue = original.stringValue;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Resets to the Null kind with all three slots empty; every setter starts here.
        /// </summary>
        public void Clear()
        {
            VariantType = VariantObjectType.Null;
            booleanValue = null;
            integerValue = null;
            stringValue = null;
        }

        public VariantObject DeepCopy()
        {
            return new VariantObject(this);
        }

        #endregion

        #region IEquatable<T> Members

        /// <summary>
        /// The kinds must match first; then only the slot for that kind is compared. Json compares
        /// the raw field because the StringValue getter throws for that kind, and two Null objects
        /// are equal. Any other kind value falls through to false.
        /// </summary>
        public bool Equals(VariantObject other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            if (VariantType != other.VariantType) return false;

            switch (VariantType)
            {
                case VariantObjectType.Boolean:
                    return BooleanValue == other.BooleanValue;
                case VariantObjectType.Integer:
                    return IntegerValue == other.IntegerValue;
                case VariantObjectType.String:
                    return String.Equals(StringValue, other.StringValue);
                case VariantObjectType.Json:
                    return String.Equals(stringValue, other.stringValue);
                case VariantObjectType.Null:
                    return true;
            }

            return false;
        }

        #endregion

        #region Public Object Methods

        public override bool Equals(object obj)
        {
            return Equals(obj as VariantObject);
        }

        /// <summary>
        /// Starts from the kind's hash and mixes in only the active slot, so a Null object hashes
        /// as its kind alone, just as Equals ignores its slots.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = VariantType.GetHashCode();

                switch (VariantType)
                {
                    case VariantObjectType.Boolean:
                        hashCode = (hashCode*397) ^
                                   (BooleanValue.HasValue ? BooleanValue.GetHashCode() : 0);
                        break;
                    case VariantObjectType.Integer:
                        hashCode = (hashCode*397) ^
                                   (IntegerValue.HasValue ? IntegerValue.GetHashCode() : 0);
                        break;
                    case VariantObjectType.String:
                    case VariantObjectType.Json:
                        hashCode = (hashCode*397) ^ (stringValue != null ? stringValue.GetHashCode() : 0);
                        break;
                }

                return hashCode;
            }
        }

        #endregion

        #region Operators

        public static bool operator ==(VariantObject left, VariantObject right)
        {
            if (ReferenceEquals(left, right)) return true;
            return (object)left != null && left.Equals(right);
        }

        public static bool operator !=(VariantObject left, VariantObject right)
        {
            return !(left == right);
        }

        #endregion

        #region Private Object Methods

        /// <summary>
        /// Returns a string that represents the current object
        /// </summary>
        /// <returns>
        /// A string that represents the current object
        /// </returns>
        public override string ToString()
        {
            // Checks the slots in a fixed order and prints the first filled one: new
            // VariantObject(5) gives "5", a Json value gives its raw text, and an object with no
            // filled slot gives "Null".
            if (booleanValue.HasValue) return booleanValue.Value.ToString();
            if (integerValue.HasValue) return integerValue.Value.ToString();
            return stringValue ?? @"Null";
        }

        #endregion

        #region Private Boolean Methods

        private bool GetBooleanValue()
        {
            // The kind is checked before the slot, so the message tells which rule failed.
            if (VariantType != VariantObjectType.Boolean) throw new InvalidOperationException(@"Not a boolean type");
            if (!booleanValue.HasValue) throw new InvalidOperationException(@"Boolean value not set");
            return booleanValue.Value;
        }

        private void SetBooleanValue(bool? value)
        {
            Clear();
            // A null assignment stops after Clear, which leaves the object in the Null kind rather
            // than a Boolean with no value.
            if (!value.HasValue) return;
            VariantType = VariantObjectType.Boolean;
            booleanValue = value;
        }

        #endregion

        #region Private Integer Methods

        private int GetIntegerValue()
        {
            if (VariantType != VariantObjectType.Integer) throw new InvalidOperationException(@"Not an integer type");
            if (!integerValue.HasValue) throw new InvalidOperationException(@"Integer value not set");
            return integerValue.Value;
        }

        private void SetIntegerValue(int? value)
        {
            Clear();
            if (!value.HasValue) return;
            VariantType = VariantObjectType.Integer;
            integerValue = value;
        }

        #endregion

        #region Private String Methods

        private string GetStringValue()
        {
            if (VariantType != VariantObjectType.String) throw new InvalidOperationException(@"Not a string type");
            if (stringValue == null) throw new InvalidOperationException(@"String value not set");
            return stringValue;
        }

        private void SetStringValue(string value)
        {
            Clear();
            if (value == null) return;
            VariantType = VariantObjectType.String;
            stringValue = value;
        }

        #endregion

        #region Private JSON Methods

        // ReSharper disable once UnusedMember.Local
        private void SetJSONValue(string value)
        {
            // This is the only path to the Json kind; it shares the string slot, which is why
            // StringValue cannot read it back.
            Clear();
            if (value == null) return;
            VariantType = VariantObjectType.Json;
            stringValue = value;
        }

        #endregion

        #region Private Methods

        // ReSharper disable once UnusedMember.Local
        public bool ShouldSerializeBooleanValue()
        {
            // Newtonsoft calls these public ShouldSerialize methods per property, so unset slots are left
            // out of the JSON and their throwing getters are not read.
            return booleanValue != null;
        }

        // ReSharper disable once UnusedMember.Local
        public bool ShouldSerializeIntegerValue()
        {
            return integerValue != null;
        }

        // ReSharper disable once UnusedMember.Local
        public bool ShouldSerializeStringValue()
        {
            return stringValue != null;
        }

        #endregion

        #region Private Data Members

        /// <summary>
        /// Backing slots; at most one is non-null after any setter or Clear.
        /// </summary>
        private bool? booleanValue;
        private int? integerValue;
        private string stringValue;

        #endregion
    }
}
