/*
 * Converts the capture-to-file response, a status plus a CapturedPhotoFile, to and from protobuf.
 * Encoding writes the status through ResultAdapter and the file through MediaClientModelsAdapter.
 * Decoding rebuilds both into a single Result<CapturedPhotoFile> and assigns it to Result.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Adapters;
using Proto = SeldaNix.MediaClient.Protocol.Protobuf;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.Logging.Interfaces;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [Message(MessageType = MessageType.CameraPhotoCaptureToFileResponse)]
    public class CameraPhotoCaptureToFileResponse : ResponseMessage<Proto.CameraPhotoCaptureToFileResponse, CapturedPhotoFile>
    {
        /// <summary>
        /// This class gives the file no setter of its own; it reads the inherited Value, and here
        /// it is filled by assigning Result in ProtoToMessage.
        /// </summary>
        public CapturedPhotoFile CapturedPhotoFile { get { return this.Value; } }

        public override Proto.CameraPhotoCaptureToFileResponse MessageToProto()
        {
            return new Proto.CameraPhotoCaptureToFileResponse
            {
                Result = ResultAdapter.ToProto(this.Result),
                CapturedPhotoFile = MediaClientModelsAdapter.ToProto(CapturedPhotoFile)
            };
        }

        public override void ProtoToMessage(Proto.CameraPhotoCaptureToFileResponse proto)
        {
            AssertNotNull(proto, "proto");
            
            // Status and file are decoded into one new Result, so a decoded message never pairs a
            // fresh status with an older file.
            Result = new Result<CapturedPhotoFile>(ResultAdapter.ToModel(proto.Result), MediaClientModelsAdapter.ToModel(proto.CapturedPhotoFile));
        }
    }
}
