/*
 * Declares a single contract that hands out an IMediaClientProxy instance.
 */
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Interfaces
{
    public interface IMediaClientLocator
    {
        IMediaClientProxy GetMediaClient();
    }
}
