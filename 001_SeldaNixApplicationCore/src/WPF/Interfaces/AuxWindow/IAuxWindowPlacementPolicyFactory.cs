/*
 * Gives the placement policy to use for a given React component name.
 */
namespace SeldaNix.ApplicationCore.WPF.Interfaces.AuxWindow
{
    public interface IAuxWindowPlacementPolicyFactory
    {
        IAuxWindowPlacementPolicy Create(string reactComponent);
    }
}
