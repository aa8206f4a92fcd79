namespace SeldaNix.WindowTracking.DTOs
{
    using SeldaNix.MediaClient.Utilities;

    /// <summary>
    /// Represents a <see cref="RECT"/> with a unique identifier
    /// </summary>
    public abstract class NamedRect
    {
        #region Fields

        private string name;

        /// <summary>
        /// Null means not computed yet. Rect and Name call the abstract compute methods once and
        /// then cache the results.
        /// </summary>
        private RECT? rect;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the <see cref="RECT"/> for this <see cref="NamedRect"/>
        /// </summary>
        public RECT Rect
        {
            get
            {
                // A subclass whose inputs change must not rely on Rect refreshing. The first
                // computed value stays for the life of the instance.
                return (RECT)(this.rect ?? (this.rect = this.ComputeRect()));
            }
        }

        /// <summary>
        /// Gets the unique Name of this <see cref="NamedRect"/>
        /// </summary>
        public string Name
        {
            get
            {
                return this.name ?? (this.name = this.ComputeName());
            }
        }
        #endregion

        #region Operators

        /// <summary>
        /// Converts a <see cref="NamedRect"/> to a <see cref="RECT"/>
        /// </summary>
        public static implicit operator RECT(NamedRect r)
        {
            // Throws if r is null.
            return r.Rect;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Clips this <see cref="NamedRect"/> to given region and returns a new instance of <see cref="NamedRect"/>
        /// </summary>
        public bool TryClipTo(RECT bounds, out NamedRect clipRect)
        {
            // The clone receives the cached name, which may still be null, and an explicit rect.
            // Because of that, ComputeRect is never called on the clone.
            clipRect = this.Clone();
            clipRect.name = this.name;

            if (RECT.Intersect(out RECT tmpRect, bounds, this.Rect))
            {
                clipRect.rect = tmpRect;
                return true;
            }

            // A clip with no overlap leaves an empty rect and returns false. Callers should check
            // the result before using clipRect.
            clipRect.rect = default(RECT);
            return false;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Overrides the <see cref="object.GetHashCode"/>
        /// </summary>
        public override int GetHashCode()
        {
            // Hashing uses only Rect, matching Equals, which ignores Name. Two rects with the same
            // bounds but different names are therefore equal.
            return this.Rect.GetHashCode();
        }

        /// <summary>
        /// Overrides the <see cref="object.Equals(object)"/>
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (obj is NamedRect nr)
            {
                return this.Rect.Equals((object)nr.Rect);
            }

            // Equality also holds against a plain RECT, but RECT.Equals is not shown to return the
            // same answer the other way round.
            if (obj is RECT r)
            {
                return this.Rect.Equals((object)r);
            }

            return false;
        }

        /// <summary>
        /// Overrides the <see cref="object.ToString"/>
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} {1}", this.Name, this.Rect);
        }
        #endregion

        #region Abstract Methods

        /// <summary>
        /// Calculates the <see cref="RECT"/> and initializes this <see cref="NamedRect.Rect"/>
        /// </summary>
        protected abstract RECT ComputeRect();

        /// <summary>
        /// Calculates the unique identifier name
        /// </summary>
        protected abstract string ComputeName();

        /// <summary>
        /// Clones this instance of <see cref="NamedRect"/>
        /// </summary>
        protected abstract NamedRect Clone();
        #endregion
    }
}
