using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// Factory for IMediaFrameSource.
    /// </summary>
    public interface IMediaFrameSourceFactory
    {
        /// <summary>
        /// Create an IMediaFrameSource based on the given StreamKey.
        /// </summary>
        /// <param name="streamKey">Media stream key.</param>
        /// <returns>IMediaFrameSource.</returns>
        IMediaFrameSource Create(StreamKey streamKey);

        /// <summary>
        /// Create an IMediaFrameSource based on the given IMediaStream.
        /// </summary>
        /// <param name="mediaStream">IMediaStream.</param>
        /// <returns>IMediaFrameSource.</returns>
        IMediaFrameSource Create(IMediaStream mediaStream);

        /// <summary>
        /// Create an IMediaFrameSource asynchronously based on the given IMediaStream.
        /// </summary>
        /// <param name="mediaStream">IMediaStream.</param>
        /// <returns>IMediaFrameSource.</returns>
        Task<IMediaFrameSource> CreateAsync(IMediaStream mediaStream);
    }
}
