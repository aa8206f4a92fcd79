namespace SeldaNix.VideoEffects.DTOs
{
    /// <summary>
    /// Video Effects View Service Thumbnail Parameters
    /// </summary>
    public class ThumbnailParameters
    {
        /// <summary>
        /// Width of the image to include in the Thumbnail value, if IncludeThumbnails is True.
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Height of the image to include in the Thumbnail value, if IncludeThumbnails is True.
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// Determines if Thumbnail should be included with Files.
        /// </summary>
        public bool IncludeThumbnails { get; set; }

        /// <summary>
        /// Determines the aspect ratio of the thumbnails.
        /// </summary>
        public bool KeepAspectRatio { get; set; }

        /// <summary>
        /// Override of Equals
        /// </summary>
        /// <param name="obj">object to compare</param>
        /// <returns>true or false</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is ThumbnailParameters other))
            {
                return false;
            }
          
            // All four fields take part. Each pair is boxed and compared by value, so a Width of
            // 100 equals another Width of 100.
            return
                string.Equals(Width, other.Width) &&
                string.Equals(Height, other.Height) &&
                string.Equals(IncludeThumbnails, other.IncludeThumbnails) &&
                string.Equals(KeepAspectRatio, other.KeepAspectRatio);
        }

        /// <summary>
        /// Override of GetHashCode
        /// </summary>
        /// <returns>object hash code</returns>
        public override int GetHashCode()
        {
            // Uses the same four fields as Equals, combined by multiplying by 397 and XOR-ing, so
            // equal parameters give equal hashes. unchecked lets the product wrap around instead
            // of throwing.
            return unchecked
            (
                ((((64817 *
                    397) ^ Width.GetHashCode()) *
                    397 ^ Height.GetHashCode()) *
                    397 ^ IncludeThumbnails.GetHashCode()) *
                    397 ^ KeepAspectRatio.GetHashCode()
            );
        }
    }
}
