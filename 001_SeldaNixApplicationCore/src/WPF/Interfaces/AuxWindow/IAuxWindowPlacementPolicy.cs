/*
 * Placement rules for an auxiliary window: apply them given the application window, save the aux
 * window's placement, set up new windows, and report where a closed aux window came from.
 */
using System.Windows;

namespace SeldaNix.ApplicationCore.WPF.Interfaces.AuxWindow
{
    public interface IAuxWindowPlacementPolicy
    {
        void ApplyAuxWindowPlacementPolicy(Window applicationWindow, Window auxWindow);
        void SaveAuxWindowPlacementSettings(Window auxWindow);
        void InitializeWindow(Window newWindow);
        string GetAuxWindowClosedOrigin();
    }
}
