/*
 * Lists image origins; declaration order sets ImageCollection's sort order, user images first.
 */
namespace SeldaNix.VideoEffects.DTOs
{
    public enum ImageSourceType
    {
        UserImage,

        PerUserDefaultImage,

        PerMachineDefaultImage,

        DefaultImage
    }
}
