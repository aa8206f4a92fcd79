/*
 * Gives thumbnail request settings value equality, so two parameter objects with the same size and
 * flags compare equal and hash alike.
 */
namespace SeldaNix.VideoEffects.DTOs
{
    /// <summary>
    /// Allows the VIM to generate thumbnails for requests based on the parameters they are set with
    /// </summary>
    public class ThumbnailParameters
    {
        public int Width { get; set; }

        public int Height { get; set; }

        public bool IncludeThumbnails { get; set; }

        public bool KeepAspectRatio { get; set; }

        /// <summary>
        /// Returns true for the same instance, false for null or another type, and otherwise
        /// compares all four properties; a derived type that passes the cast is compared by these
        /// fields alone.
        /// </summary>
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

            ThumbnailParameters thumbnailParameters = obj as ThumbnailParameters;
            if (thumbnailParameters == null)
            {
                return false;
            }
            
            return this.Width == thumbnailParameters.Width
                   && this.Height == thumbnailParameters.Height
                   && this.IncludeThumbnails == thumbnailParameters.IncludeThumbnails
                   && this.KeepAspectRatio == thumbnailParameters.KeepAspectRatio;
        }

        public override int GetHashCode()
        {
            // Hashes the same four fields that Equals compares, multiplying by 397 at each step
            // and mixing in the next field, so equal objects always get equal hashes.
            var hashCode = 64817;
            hashCode = (hashCode * 397) ^ Width.GetHashCode();
            hashCode = (hashCode * 397) ^ Height.GetHashCode();
            hashCode = (hashCode * 397) ^ IncludeThumbnails.GetHashCode();
            hashCode = (hashCode * 397) ^ KeepAspectRatio.GetHashCode();

            return hashCode;
        }
    }
}
