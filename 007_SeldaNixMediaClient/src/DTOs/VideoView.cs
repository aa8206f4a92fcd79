/*
 * Names a video view by id and display name, linked to a parent by ParentId.
 */
namespace SeldaNix.MediaClient.DTOs
{
    public class VideoView
    {
        #region Members

        public int ParentId { get; set; }
        public string ViewId { get; set; }
        public string ViewName { get; set; }

        #endregion

    }
}
