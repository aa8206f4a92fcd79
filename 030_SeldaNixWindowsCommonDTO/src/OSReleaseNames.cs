/*
 * Names OS releases, each valued by its numeric release number.
 */
namespace SeldaNix.Windows.Common.DTO
{
    public enum OSReleaseNames
    {
        /// <summary>
        /// Zero, so unset fields default here.
        /// </summary>
        Unknown = 0,
        Anniversary = 1607,
        Creators = 1703,
        FallCreators = 1709,
    }
}
