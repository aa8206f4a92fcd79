using SeldaNix.VideoShare.Player.Controls;
using System.Collections.Generic;
using System.Linq;

namespace SeldaNix.VideoShare.Player
{
    /// <summary>
    /// Extension methods for controllers.
    /// </summary>
    internal static class ControllersExtensions
    {
        /// <summary>
        /// Adds a controller.
        /// </summary>
        /// <param name="controllers">List of controllers.</param>
        /// <param name="newController">A controller to add.</param>
        /// <returns>Player View.</returns>
        public static PlayerControl AddAndGetView(this List<Controller> controllers, Controller newController)
        {
            // Duplicates are not checked, so adding the same controller twice lists it twice.
            controllers.Add(newController);
            return newController.View;
        }

        /// <summary>
        /// Gets a controller for a specific player control.
        /// </summary>
        /// <param name="controllers">List of controllers.</param>
        /// <param name="playerControl">Player control</param>
        /// <returns>Controller.</returns>
        public static Controller GetController(this List<Controller> controllers, PlayerControl playerControl)
        {
            // This matches by reference and returns the first match, or null when no controller
            // owns the view.
            return controllers.FirstOrDefault(c => c.View == playerControl);
        }

        /// <summary>
        /// Gets controller from a list of controllers and performs dispose.
        /// </summary>
        /// <param name="controllers">List of controllers.</param>
        /// <param name="playerControl">A controller to dispose.</param>
        public static void DisposeController(this List<Controller> controllers, PlayerControl playerControl)
        {
            var controller = GetController(controllers, playerControl);
            if (controller != null)
            {
                // The controller is removed before being disposed, so the list never keeps it even
                // if Dispose throws.
                controllers.Remove(controller);
                controller.Dispose();
                // This clears only the local variable. Other references to the controller are
                // unaffected.
                controller = null;
            }
        }
    }
}
