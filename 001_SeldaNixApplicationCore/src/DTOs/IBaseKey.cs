/*
 * Integer-backed key; BaseKeyJsonConverter writes and reads it through Value.
 */
namespace SeldaNix.ApplicationCore.DTOs
{
    public interface IBaseKey
    {
        int Value { get; }

        bool IsValid();

        bool IsNull();

        bool IsEffectual();
    }
}
