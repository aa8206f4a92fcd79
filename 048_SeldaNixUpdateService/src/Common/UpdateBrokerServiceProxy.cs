/*
 * Client-side wrapper that opens a WCF channel over a named pipe to a local endpoint and forwards
 * both update operations to it. The channel is created once in the constructor, used by every
 * call, and closed through Dispose.
 */
using SeldaNix.Updater.DTOs;
using System;
using System.ServiceModel;
using System.Threading.Tasks;

namespace SeldaNix.UpdateService.Common
{
    public class UpdateBrokerServiceProxy : IUpdateBrokerService, IDisposable
    {
        public UpdateBrokerServiceProxy()
        {
            var f = new ChannelFactory<IUpdateBrokerService>(new NetNamedPipeBinding(), new EndpointAddress("net.pipe://localhost/SeldaNix/UpdateService"));

            service = f.CreateChannel();
            (service as IContextChannel).OperationTimeout = TimeSpan.FromMinutes(10);
        }

        public int ApplyUpdate()
        {
            return service.ApplyUpdate();
        }

        public async Task<UpdateResult> BeginUpdate(UpdateSettings updateSettings)
        {
            return await service.BeginUpdate(updateSettings);
        }

        #region IDisposable Support

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls harmless, so the channel is disposed at most
            // once.
            if (!disposedValue)
            {
                if (disposing)
                {
                    (service as IDisposable)?.Dispose();
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        private readonly IUpdateBrokerService service;
        private bool disposedValue;
    }
}
