/*
 * Extends the shell command proxy with a profile image set from a URI string.
 */
using System.Windows.Media;

namespace SeldaNix.AppUI.Commands
{
    public interface IOpenAccountProfileCommandProxy : IShellWindowCommandProxy
    {
        ImageSource ProfileImage { get; }
        void SetProfileImage(string uri);
    }
}
