/*
 * Fixed labels naming this facade type and the source kind of the frames it builds.
 */
namespace SeldaNix.MediaFacade
{
    static class MediaFacadeConstants
    {
        public const string FacadeType = "Remoting";
        public const string SourceKind = "Remoting";
    }
}
