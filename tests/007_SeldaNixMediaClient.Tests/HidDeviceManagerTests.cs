/*
 * Plays a HID headset to HidDeviceManager through HidSharp's own types. A DeviceList subclass
 * offers one device, whose stream queues the reports the test inputs and records each report the
 * manager writes. The test selects and activates the device, then feeds input reports. It checks
 * both the events the manager raises and the output reports it writes back to light the headset's
 * indicators. HidMicrophoneDevice.Devices is static, so the test sets it before creating the
 * manager and clears it at the end.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using HidSharp;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Hardware.Hid;
using Xunit;

namespace SeldaNix.MediaClient.Tests
{
    /// <summary>
    /// The HID manager over a headset that the test plays: a HidSharp device whose input reports the test writes.
    /// </summary>
    public class HidDeviceManagerTests
    {
        [Fact]
        public async Task HeadsetReportsBecomeMuteAndOffHookEvents()
        {
            var headset = new TestHidDevice(0x0B0E, 0x0422); // a Jabra headset
            HidMicrophoneDevice.Devices = new TestDeviceList(headset);
            // Events can arrive on another thread, so they are queued here and taken with a
            // timeout.
            var mutes = new BlockingCollection<bool>();
            var offHooks = new BlockingCollection<bool>();
            using (var manager = new HidDeviceManager(new HidDeviceManagerSettings { EnableHid = true }, null))
            {
                manager.HardwareAudioMuteEvent += (s, e) => mutes.Add(e.IsMuted);
                manager.HardwareAudioOffHookEvent += (s, e) => offHooks.Add(e.IsOffHook);

                // The VID and PID in this hardware ID match the test device's VendorID and
                // ProductID.
                await manager.SelectDeviceAsync(new MediaDevice { DeviceType = MediaDeviceType.AudioIn, HardwareId = @"USB\VID_0B0E&PID_0422\1&2" });
                await manager.ActivateDeviceAsync(false);
                Assert.True(manager.IsActivated);
                // activation lights the off-hook indicator (report 2, bit 0)
                Assert.Equal(new byte[] { 0x02, 0b01 }, Next(headset.Stream.Written));

                // Bit 0 is still set, so the hook state does not change, while the new bit 2 turns
                // mute on. The manager then writes report 2 back with bit 1 added to bit 0.
                headset.Stream.Input(0x02, 0b101); // off hook, mute button pressed
                Assert.True(mutes.TryTake(out var muted, 5000));
                Assert.True(muted);
                Assert.True(manager.IsMuted);
                Assert.Equal(new byte[] { 0x02, 0b11 }, Next(headset.Stream.Written));

                // Clearing bit 2 raises no mute event, so mute follows the press and not the
                // button's level. Clearing bit 0 on the next report then raises one off-hook event
                // with false.
                headset.Stream.Input(0x02, 0b001); // button released: nothing changes
                headset.Stream.Input(0x02, 0b000); // on hook
                Assert.True(offHooks.TryTake(out var offHook, 5000));
                Assert.False(offHook);
                Assert.Equal(0, mutes.Count);
            }

            HidMicrophoneDevice.Devices = null;
        }

        /// <summary>
        /// Waits up to five seconds for the next written report and fails the test if none arrives.
        /// </summary>
        private static byte[] Next(BlockingCollection<byte[]> reports)
        {
            Assert.True(reports.TryTake(out var report, 5000));
            return report;
        }

        private sealed class TestDeviceList : DeviceList
        {
            private readonly Device[] devices;

            public TestDeviceList(params Device[] devices) => this.devices = devices;

            public override IEnumerable<Device> GetAllDevices() => devices;

            public override bool AreDriversBeingInstalled => false;
        }

        private sealed class TestHidDevice : HidDevice
        {
            public TestHidDevice(int vendorId, int productId)
            {
                VendorID = vendorId;
                ProductID = productId;
            }

            public TestHidStream Stream { get; private set; }

            public override int VendorID { get; }

            public override int ProductID { get; }

            public override int ReleaseNumberBcd => 0x0100;

            public override string DevicePath => "test-headset";

            /// <summary>
            /// Two bytes hold the report ID and one data byte, as in every report the test writes
            /// and expects.
            /// </summary>
            public override int GetMaxInputReportLength() => 2;

            public override int GetMaxOutputReportLength() => 2;

            public override int GetMaxFeatureReportLength() => 0;

            public override string GetFileSystemName() => DevicePath;

            public override string GetFriendlyName() => "Test headset";

            /// <summary>
            /// Keeps the opened stream so the test can feed input into it and read what the manager
            /// wrote.
            /// </summary>
            protected override DeviceStream OpenDeviceDirectly(OpenConfiguration openConfig) => Stream = new TestHidStream(this);
        }

        private sealed class TestHidStream : HidStream
        {
            /// <summary>
            /// Input reports waiting to be read; Read blocks on this queue until the test adds one.
            /// </summary>
            private readonly BlockingCollection<byte[]> input = new BlockingCollection<byte[]>();

            public TestHidStream(HidDevice device) : base(device)
            {
            }

            public BlockingCollection<byte[]> Written { get; } = new BlockingCollection<byte[]>();

            public override int ReadTimeout { get; set; }

            public override int WriteTimeout { get; set; }

            public void Input(params byte[] report) => input.Add(report);

            /// <summary>
            /// Copies the whole queued report into the buffer and returns its length.
            /// </summary>
            public override int Read(byte[] buffer, int offset, int count)
            {
                var report = input.Take();
                Array.Copy(report, 0, buffer, offset, report.Length);
                return report.Length;
            }

            /// <summary>
            /// Copies the written bytes out, so a recorded report does not change if the caller
            /// reuses its buffer.
            /// </summary>
            public override void Write(byte[] buffer, int offset, int count)
            {
                var report = new byte[count];
                Array.Copy(buffer, offset, report, 0, count);
                Written.Add(report);
            }

            public override void GetFeature(byte[] buffer, int offset, int count) => throw new NotSupportedException();

            public override void SetFeature(byte[] buffer, int offset, int count) => throw new NotSupportedException();

            /// <summary>
            /// Completing the queue makes a Read blocked in Take throw instead of waiting forever,
            /// so closing the stream frees the thread that reads it.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                input.CompleteAdding();
                base.Dispose(disposing);
            }
        }
    }
}
