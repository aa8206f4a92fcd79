

namespace SeldaNix.MediaClient.DTOs.Rdc
{
    /// <summary>
    /// Data object containing collaboration information between hosts.
    /// </summary>
    public class CollaborationObject
    {
        /// <summary>
        /// Method to retrieve the collaboration object.
        /// </summary>
        /// <returns>Collaboration object DTO.</returns>
        public virtual CollaborationObject GetObject()
        {
            // Returns the same instance, not a copy, so changes made through the result affect the
            // original. Being virtual, a subclass may override this to return something else.
            return this;
        }
    }
}
