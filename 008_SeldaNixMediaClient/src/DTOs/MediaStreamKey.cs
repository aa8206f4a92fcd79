/*
 * Identifies a media stream by its stream type and index, with the text form "Type-Index" produced
 * by ToString and read back by Parse and TryParse. Keys compare as values and order by type first,
 * then index. Invalid pairs the None type with index -1 and is what TryParse yields on failure.
 * JSON goes through MediaStreamKeyConverter.
 */
using System;

using SeldaNix.MediaClient.DTOs.Converters;
using SeldaNix.MediaClient.DTOs.Extensions;
using SeldaNix.MediaClient.DTOs.Validators;

using Newtonsoft.Json;


namespace SeldaNix.MediaClient.DTOs
{

    [JsonConverter(typeof(MediaStreamKeyConverter))]
    public struct MediaStreamKey: IEquatable<MediaStreamKey>, IComparable<MediaStreamKey>, IComparable
    {
        /// <summary>
        /// Its negative index makes IsValid return false.
        /// </summary>
        public static readonly MediaStreamKey Invalid = new MediaStreamKey(MediaStreamType.None, -1);


        public MediaStreamType StreamType { get; }
        public int StreamIndex { get; }


        [JsonConstructor]
        public MediaStreamKey(MediaStreamType streamType, int streamIndex)
        {
            StreamType = streamType;
            StreamIndex = streamIndex;
        }

        public static bool IsValid(MediaStreamKey key)
        {
            // A key is valid only when the type passes the IsValid extension and the index is zero
            // or more.
            if (!key.StreamType.IsValid())
            {
                return false;
            }
            return key.StreamIndex >= 0;
        }

        public bool IsValid()
        {
            return IsValid(this);
        }

        public static MediaStreamKey Parse(string value)
        {
            if (value == null)
            {
                // Null, empty and whitespace-only input each get a separate exception, checked in
                // that order.
                throw new ArgumentNullException("value", "Value cannot be null");
            }
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentException("Value cannot be empty.", "value");
            }
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new ArgumentException("Value cannot be only whitespace.", "value");
            }


            // Splitting on '-' means a negative index cannot be parsed: "Video--1" yields three
            // pieces and is rejected.
            string[] pieces = value.Split('-');
            if (pieces.Length != 2)
            {
                throw new ArgumentException("Value cannot have an invalid format.", "value");
            }


            // The type name is matched case-insensitively, so "audio" and "AUDIO" resolve to the
            // same member.
            if (!Enum.TryParse(pieces[0], true, out MediaStreamType type))
            {
                throw new ArgumentException("Value cannot have an invalid format.", "value");
            }

            // Enum.TryParse also accepts numeric text, so the parsed type must also pass the
            // validity extension.
            if (!type.IsValid())
            {
                throw new ArgumentException("Value cannot have an invalid format.", "value");
            }


            // The index is parsed with the current culture's default integer rules.
            if (!int.TryParse(pieces[1], out int index))
            {
                throw new ArgumentException("Value cannot have an invalid format.", "value");
            }


            return new MediaStreamKey(type, index);
        }

        public static bool TryParse(string value, out MediaStreamKey result)
        {
            try
            {
                // Any exception from Parse is swallowed, and the result becomes Invalid.
                result = Parse(value);
                return true;
            }
            catch
            {
                result = Invalid;
            }
            return false;
        }



        public int CompareTo(object obj)
        {
            // Null sorts before every key.
            if (obj == null)
            {
                return 1;
            }
            // A different runtime type throws here, whereas Equals(object) returns false for the
            // same input.
            if (obj.GetType() != GetType())
            {
                throw new ArgumentException("Object is not a MediaStreamKey", "obj");
            }
            MediaStreamKey other = (MediaStreamKey)obj;
            return CompareTo(other);
        }

        public int CompareTo(MediaStreamKey other)
        {
            // Types order by the enum's underlying values, and the index decides only within one
            // type; for the same type, index 1 against 3 gives a negative result.
            if (StreamType != other.StreamType)
            {
                return StreamType.CompareTo(other.StreamType);
            }
            else
            {
                return StreamIndex.CompareTo(other.StreamIndex);
            }
        }

        public static int Compare(MediaStreamKey left, MediaStreamKey right)
        {
            // Equal keys give 0 early; otherwise the result matches CompareTo.
            if (left.Equals(right))
            {
                return 0;
            }
            return left.CompareTo(right);
        }


        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (obj.GetType() != GetType())
            {
                return false;
            }
            MediaStreamKey other = (MediaStreamKey)obj;
            return Equals(other);
        }

        public bool Equals(MediaStreamKey other)
        {
            if (other.StreamType != StreamType)
            {
                return false;
            }
            else if (other.StreamIndex != StreamIndex)
            {
                return false;
            }
            return true;
        }


        public static bool operator ==(MediaStreamKey left, MediaStreamKey right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(MediaStreamKey left, MediaStreamKey right)
        {
            return !(left == right);
        }

        public static bool operator <(MediaStreamKey left, MediaStreamKey right)
        {
            return Compare(left, right) < 0;
        }

        public static bool operator <=(MediaStreamKey left, MediaStreamKey right)
        {
            // Less-or-equal combines a strict ordering check with value equality; >= below works
            // the same way.
            return Compare(left, right) < 0 || left.Equals(right);
        }

        public static bool operator >(MediaStreamKey left, MediaStreamKey right)
        {
            return Compare(left, right) > 0;
        }

        public static bool operator >=(MediaStreamKey left, MediaStreamKey right)
        {
            return Compare(left, right) > 0 || left.Equals(right);
        }


        public override int GetHashCode()
        {
            // Seed and multiplier fold type and index into one hash; unchecked lets the products
            // wrap.
            int hashCode = 64849;
            unchecked
            {
                hashCode = (hashCode * 499) ^ StreamType.GetHashCode();
                hashCode = (hashCode * 499) ^ StreamIndex.GetHashCode();
            }
            return hashCode;
        }

        public override string ToString()
        {
            // The format is what Parse reads; Invalid prints with a double dash, which Parse
            // rejects.
            return $"{StreamType}-{StreamIndex}";
        }
    }
}
