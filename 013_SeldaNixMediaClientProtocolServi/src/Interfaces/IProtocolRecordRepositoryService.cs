/*
 * Contract for a store of protocol records that exposes a snapshot list and raises events when a
 * record is added or later updated.
 */
using SeldaNix.MediaClient.Protocol.DTOs;
using SeldaNix.MediaClient.Protocol.Events;
using System;
using System.Collections.Generic;

namespace SeldaNix.MediaClient.Protocol.Services.Interfaces
{
    public interface IProtocolRecordRepositoryService
    {
        event EventHandler<ProtocolRecordEventArgs> Added;

        event EventHandler<ProtocolRecordEventArgs> Updated;

        IReadOnlyList<IProtocolRecord> RecordList { get; }
    }
}
