using Prism.Mvvm;
using SeldaNix.MediaClient.Protocol.DTOs;
using SeldaNix.MediaClient.Protocol.Packet;

namespace SeldaNix.MediaClient.Server.ViewModels
{
    /// <summary>
    /// One protocol record as the main window lists it; <see cref="Refresh"/> re-reads a record
    /// that its response has completed.
    /// </summary>
    public class ProtocolRecordViewModel : BindableBase
    {
        public ProtocolRecordViewModel(IProtocolRecord record)
        {
            Record = record;
        }

        public IProtocolRecord Record { get; }

        public ProtocolRecordType ProtocolRecordType => Record.RecordType;

        public ProtocolRecordStatus RecordStatus => Record.RecordStatus;

        public ProtocolDirection Direction => Record.Direction;

        public MessageType MessageType => Record.MessageType;

        public long RequestId => Record.RequestId;

        public string RequestMessage => Record.RequestMessage;

        public string ResponseMessage => Record.ResponseMessage;

        public string NotificationMessage => Record.NotificationMessage;

        /// <summary>
        /// Tells the view that the record's values may have changed.
        /// </summary>
        public void Refresh()
        {
            RaisePropertyChanged(string.Empty);
        }
    }
}
