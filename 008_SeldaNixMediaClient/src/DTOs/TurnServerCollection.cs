/*
 * Keeps TurnServer entries in a HashSet, so duplicates are dropped according to TurnServer's own
 * equality. The factory method and the copy constructor both fill a new set with deep copies of
 * each item, so the result shares no entries with its source. Equality is set equality, which
 * ignores order, and the hash is an order-free sum of item hashes to match it. The private
 * constructor and the explicit ISerializable member pass serialization to HashSet's own
 * implementation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace SeldaNix.MediaClient.DTOs
{
    [Serializable]
    public sealed class TurnServerCollection : HashSet<TurnServer>, IEquatable<TurnServerCollection>, ICopyable<TurnServerCollection>, ISerializable
    {
        #region Factory Methods

        public static TurnServerCollection FromEnumerableList(IEnumerable<TurnServer> turnServerList)
        {
            var result = new TurnServerCollection();
            if (turnServerList == null)
            {
                return result;
            }

            // An array input is used as is, and any other sequence is enumerated once into an
            // array, so a lazy source is not run twice by Any and the loop.
            var enumerableTurnServerList = turnServerList as TurnServer[] ?? turnServerList.ToArray();
            if (!enumerableTurnServerList.Any())
            {
                return result;
            }

            foreach (TurnServer turnServer in enumerableTurnServerList)
            {
                // Each entry is stored as its DeepCopy, so later changes to the caller's objects
                // do not reach this set.
                result.Add(turnServer.DeepCopy());
            }

            return result;
        }

        #endregion

        #region TurnServerCollection constructors

        public TurnServerCollection()
        {
        }

        public TurnServerCollection(TurnServerCollection original)
        {
            if (original == null)
            {
                return;
            }

            // Null entries are skipped here, so a copy holds one fewer item than a source that
            // contains null.
            foreach (var item in original.Where(item => item != null))
            {
                Add(item.DeepCopy());
            }
        }

        #endregion

        #region Constructor for deserializing

        /// <summary>
        /// The runtime formatter calls this when deserializing, and it passes the stored data to
        /// HashSet, which rebuilds the set from it.
        /// </summary>
        private TurnServerCollection(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion

        #region From Interface ISerializable

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // This resolves to HashSet's public GetObjectData, so the saved data is exactly what
            // the base set writes.
            this.GetObjectData(info, context);
        }

        #endregion

        #region From Interface ICopyable<TurnServerCollection>

        public TurnServerCollection DeepCopy()
        {
            return new TurnServerCollection(this);
        }

        #endregion

        private const int bigPrimeNumberForComputingHashCode = 397;
        private const int hashCodeSeed = 793;

        #region From Class IEquatable<TurnServerCollection>

        public bool Equals(TurnServerCollection other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // SetEquals ignores order and uses this set's comparer, so a set holding a and b
            // equals one holding b and a.
            return SetEquals(other);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as TurnServerCollection);
        }

        /// <summary>
        /// Sums weighted item hashes, starting from 793, so the result does not depend on
        /// enumeration order and sets that are SetEquals give the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            // An empty set hashes to 793; a set with two items whose hashes are 1 and 2 gives 793
            // + 397 + 794 = 1984 in either enumeration order.
            return this.Aggregate(hashCodeSeed, (current, turnServer) =>
            {
                unchecked
                {
                    return current + (bigPrimeNumberForComputingHashCode * (turnServer != null ? turnServer.GetHashCode() : 0));
                }
            });
        }

        public static bool operator ==(TurnServerCollection left, TurnServerCollection right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            return !ReferenceEquals(left, null) && left.Equals(right);
        }

        public static bool operator !=(TurnServerCollection left, TurnServerCollection right)
        {
            return !(left == right);
        }

        #endregion

    }
}
