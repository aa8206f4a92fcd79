/*
 * Defines a two-member enumeration whose first member is its default zero value.
 */
namespace SeldaNix.VideoEffects.Managers
{
    public enum VideoEffectsLibrary
    {
        Personify,
        Verizon
    }
}
