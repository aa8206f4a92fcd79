/*
 * Casts members of AnnotationModuleErrorCode to int constants, so each code here follows the
 * enum's numbering: renumbering an enum member changes the matching constant without any edit to
 * this class.
 */
namespace SeldaNix.AppUI.Modules.Annotation
{
    /// <summary>
    /// The codes the annotation UI module rejects its promises with, on the values of
    /// <see cref="AnnotationModuleErrorCode"/>.
    /// </summary>
    public static class ErrorType
    {
        /// <summary>
        /// A missing window manager is reported with the enum's Unknown value, not with a member of
        /// its own.
        /// </summary>
        public const int NoWindowManager = (int)AnnotationModuleErrorCode.Unknown;
        public const int WindowState_Invalid = (int)AnnotationModuleErrorCode.InvalidInput;
        public const int Exception = (int)AnnotationModuleErrorCode.UnexpectedException;
        public const int General = (int)AnnotationModuleErrorCode.UnexpectedAnnotationManagerException;
        public const int Open_Fail_AlreadyOpening = (int)AnnotationModuleErrorCode.AlreadyOpening;
        public const int Close_Fail_AlreadyClosing = (int)AnnotationModuleErrorCode.AlreadyClosing;
        public const int Open_Fail_Unknown = (int)AnnotationModuleErrorCode.OpenFailed;
        public const int Close_Fail_Unknown = (int)AnnotationModuleErrorCode.ClosedFailed;
    }
}
