using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// Factory for IMediaStream.
    /// </summary>
    public interface IMediaStreamFactory
    {
        /// <summary>
        /// Create an IMediaStream synchronously based on the given MediaStreamSetting.
        /// </summary>
        IMediaStream Create(MediaStreamSettings mediaStreamSettings);

        /// <summary>
        /// Create an IMediaStream asynchronously based on the given MediaStreamSetting.
        /// </summary>
        Task<IMediaStream> CreateAsync(MediaStreamSettings mediaStreamSettings);
    }
}
