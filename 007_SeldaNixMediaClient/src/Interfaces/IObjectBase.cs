/*
 * Exposes a numeric id, a name and an untyped data object.
 */
namespace SeldaNix.MediaClient.Interfaces
{
    public interface IObjectBase
    {
        uint ObjectId { get; }

        string ObjectName { get; }

        object ObjectData { get; }
    }
}
