/*
 * Abstracts how render work is dispatched: it reports its strategy kind and offers both blocking
 * and Task-based dispatch.
 */
using System.Threading.Tasks;

namespace SeldaNix.MediaClient.WPF.Rendering
{
    public interface IVideoRenderDispatchStrategy
    {
        VideoRenderDispatchStrategy DispatchStrategy { get; }

        void Dispatch();

        Task DispatchAsync();
    }
}
