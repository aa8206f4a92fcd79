// ApplicationConfigurationService imports this namespace; none of its types are used by the files
// that are here, so it is declared empty.
namespace SeldaNix.MediaClient.Server.Arguments
{
}
