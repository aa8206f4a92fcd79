/*
 * Holds IParticipantStream items in a private List that callers can fill and enumerate but never
 * reach directly. Items keep insertion order: the sequence constructor and AddItems append many at
 * once, AddItem appends one, and the indexer reads or overwrites by position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.DTOs
{
    public sealed class ParticipantStreamCollection : IEnumerable<IParticipantStream>
    {
        private readonly List<IParticipantStream> participantStreamList = new List<IParticipantStream>();

        public ParticipantStreamCollection()
        {
        }

        public ParticipantStreamCollection(IEnumerable<IParticipantStream> items)
        {
            if (items == null)
            {
                throw new ArgumentNullException(nameof(items));
            }
            AddItems(items);
        }

        public IParticipantStream this[int index]
        {
            get
            {
                // Reading an index outside 0..Count-1 throws ArgumentOutOfRangeException, as List
                // does.
                return participantStreamList[index];
            }
            // Setting an index replaces the item at that position. An index equal to Count
            // appends, and a larger one throws.
            set
            {
                if (index == participantStreamList.Count) { participantStreamList.Add(value); }
                else { participantStreamList[index] = value; }
            }
        }

        public IEnumerator<IParticipantStream> GetEnumerator()
        {
            // This is the List's own enumerator, so adding or setting an item while a foreach is
            // running makes the next MoveNext throw.
            return participantStreamList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void AddItem(IParticipantStream item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            participantStreamList.Add(item);
        }

        public void AddItems(IEnumerable<IParticipantStream> items)
        {
            if (items == null)
            {
                throw new ArgumentNullException(nameof(items));
            }

            // AddRange appends the items in the order the sequence yields them; an empty sequence
            // leaves the list unchanged.
            participantStreamList.AddRange(items);
        }
    }
}
