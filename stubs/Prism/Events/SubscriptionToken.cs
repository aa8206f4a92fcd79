// Stand-in for Prism.Events.SubscriptionToken (Prism library, not served by any registry).
namespace Prism.Events
{
    /// <summary>
    /// Identifies one subscription, so it can be removed with <see cref="EventBase.Unsubscribe"/>.
    /// </summary>
    public sealed class SubscriptionToken
    {
    }
}
