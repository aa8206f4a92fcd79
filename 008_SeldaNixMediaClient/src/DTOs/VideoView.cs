/*
 * Plain mutable holder that pairs a view's id, name and parent id with a StreamKey, with no
 * validation or value equality.
 */
namespace SeldaNix.MediaClient.DTOs
{
    public class VideoView
    {
        public int ParentId { get; set; }
        public string ViewId { get; set; }
        public string ViewName { get; set; }
        public StreamKey StreamKey { get; set; }
    }
}
