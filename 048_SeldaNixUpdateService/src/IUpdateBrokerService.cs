/*
 * WCF service contract with two operations that the named-pipe proxy forwards its calls to.
 */
using System.Threading.Tasks;
using SeldaNix.Updater.DTOs;
using System.ServiceModel;

namespace SeldaNix.UpdateService
{
    [ServiceContract]
    public interface IUpdateBrokerService
    {
        [OperationContract]
        int ApplyUpdate();

        [OperationContract]
        Task<UpdateResult> BeginUpdate(UpdateSettings updateSettings);
    }
}
