namespace SeldaNix.MediaClient.DTOs
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    using SeldaNix.MediaClient.Interfaces;

    /// <summary>
    /// Defines the <see cref="MediaStreamCollection"/>
    /// </summary>
    public sealed class MediaStreamCollection: IEnumerable<IMediaStream>
    {
        /// <summary>
        /// Defines the mediaStreamList
        /// </summary>
        private readonly List<IMediaStream> mediaStreamList = new List<IMediaStream>();

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaStreamCollection"/> class.
        /// </summary>
        public MediaStreamCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaStreamCollection"/> class.
        /// </summary>
        /// <param name="items">The <see cref="IEnumerable{IMediaStream}"/></param>
        public MediaStreamCollection(IEnumerable<IMediaStream> items)
        {
            if (items == null) { throw new ArgumentNullException(nameof(items)); }
            this.AddItems(items);
        }

        /// <summary>
        /// Gets or sets the IMediaStream
        /// </summary>
        /// <param name="index">The <see cref="int"/></param>
        /// <returns>The <see cref="IMediaStream"/></returns>
        public IMediaStream this[int index]
        {
            get
            {
                return this.mediaStreamList[index];
            }
            set
            {
                // The setter replaces the item at the index.
                // index == Count appends, and anything past Count throws
                // ArgumentOutOfRangeException.
                if (index == this.mediaStreamList.Count) { this.mediaStreamList.Add(value); }
                else { this.mediaStreamList[index] = value; }
            }
        }

        /// <summary>
        /// The GetEnumerator
        /// </summary>
        /// <returns>The <see cref="IEnumerator{IMediaStream}"/></returns>
        public IEnumerator<IMediaStream> GetEnumerator()
        {
            return this.mediaStreamList.GetEnumerator();
        }

        /// <summary>
        /// The IEnumerable.GetEnumerator
        /// </summary>
        /// <returns>The <see cref="IEnumerator"/></returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// The AddItem
        /// </summary>
        /// <param name="item">The <see cref="IMediaStream"/></param>
        public void AddItem(IMediaStream item)
        {
            // Unlike AddItems, which can let null elements in, single adds reject null.
            if (item == null) { throw new ArgumentNullException(nameof(item)); }
            this.mediaStreamList.Add(item);
        }

        /// <summary>
        /// The AddItems
        /// </summary>
        /// <param name="items">The <see cref="IEnumerable{IMediaStream}"/></param>
        public void AddItems(IEnumerable<IMediaStream> items)
        {
            if (items == null) { throw new ArgumentNullException(nameof(items)); }
            // A null sequence throws, but null elements inside it are stored as given.
            this.mediaStreamList.AddRange(items);
        }
    }
}
