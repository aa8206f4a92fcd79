/*
 * Declares a synchronous way and a Task-returning way to build an IMediaStream from a
 * MediaStreamInfo.
 */
#region Using Directives

using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;

#endregion

namespace SeldaNix.MediaClient.Interfaces
{
    public interface IMediaStreamFactory
    {
        IMediaStream Create(
            MediaStreamInfo mediaStreamInfo);

        Task<IMediaStream> CreateAsync(
            MediaStreamInfo mediaStreamInfo);
    }
}
