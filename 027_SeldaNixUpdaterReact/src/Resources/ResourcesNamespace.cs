// The module's resources namespace, named by UpdateManagerModule's usings; no resource of it is read.
namespace SeldaNix.Updater.Resources
{
}
