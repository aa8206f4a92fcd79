/*
 * Builds an IMediaFrameSource from a given IMediaStream, either synchronously or asynchronously.
 */
using System.Threading.Tasks;

namespace SeldaNix.MediaClient.Interfaces
{
    public interface IMediaFrameSourceFactory
    {
        IMediaFrameSource Create(IMediaStream mediaStream);

        Task<IMediaFrameSource> CreateAsync(IMediaStream mediaStream);
    }
}
