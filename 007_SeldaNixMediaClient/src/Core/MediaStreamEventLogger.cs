namespace SeldaNix.MediaClient.Core
{
    using SeldaNix.MediaClient.DTOs;
    using SeldaNix.MediaClient.Events;
    using SeldaNix.MediaClient.Interfaces;
    using SeldaNix.Logging.Core;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Timers;

    /// <summary>
    /// Contains logging capability to trace media events. This was written to better understand complex event call
    /// flows between real world clients. <see cref="Stop"/> writes the whole log to disk and should not be called
    /// mid-meeting.
    /// 
    /// Verbose log:
    /// 
    /// {
    ///   "EventCode": "MC_MEDIA_STREAM_ATTACH",
    ///   "Timestamp": "2022-08-05T10:08:20.5618Z",
    ///   "EventText": {
    ///     "TimedOut": false,
    ///     "MediaStreamKey": {
    ///       "MediaStreamId": 4,
    ///       "StreamIndex": 4,
    ///       "StreamType": 2
    ///     },
    ///     "ContributingSource": {
    ///       "ParticipantId": "0x1f453b42",
    ///       "StreamType": 0
    ///     }
    ///   }
    /// },
    /// {
    ///   "EventCode": "MC_MEDIA_STREAM_DETACH",
    ///   "Timestamp": "2022-08-05T10:08:27.324839Z",
    ///   "EventText": {
    ///     "Reason": "SMResponse",
    ///     "MediaStreamKey": {
    ///       "MediaStreamId": 5,
    ///       "StreamIndex": 5,
    ///       "StreamType": 2
    ///     },
    ///     "ContributingSource": {
    ///       "ParticipantId": "0x1f453b42",
    ///       "StreamType": 0
    ///     }
    ///   }
    /// },
    /// {
    ///   "EventCode": "MC_VIDEO_STREAM_SOURCE_UPDATED",
    ///   "Timestamp": "2022-08-05T10:09:11.7336979Z",
    ///   "EventText": {
    ///     "StreamType": 2,
    ///     "OldMediaStreamId": 6,
    ///     "NewMediaStreamId": 5
    ///   }
    /// },
    /// {
    ///   "EventCode": "MC_PARTICIPANT_STREAM_ATTACH",
    ///   "Timestamp": "2022-08-05T10:11:57.2509295Z",
    ///   "EventText": {
    ///     "TimedOut": false,
    ///     "MediaStreamKey": {
    ///       "MediaStreamId": 2,
    ///       "StreamIndex": 2,
    ///       "StreamType": 2
    ///     },
    ///     "ParticipantKey": {
    ///       "ParticipantId": 3121282048,
    ///       "StreamType": 0
    ///     }
    ///   }
    /// },
    /// {
    ///   "EventCode": "MC_PARTICIPANT_STREAM_ATTACH",
    ///   "Timestamp": "2022-08-05T10:11:57.2510753Z",
    ///   "EventText": {
    ///     "TimedOut": false,
    ///     "MediaStreamKey": {
    ///       "MediaStreamId": 4,
    ///       "StreamIndex": 4,
    ///       "StreamType": 2
    ///     },
    ///     "ParticipantKey": {
    ///       "ParticipantId": 3602134016,
    ///       "StreamType": 0
    ///     }
    ///   }
    /// }
    /// </summary>
    public static class MediaStreamEventLogger
    {
        /// <summary>
        /// The object locker
        /// </summary>
        private static readonly object ObjectLocker = new object();

        /// <summary>
        /// The crude threshold in bytes before the log is over-written back to this value.
        /// </summary>
        /// <remarks>
        /// Gearman has a default 2mb payload limit, so we shouldn't flush more than 1mb in a single transaction.
        /// </remarks>
        private const long MaximumSimpleLoggerFileSize = 1000000;

        /// <summary>
        /// The crude threshold in bytes before the log is over-written back to this value.
        /// </summary>
        /// <remarks>
        /// Gearman has a default 2mb payload limit, so we shouldn't flush more than 1mb in a single transaction.
        /// </remarks>
        private const long MaximumVerboseLoggerFileSize = 5000000;

        /// <summary>
        /// Data collection
        /// </summary>
        private static List<MediaStreamEventRecord> eventList;

        /// <summary>
        /// Triggered when client is not busy
        /// </summary>
        private static TimeSpan flushTimerInterval = TimeSpan.FromMilliseconds(1000d);

        /// <summary>
        /// Triggered when client is not busy
        /// </summary>
        private static Timer flushDebounceTimer;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is initialized.
        /// </summary>
        private static bool IsInitialized { get; set; }

        /// <summary>
        /// Gets or sets the log settings.
        /// </summary>
        private static MediaStreamEventLoggerSettings LogSettings { get; set; }

        /// <summary>
        /// A weak reference prevents the API from being held in memory by this class.
        /// Yet provide behaviors by keeping the reference alive while it does exist.
        /// </summary>
        private static WeakReference<IMediaClient> WeakMediaClient { get; set; }

        /// <summary>
        /// Gets the media client.
        /// </summary>
        private static IMediaClient MediaClient
        {
            // A null return means the client was never set or has been collected; callers treat
            // that as "no streams" rather than an error.
            get
            {
                IMediaClient target;

                // TryGetTarget yields a strong reference only for the duration of this call, so
                // the logger never keeps the client alive between flushes.
                if (WeakMediaClient == null || !WeakMediaClient.TryGetTarget(out target))
                {
                    return null;
                }

                return target; 
            }
        }

        /// <summary>
        /// Gets or sets the log path.
        /// </summary>
        private static string SimpleLogFilePath { get; set; }

        /// <summary>
        /// Gets or sets the log path.
        /// </summary>
        private static string VerboseLogFilePath { get; set; }

        /// <summary>
        /// Initializes the specified logger settings.
        /// </summary>
        /// <param name="loggerSettings">The logger settings.</param>
        /// <param name="mediaClient">The media client.</param>
        public static void Initialize(MediaStreamEventLoggerSettings loggerSettings, IMediaClient mediaClient)
        {
            if (mediaClient == null)
            {
                throw new ArgumentNullException(nameof(mediaClient));
            }

            // Settings are validated before any path is built, so a failed Initialize leaves
            // IsInitialized false and every public entry point stays a no-op.
            LogSettings = loggerSettings ?? throw new ArgumentNullException(nameof(loggerSettings), "The logger settings argument is required");

            if (LogSettings.MediaLogSettings == null)
            {
                throw new ArgumentException("The media log settings property is required!", nameof(loggerSettings));
            }

            // Both files live in the same LogPath folder; changing either name splits the simple
            // and verbose history across files.
            SimpleLogFilePath = Path.Combine(LogSettings.MediaLogSettings.LogPath, "StreamEvents.log");
            VerboseLogFilePath = Path.Combine(LogSettings.MediaLogSettings.LogPath, "VerboseStreamEvents.log");

            // Only a weak reference is kept, so disposing the client mid-meeting does not leak it
            // through this static class.
            WeakMediaClient = new WeakReference<IMediaClient>(mediaClient);
            IsInitialized = true;
        }

        /// <summary>
        /// Starts recording events.
        /// </summary>
        public static void Start()
        {
            if (!IsInitialized)
            {
                return;
            }

            // Any pending debounce flush is cancelled before the list is replaced, so it cannot
            // fire against the new, empty recording.
            StopFlushDebounceTimer();

            lock (ObjectLocker)
            {
                // Start discards any unflushed events from a previous session instead of writing
                // them.
                eventList = new List<MediaStreamEventRecord>();
            }
        }

        /// <summary>
        /// Stops and writes the log file.
        /// </summary>
        public static void Stop()
        {
            if (!IsInitialized)
            {
                return;
            }

            // The timer is stopped first so its Elapsed handler cannot run a second Flush
            // concurrently with this final one.
            StopFlushDebounceTimer();

            lock (ObjectLocker)
            {
                // Flush takes ObjectLocker again; this works because Monitor locks are re-entrant
                // on the same thread.
                Flush();
                // After this, Record still returns normally but adds nothing, because eventList is
                // null until the next Start.
                eventList = null;
            }
        }

        /// <summary>
        /// Records the specified event.
        /// </summary>
        /// <param name="args">The event arguments.</param>
        public static void Record(MediaStreamAttachEventArgs args)
        {
            // A null args maps to stream type 0, which is not Video, so the shared overload drops
            // it.
            Record(args, args?.MediaStreamKey.StreamType ?? 0);
        }

        /// <summary>
        /// Records the specified event.
        /// </summary>
        /// <param name="args">The event arguments.</param>
        public static void Record(MediaStreamDetachEventArgs args)
        {
            Record(args, args?.MediaStreamKey.StreamType ?? 0);
        }

        /// <summary>
        /// Records the specified event.
        /// </summary>
        /// <param name="args">The event arguments.</param>
        public static void Record(MediaStreamUpdateEventArgs args)
        {
            Record(args, args?.MediaStreamKey.StreamType ?? 0);
        }

        /// <summary>
        /// Records the specified event.
        /// </summary>
        /// <param name="args">The event arguments.</param>
        public static void Record(MediaStreamSourceUpdateEventArgs args)
        {
            Record(args, args?.MediaStreamKey.StreamType ?? 0);
        }

        /// <summary>
        /// Records the specified event.
        /// </summary>
        /// <param name="args">The event arguments.</param>
        public static void Record(ParticipantStreamAttachEventArgs args)
        {
            // Participant events carry no stream type here, so they are always treated as video
            // and always recorded.
            Record(args, MediaStreamType.Camera);
        }

        /// <summary>
        /// Records the specified event.
        /// </summary>
        /// <param name="args">The event arguments.</param>
        public static void Record(ParticipantStreamUpdateEventArgs args)
        {
            Record(args, MediaStreamType.Camera);
        }

        /// <summary>
        /// Records the specified event.
        /// </summary>
        /// <param name="args">The event arguments.</param>
        public static void Record(ParticipantStreamDetachEventArgs args)
        {
            Record(args, MediaStreamType.Camera);
        }

        /// <summary>
        /// Records the specified event.
        /// </summary>
        /// <param name="args">The event arguments.</param>
        public static void Record(EventArgs args, MediaStreamType mediaStreamType)
        {
            // Only video events are kept; audio and other types are filtered out before any
            // locking.
            if (!IsInitialized || mediaStreamType != MediaStreamType.Camera)
            {
                return;
            }

            lock (ObjectLocker)
            {
                MediaStreamEventRecord newRecord = new MediaStreamEventRecord(args);
                // The null-conditional makes recording before Start or after Stop a silent drop
                // rather than an exception.
                eventList?.Add(newRecord);
            }

            // Each record restarts the one-second timer, so a burst of events is written in one
            // flush once 1000 ms pass with no new event.
            StartFlushDebounceTimer();
        }

        /// <summary>
        /// Records the specified text.
        /// </summary>
        /// <param name="text">The text.</param>
        public static void Record(string text)
        {
            // Blank text writes nothing, not even the separator lines.
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }

            try
            {
                // This writes straight to the simple log with no lock, so it can interleave with a
                // concurrent FlushSimple on the same file.
                RollOverLog(SimpleLogFilePath, MaximumSimpleLoggerFileSize, 1000);

                using (StreamWriter jsonWriter = new StreamWriter(SimpleLogFilePath, true))
                {
                    jsonWriter.WriteLine(
                        "===========================================================================================================================================================================================");
                    // The literal "T:" means the output reads like "2022-08-05T:10:08:20:5618",
                    // not ISO 8601; parsers of the simple log depend on this exact shape.
                    jsonWriter.WriteLine($"{DateTime.UtcNow:yyyy-MM-ddT:HH:mm:ss:ffff}");
                    jsonWriter.WriteLine(text);
                    jsonWriter.WriteLine(
                        "===========================================================================================================================================================================================");
                }
            }
            catch
            {
                // Discard exception.
            }
        }

        /// <summary>
        /// Flushes this instance.
        /// </summary>
        public static void Flush()
        {
            if (!IsInitialized)
            {
                return;
            }

            List<MediaStreamEventRecord> eventsToFlush;

            lock (ObjectLocker)
            {
                // Null means Start has not been called or Stop already ran; there is nothing to
                // write.
                if (eventList == null)
                {
                    return;
                }

                // The copy is taken under the lock and written outside it, so slow disk I/O never
                // blocks Record callers.
                eventsToFlush = new List<MediaStreamEventRecord>(eventList);
                // Events are cleared before writing; if a write fails they are lost, not retried.
                eventList.Clear();
            }

            // Verbose output is nested under the simple switch, so enabling verbose alone writes
            // neither log.
            if (LogSettings.EnableStreamEventLogging)
            {
                FlushSimple(eventsToFlush);

                if (LogSettings.EnableVerboseStreamEventLogging)
                {
                    FlushVerbose(eventsToFlush);
                }
            }
        }

        /// <summary>
        /// Starts the flush debounce timer.
        /// </summary>
        private static void StartFlushDebounceTimer()
        {
            StopFlushDebounceTimer();

            // AutoReset is false so the timer fires once per burst; System.Timers raises Elapsed
            // on a thread-pool thread.
            flushDebounceTimer = new Timer(flushTimerInterval.TotalMilliseconds) { AutoReset = false };
            flushDebounceTimer.Elapsed += (sender, args) =>
                                          {
                                              Flush();
                                              // The handler disposes the shared timer field, which
                                              // may already point to a newer timer created by a
                                              // later Record.
                                              StopFlushDebounceTimer();
                                          };

            flushDebounceTimer.Start();
        }

        /// <summary>
        /// Stops the flush debounce timer.
        /// </summary>
        private static void StopFlushDebounceTimer()
        {
            if (flushDebounceTimer != null)
            {
                flushDebounceTimer.Dispose();
                flushDebounceTimer = null;
            }
        }

        /// <summary>
        /// Flushes the simple.
        /// </summary>
        /// <param name="eventsToFlush">The events to flush.</param>
        /// <remarks>
        /// The simple logger is intended for future human reference as well as automated analysis that
        /// depends on precise formatting. As of 08/24/2022 this event has never been used for test
        /// analysis per JIRA VCL-12888, but in the event it is leveraged for VMP they depend on formatting.
        /// </remarks>
        private static void FlushSimple(IReadOnlyCollection<MediaStreamEventRecord> eventsToFlush)
        {
            // An empty batch skips the file entirely, including the stream-state snapshot.
            if (eventsToFlush.Count > 0)
            {
                try
                {
                    // Rollover runs before appending, so a single batch can still push the file
                    // past 1,000,000 bytes until the next flush.
                    RollOverLog(SimpleLogFilePath, MaximumSimpleLoggerFileSize, 1000);

                    using (StreamWriter jsonWriter = new StreamWriter(SimpleLogFilePath, true))
                    {
                        MediaStreamEventRecord previousRecord = null;

                        foreach (var thisRecord in eventsToFlush)
                        {
                            // The first record of each batch is compared with itself, so its
                            // elapsed column is always 0 even when time passed since the previous
                            // batch.
                            WriteEvent(jsonWriter, thisRecord, previousRecord);
                            previousRecord = thisRecord;
                        }

                        // The state snapshot is taken at flush time, up to a second after the last
                        // event, not at the moment each event occurred.
                        string mediaStreams = GetMediaStreamState();
                        string participantStreams = GetParticipantStreamState();
                        jsonWriter.WriteLine(
                            "--------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------");

                        DateTime timestamp = DateTime.UtcNow;
                        string typeCodeMedia = "MEDIA STREAMS";
                        string typeCodeParticipant = "PARTICIPANT STREAMS";
                        // The sequence column is always 0; the -30 and -6 widths left-align the
                        // columns that format-dependent readers split on " | ".
                        int exportSequenceId = 0;

                        jsonWriter.WriteLine($"{timestamp:HH:mm:ss:ffff} | {typeCodeMedia,-30} | {exportSequenceId,-6} | {mediaStreams}");
                        jsonWriter.WriteLine($"{timestamp:HH:mm:ss:ffff} | {typeCodeParticipant,-30} | {exportSequenceId,-6} | {participantStreams}");
                        jsonWriter.WriteLine(
                            "--------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------");
                    }
                }
                catch
                {
                    // Discard exception.
                    // We are unsure if this is something we need to do.
                    // But In case if the format is changed/ it crashes, it will fail silently.
                }
            }
        }

        /// <summary>
        /// Flushes the verbose.
        /// </summary>
        /// <param name="eventsToFlush">The events to flush.</param>
        /// <remarks>
        /// The verbose logger is intended for programmatic analysis that does not depend on cosmetic formatting.
        /// As of 08/24/2022 this event has never been used for test analysis per JIRA VCL-12888, but in the event
        /// it is leveraged for VMP they do not depend on it.
        /// </remarks>
        private static void FlushVerbose(IReadOnlyCollection<MediaStreamEventRecord> eventsToFlush)
        {
            if (eventsToFlush.Count > 0)
            {
                try
                {
                    RollOverLog(VerboseLogFilePath, MaximumVerboseLoggerFileSize, 2000);

                    using (StreamWriter jsonWriter = new StreamWriter(VerboseLogFilePath, true))
                    {
                        foreach (var record in eventsToFlush)
                        {
                            string recordAsJson = JsonConvert.SerializeObject(record, Formatting.Indented);
                            // Each record ends with a trailing comma, so the file is a
                            // comma-separated run of objects; wrapping it in [ ] still leaves a
                            // final trailing comma.
                            jsonWriter.WriteLine(recordAsJson + ",");
                        }
                    }
                }
                catch
                {
                    // Discard exception.
                    // We are unsure if this is something we need to do.
                    // But In case if the format is changed/ it crashes, it will fail silently.
                }
            }
        }

        /// <summary>
        /// Writes the event.
        /// </summary>
        /// <param name="textWriter">The text writer.</param>
        /// <param name="thisRecord">The this record.</param>
        /// <param name="previousRecord">The previous record.</param>
        private static void WriteEvent(TextWriter textWriter, MediaStreamEventRecord thisRecord, MediaStreamEventRecord previousRecord)
        {
            DateTime timestamp = thisRecord.Timestamp;
            // With no previous record the record's own stamp is used, giving 0 ms; otherwise e.g.
            // 10:08:27.3248 minus 10:08:20.5618 gives 6763 ms.
            DateTime lastStamp = previousRecord?.Timestamp ?? timestamp;

            double elapsedMs = (timestamp - lastStamp).TotalMilliseconds;
            textWriter.WriteLine($"{thisRecord} | {elapsedMs}");
        }

        /// <summary>
        /// Rolls the over log.
        /// </summary>
        /// <param name="filePath">The path to the log file.</param>
        /// <param name="maximumLengthInBytes">The maximum log size in bytes.</param>
        /// <param name="tailLinesToRetain">The lines tail from the log to retain during a rollover.</param>
        private static void RollOverLog(string filePath, long maximumLengthInBytes, int tailLinesToRetain)
        {
            try
            {
                var fileInfo = new FileInfo(filePath);

                if (fileInfo.Exists)
                {
                    // The whole file is read to keep only its tail, e.g. the last 1000 lines once
                    // the simple log passes 1,000,000 bytes.
                    if (fileInfo.Length > maximumLengthInBytes)
                    {
                        string[] tailLines;

                        using (StreamReader reader = new StreamReader(filePath))
                        {
                            tailLines = reader.Tail(tailLinesToRetain);
                        }

                        // Opening without append truncates the file, so only the retained tail and
                        // the rollover marker remain.
                        using (StreamWriter writer = new StreamWriter(filePath))
                        {
                            foreach (var line in tailLines)
                            {
                                writer.WriteLine(line);
                            }

                            writer.WriteLine(
                                "^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^ Rollover ^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^");
                        }
                    }

                    // Recreate the file info object to reflect the current length
                    // after a possible rewrite above.
                    var fileInfo2 = new FileInfo(filePath);

                    // If even the retained tail is over the limit, for example because of very
                    // long lines, the file is dropped and starts again empty.
                    if (fileInfo2.Length > maximumLengthInBytes)
                    {
                        DeleteLogFile(filePath);
                    }
                }
            }
            catch
            {
                //Log has likely become corrupted and needs to restart. 
                DeleteLogFile(filePath);
            }
        }

        /// <summary>
        /// Deletes the log file.
        /// </summary>
        /// <param name="filePath">The file path to the log file.</param>
        private static void DeleteLogFile(string filePath)
        {
            try
            {
                var fileInfo = new FileInfo(filePath);

                if (fileInfo.Exists)
                {
                    // A missing file is not an error; any delete failure, such as a lock held by
                    // another writer, is swallowed.
                    fileInfo.Delete();
                }
            }
            catch
            {
                // Discard exception.
            }
        }

        /// <summary>
        /// Reads the lines from the textReader and returns an array of strings
        /// corresponding to the last lines in the file.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="lineCount">The line count.</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "Roslyn is incorrectly suggesting that this method does not validate arguments.")]
        private static string[] Tail(this TextReader reader, int lineCount)
        {
            // Tail keeps a ring buffer of at most lineCount lines, so memory stays bounded no
            // matter how long the file is.
            List<string> resultList = new List<string>(lineCount);

            for (int index = 0; index < lineCount; index++)
            {
                var line = reader.ReadLine();

                if (line == null)
                {
                    // Files shorter than lineCount lines are returned whole, in order.
                    return resultList.ToArray();
                }

                resultList.Add(line);
            }

            // lastIndex points at the slot of the newest line; it starts at the end because the
            // first lineCount lines fill the buffer in order.
            var lastIndex = lineCount - 1;
            string currentLine;

            while ((currentLine = reader.ReadLine()) != null)
            {
                lastIndex++;

                // cycle ringbuffer
                if (lastIndex == lineCount)
                {
                    lastIndex = 0;
                }

                // The newest line overwrites the oldest, so the buffer always holds the last
                // lineCount lines read.
                resultList[lastIndex] = currentLine;
            }

            // reached end after exactly lineCount lines.
            if (lastIndex == (lineCount - 1))
            {
                return resultList.ToArray();
            }

            // read from buffer.
            var result = new string[lineCount];
            // With lineCount 5 and lastIndex 1, slots 2 to 4 hold the oldest lines and are copied
            // first, then slots 0 and 1, giving chronological order.
            resultList.CopyTo(lastIndex + 1, result, 0, lineCount - lastIndex - 1);
            resultList.CopyTo(0, result, lineCount - lastIndex - 1, lastIndex + 1);

            return result;
        }

        /// <summary>
        /// Gets the media stream state.
        /// </summary>
        /// <returns></returns>
        private static string GetMediaStreamState()
        {
            // N.B. - This conditional access operator is a part of C# 6.0.
            //        It's pretty simple, and if you haven't seen it it can be hard to find
            //        information about it because of how google works these days.

            // First it returns null if MediaClient is null
            // Next it returns null if the MediaStreamManger of MediaClient is null
            var mediaStreamManager = MediaClient?.MediaStreamManager;

            if (mediaStreamManager == null)
            {
                return "[No Media Streams]";
            }

            var mediaStreams = mediaStreamManager.FindStreams(MediaStreamType.Camera);

            // A manager that exists but holds no video streams prints the same text as a missing
            // manager, so the log cannot tell the two apart.
            if (!mediaStreams.Any())
            {
                return "[No Media Streams]";
            }

            StringBuilder stringBuilder = new StringBuilder();

            foreach (var mediaStream in mediaStreams)
            {
                if (mediaStream != null)
                {
                    string streamIndex = $"R{mediaStream.MediaStreamKey.StreamIndex}";
                    string csrcId = mediaStream?.ContributingSource.ToString() ?? string.Empty;
                    // The trailing spaces separate entries; the final Trim removes only those
                    // after the last one.
                    stringBuilder.Append("[ " + streamIndex + " => " + csrcId + " ]     ");
                }
            }

            return stringBuilder.ToString().Trim();
        }

        /// <summary>
        /// Gets the participant stream state.
        /// </summary>
        /// <returns></returns>
        private static string GetParticipantStreamState()
        {
            // N.B. - This conditional access operator is a part of C# 6.0.
            //        It's pretty simple, and if you haven't seen it it can be hard to find
            //        information about it because of how google works these days.

            // First it returns null if MediaClient is null
            // Next it returns null if the ParticipantStreamManager of MediaClient is null
            var participantStreamManager = MediaClient?.ParticipantStreamManager;

            if (participantStreamManager == null)
            {
                return "[No Participant Streams]";
            }

            var participants = participantStreamManager.FindStreams();

            if (!participants.Any())
            {
                return "[No Participant Streams]";
            }

            StringBuilder stringBuilder = new StringBuilder();

            foreach (var participant in participants)
            {
                string streamIndex = $"R{participant.MediaStreamKey.StreamIndex}";
                string csrcId = participant?.ContributingSource.ToString() ?? string.Empty;
                // Participant entries are written source first and stream second, the reverse of
                // the media stream line, so the two snapshot lines read in opposite directions.
                stringBuilder.Append("[ " + csrcId + " => " + streamIndex + " ]     ");
            }

            return stringBuilder.ToString().Trim();
        }
    }
}
