/*
 * Tests PacketReader and PacketWriter together. Packets are written to bytes, appended to a reader
 * in pieces or after bad data, and read back. Read returns false while a packet is incomplete and
 * throws on a bad header or payload. After throwing, it carries on with the data that follows the
 * bad part. The last two tests round-trip messages whose nested or empty fields must survive
 * encoding.
 */
using System;
using SeldaNix.MediaClient.Protocol.Messages;
using SeldaNix.MediaClient.Protocol.Packet;
using Xunit;

namespace SeldaNix.MediaClient.Protocol.Tests
{
    public class PacketReaderTests
    {
        [Fact]
        public void PacketSplitAcrossReadsComesBackWhole()
        {
            var sent = new PacketPayload { PacketType = PacketType.Request, RequestID = 7, SessionID = "s", Message = new MuteAudioRequest { Mute = true } };
            byte[] bytes = PacketWriter.Write(sent);
            var reader = new PacketReader();

            // The first five bytes are not a whole packet, so Read returns false and the bytes
            // wait for the next Append.
            reader.Append(bytes, 0, 5);
            Assert.False(reader.Read(out _));
            reader.Append(bytes, 5, bytes.Length - 5);
            Assert.True(reader.Read(out PacketPayload received));

            Assert.Equal(MessageType.MuteAudioRequest, received.MessageType);
            Assert.Equal(7, received.RequestID);
            Assert.True(Assert.IsType<MuteAudioRequest>(received.Message).Mute);
        }

        [Theory]
        [InlineData(new byte[] { 0x00, 0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x00, 0x00 })] // bad magic
        [InlineData(new byte[] { 0x50, 0x43, 0x4D, 0x42, 0x01, 0x00, 0xFF, 0xFF, 0xFF, 0xFF })] // bad length
        [InlineData(new byte[] { 0x50, 0x43, 0x4D, 0x42, 0x02, 0x00, 0x00, 0x00, 0x00, 0x00 })] // binary payload
        public void BrokenHeaderIsRejectedAndSkipped(byte[] header)
        {
            // A valid packet follows the broken header in the same buffer, to show that the reader
            // resumes after the exception.
            byte[] good = PacketWriter.Write(new PacketPayload { PacketType = PacketType.Notify, Message = new StartupCommand() });
            var reader = new PacketReader();
            reader.Append(header);
            reader.Append(good);

            // The first Read throws on the header. The second finds the good packet, so the broken
            // header was skipped rather than left blocking the buffer.
            Assert.Throws<PacketFormatException>(() => reader.Read(out _));
            Assert.True(reader.Read(out PacketPayload next));
            Assert.Equal(MessageType.StartupCommand, next.MessageType);
        }

        [Fact]
        public void BrokenPayloadIsRejectedAndDropped()
        {
            byte[] packet = PacketWriter.Write(new PacketPayload { PacketType = PacketType.Request, RequestID = 1, Message = new PingRequest() });
            // Every byte from index 10 on is overwritten. The first ten stay as written, the same
            // count as each header in the theory above, so only the payload is broken.
            for (int i = 10; i < packet.Length; i++)
            {
                packet[i] = 0xFF;
            }
            var reader = new PacketReader();
            reader.Append(packet);

            Assert.Throws<Google.Protobuf.InvalidProtocolBufferException>(() => reader.Read(out _));
            // The broken packet has been removed from the buffer, so nothing is left to read.
            Assert.False(reader.Read(out _));
        }

        [Fact]
        public void InitializationSettingsKeepTheirHidSettings()
        {
            var hid = new SeldaNix.MediaClient.DTOs.HidDeviceManagerSettings { EnableHid = true };
            var settings = new SeldaNix.MediaClient.DTOs.MediaClientInitializationSettings
            {
                MediaDeviceManagerSettings = new SeldaNix.MediaClient.DTOs.MediaDeviceManagerSettings { HidDeviceManagerSettings = hid }
            };
            var reader = new PacketReader();
            reader.Append(PacketWriter.Write(new PacketPayload { PacketType = PacketType.Request, RequestID = 5, Message = new InitializeMediaClientRequest { Settings = settings } }));

            Assert.True(reader.Read(out PacketPayload received));
            // The null-conditional chain turns any lost nested setting into null, and Assert.True
            // on a null bool? fails.
            Assert.True(Assert.IsType<InitializeMediaClientRequest>(received.Message).Settings.MediaDeviceManagerSettings?.HidDeviceManagerSettings?.EnableHid);
        }

        [Fact]
        public void FailedPhotoChunkResponseWithoutDataGoesThrough()
        {
            // The failed result carries a null byte array, so the response must encode and decode
            // without any data.
            var failed = new CameraPhotoGetChunkResponse { Result = new SeldaNix.MediaClient.DTOs.Result<byte[]>(false, "no photo", null) };
            var reader = new PacketReader();
            reader.Append(PacketWriter.Write(new PacketPayload { PacketType = PacketType.Response, RequestID = 3, Message = failed }));

            Assert.True(reader.Read(out PacketPayload received));
            var response = Assert.IsType<CameraPhotoGetChunkResponse>(received.Message);
            Assert.False(response.Success);
            Assert.Equal("no photo", response.Message);
        }
    }
}
