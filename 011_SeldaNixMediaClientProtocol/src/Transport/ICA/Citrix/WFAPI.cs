/*
 * Wraps the native wfapi session and virtual-channel functions in managed methods that call the
 * 64-bit or 32-bit entry point according to the process bitness captured at construction. The
 * constructor asks Windows Installer where one of two components lives and, if one is found, adds
 * that folder to the DLL search path. It must therefore run before any wrapper call for the
 * library to be found there. A failed native call becomes a WFAPIException carrying the Win32 last
 * error, and buffers returned by the native side are released with the matching free function in a
 * finally block. Channel writes and reads move data in pieces of at most MaxBufferLength bytes.
 */
using SeldaNix.Logging.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace SeldaNix.MediaClient.Protocol.Transport.ICA.Citrix
{
    internal class WFAPI
    {
        /// <summary>
        /// ICAConnection passes this and CurrentSession as the server handle and session id on
        /// every call.
        /// </summary>
        public static readonly IntPtr CurrentServerHandle = IntPtr.Zero;

        public const int CurrentSession = -1;

        /// <summary>
        /// Caps each native write and sizes each read buffer.
        /// </summary>
        private const int MaxBufferLength = 4996;

        /// <summary>
        /// Fixed at construction; every wrapper uses it to pick between the 64 and 32 entry points.
        /// </summary>
        private readonly bool is64Bit;

        public WFAPI(ILogger logger)
        {
            this.is64Bit = Environment.Is64BitProcess;

            // Find 'wfapi*.dll' path
            uint pathSize = 260;
            // The capacity matches pathSize, which is passed by reference and tells
            // MsiLocateComponent how many characters the builder can hold.
            StringBuilder pathBuilder = new StringBuilder(260);

            string componentId = "{CD99D37F-BD81-4C6C-87F6-BF062571F2F8}";
            NativeMethods.INSTALLSTATE state = NativeMethods.MsiLocateComponent(componentId, pathBuilder, ref pathSize);
            // If the first component is not installed locally, the second one is tried; each miss
            // is logged at Info level.
            if (state != NativeMethods.INSTALLSTATE.INSTALLSTATE_LOCAL)
            {
                logger.Info($"Component ({componentId}) path is not found. State:{state}");

                componentId = "{B3DC0008-CF86-45da-950C-540D8216ADD1}";
                state = NativeMethods.MsiLocateComponent(componentId, pathBuilder, ref pathSize);
                if (state != NativeMethods.INSTALLSTATE.INSTALLSTATE_LOCAL)
                {
                    logger.Info($"Component ({componentId}) path is not found. State:{state}");
                }
            }

            // When neither component is found, the DLL directory is left unchanged and native
            // calls rely on the default DLL search order.
            if (state != NativeMethods.INSTALLSTATE.INSTALLSTATE_LOCAL)
            {
                logger.Warn("wfapi.dll path is not found");
                return;
            }

            // MsiLocateComponent yields the component's file path; only its directory is added.
            NativeMethods.SetDllDirectory(Path.GetDirectoryName(pathBuilder.ToString()));
        }

        /// <summary>
        /// The native call returns count SessionInfo structures laid out back to back. The loop
        /// copies each one out at structSize-byte steps before the block is freed.
        /// </summary>
        public List<NativeMethods.SessionInfo> EnumerateSessions(IntPtr serverHandle)
        {
            List<NativeMethods.SessionInfo> ret = new List<NativeMethods.SessionInfo>();

            IntPtr outSessionInfo = IntPtr.Zero;
            int count = 0;
            try
            {
                bool result = this.is64Bit
                    ? NativeMethods.WFEnumerateSessions64(serverHandle, 0, 1, ref outSessionInfo, ref count)
                    : NativeMethods.WFEnumerateSessions32(serverHandle, 0, 1, ref outSessionInfo, ref count);
                if (result == false)
                {
                    throw new WFAPIException("WFEnumerateSessions failed.", Marshal.GetLastWin32Error());
                }

                int structSize = Marshal.SizeOf(typeof(NativeMethods.SessionInfo));
                // Stepping through a 64-bit integer works for pointers of either bitness.
                long pos = outSessionInfo.ToInt64();
                for (int i = 0; i < count; i++)
                {
                    NativeMethods.SessionInfo si = (NativeMethods.SessionInfo)Marshal.PtrToStructure(new IntPtr(pos), typeof(NativeMethods.SessionInfo));
                    pos += structSize;

                    ret.Add(si);
                }
            }
            finally
            {
                if (this.is64Bit)
                {
                    NativeMethods.WFFreeMemory64(outSessionInfo);
                }
                else
                {
                    NativeMethods.WFFreeMemory32(outSessionInfo);
                }
            }
            return ret;
        }

        public NativeMethods.ConnectStateClass QuerySessionState(IntPtr serverHandle, int sessionId)
        {
            IntPtr buffer = IntPtr.Zero;
            int bytesReturned = 0;
            try
            {
                bool result = this.is64Bit
                    ? NativeMethods.WFQuerySessionInformation64(serverHandle, sessionId, NativeMethods.InfoClass.WFConnectState, ref buffer, ref bytesReturned)
                    : NativeMethods.WFQuerySessionInformation32(serverHandle, sessionId, NativeMethods.InfoClass.WFConnectState, ref buffer, ref bytesReturned);
                if (result == false)
                {
                    throw new WFAPIException("WFQuerySessionInformation failed.", Marshal.GetLastWin32Error());
                }

                // The return value is read inside try, so the first four bytes of the buffer are
                // converted before finally frees it.
                return (NativeMethods.ConnectStateClass)Marshal.ReadInt32(buffer);
            }
            finally
            {
                if (this.is64Bit)
                {
                    NativeMethods.WFFreeMemory64(buffer);
                }
                else
                {
                    NativeMethods.WFFreeMemory32(buffer);
                }
            }
        }

        /// <summary>
        /// A zero handle means failure; on success the caller owns the handle and releases it with
        /// VirtualChannelClose.
        /// </summary>
        public IntPtr VirtualChannelOpen(IntPtr serverHandle, int sessionId, string channelName)
        {
            IntPtr channel = this.is64Bit
                ? NativeMethods.WFVirtualChannelOpen64(serverHandle, sessionId, channelName)
                : NativeMethods.WFVirtualChannelOpen32(serverHandle, sessionId, channelName);
            if (channel == IntPtr.Zero)
            {
                throw new WFAPIException("WFVirtualChannelOpen failed.", Marshal.GetLastWin32Error());
            }

            return channel;
        }

        public void VirtualChannelClose(IntPtr channelHandle)
        {
            bool result = this.is64Bit
                ? NativeMethods.WFVirtualChannelClose64(channelHandle)
                : NativeMethods.WFVirtualChannelClose32(channelHandle);
            if (result == false)
            {
                throw new WFAPIException("WFVirtualChannelClose failed.", Marshal.GetLastWin32Error());
            }
        }

        /// <summary>
        /// Only success matters here: the returned client data is freed without being read.
        /// </summary>
        public void VirtualChannelQuery(IntPtr channelHandle)
        {
            IntPtr buffer = IntPtr.Zero;
            int bytesReturned = 0;
            try
            {
                bool result = this.is64Bit
                    ? NativeMethods.WFVirtualChannelQuery64(channelHandle, NativeMethods.VirtualClass.WFVirtualClientData, ref buffer, ref bytesReturned)
                    : NativeMethods.WFVirtualChannelQuery32(channelHandle, NativeMethods.VirtualClass.WFVirtualClientData, ref buffer, ref bytesReturned);
                if (result == false)
                {
                    throw new WFAPIException("VirtualChannelQuery failed.", Marshal.GetLastWin32Error());
                }
            }
            finally
            {
                if (this.is64Bit)
                {
                    NativeMethods.WFFreeMemory64(buffer);
                }
                else
                {
                    NativeMethods.WFFreeMemory32(buffer);
                }
            }
        }

        /// <summary>
        /// Writes in pieces of up to MaxBufferLength bytes and advances by the count the native
        /// side reports, so partial writes are resumed. Example: 10000 bytes, with each call taking
        /// 4996, go out as 4996, 4996, then 8. An empty buffer sends nothing.
        /// </summary>
        public void VirtualChannelWrite(IntPtr channelHandle, byte[] buffer)
        {
            int totalBytesWritten = 0;
            byte[] remaining = buffer;
            while (totalBytesWritten < buffer.Length)
            {
                int bytesWritten = 0;
                int length = remaining.Length < MaxBufferLength ? remaining.Length : MaxBufferLength;
                bool result = this.is64Bit
                    ? NativeMethods.WFVirtualChannelWrite64(channelHandle, remaining, length, ref bytesWritten)
                    : NativeMethods.WFVirtualChannelWrite32(channelHandle, remaining, length, ref bytesWritten);
                if (result == false)
                {
                    throw new WFAPIException("WFVirtualChannelWrite failed.", Marshal.GetLastWin32Error());
                }

                totalBytesWritten += bytesWritten;
                if (totalBytesWritten < buffer.Length)
                {
                    // The rest is copied into a new array because the native write always starts
                    // at the array's first byte.
                    remaining = new byte[buffer.Length - totalBytesWritten];
                    Array.Copy(buffer, totalBytesWritten, remaining, 0, remaining.Length);
                }
            }
        }

        /// <summary>
        /// Loops until a read call succeeds, appending every piece received to one growing array.
        /// Returns null when nothing was received or when the read was aborted; in the aborted case
        /// any bytes gathered so far are dropped. A null cancelEvent is passed as a zero handle.
        /// </summary>
        public byte[] VirtualChannelRead(IntPtr channelHandle, ManualResetEvent cancelEvent)
        {
            IntPtr cancelHandle = cancelEvent?.SafeWaitHandle.DangerousGetHandle() ?? IntPtr.Zero;

            int totalBytesRead = 0;
            byte[] resultBuffer = null;

            bool finished = false;
            while (!finished)
            {
                int bytesRead = 0;
                byte[] buffer = new byte[MaxBufferLength];

                bool result = this.is64Bit
                    ? NativeMethods.WFVirtualChannelReadEx64(channelHandle, cancelHandle, buffer, MaxBufferLength, ref bytesRead)
                    : NativeMethods.WFVirtualChannelReadEx32(channelHandle, cancelHandle, buffer, MaxBufferLength, ref bytesRead);
                if (result == false)
                {
                    const int ERROR_OPERATION_ABORTED = 995;
                    const int ERROR_IO_PENDING = 997;

                    int lastError = Marshal.GetLastWin32Error();
                    if (lastError == ERROR_OPERATION_ABORTED)
                    {
                        // An aborted read ends the method at once, discarding the partial result.
                        return null;
                    }
                    else if (lastError != ERROR_IO_PENDING)
                    {
                        throw new WFAPIException("WFVirtualChannelReadEx failed.", lastError);
                    }
                }
                else
                {
                    finished = true;
                }

                if (bytesRead > 0)
                {
                    if (resultBuffer == null)
                    {
                        resultBuffer = new byte[bytesRead];
                    }
                    else
                    {
                        // Example: pieces of 4996 and then 1200 bytes grow the array to 6196, and
                        // the second piece is copied at offset 4996.
                        Array.Resize(ref resultBuffer, resultBuffer.Length + bytesRead);
                    }

                    Array.Copy(buffer, 0, resultBuffer, totalBytesRead, bytesRead);
                    totalBytesRead += bytesRead;
                }
            }

            return resultBuffer;
        }

        public void VirtualChannelPurgeInput(IntPtr channelHandle)
        {
            bool result = this.is64Bit
                ? NativeMethods.WFVirtualChannelPurgeInput64(channelHandle)
                : NativeMethods.WFVirtualChannelPurgeInput32(channelHandle);
            if (result == false)
            {
                throw new WFAPIException("WFVirtualChannelPurgeInput failed.", Marshal.GetLastWin32Error());
            }
        }

        public void VirtualChannelPurgeOutput(IntPtr channelHandle)
        {
            bool result = this.is64Bit
                ? NativeMethods.WFVirtualChannelPurgeOutput64(channelHandle)
                : NativeMethods.WFVirtualChannelPurgeOutput32(channelHandle);
            if (result == false)
            {
                throw new WFAPIException("WFVirtualChannelPurgeOutput failed.", Marshal.GetLastWin32Error());
            }
        }

        /// <summary>
        /// Blocks in the native call until an event in eventMask occurs, then returns the flags
        /// that were reported.
        /// </summary>
        public NativeMethods.WaitSystemEventFlags WaitSystemEvent(IntPtr serverHandle, NativeMethods.WaitSystemEventFlags eventMask)
        {
            uint eventFlags = 0;
            bool result = this.is64Bit
                ? NativeMethods.WFWaitSystemEvent64(serverHandle, (uint)eventMask, ref eventFlags)
                : NativeMethods.WFWaitSystemEvent32(serverHandle, (uint)eventMask, ref eventFlags);
            if (result == false)
            {
                throw new WFAPIException("WFWaitSystemEvent failed.", Marshal.GetLastWin32Error());
            }
            return (NativeMethods.WaitSystemEventFlags)eventFlags;
        }
    }
}
