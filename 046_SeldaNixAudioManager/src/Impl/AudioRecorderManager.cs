/*
 * Holds the live recorders in a concurrent dictionary keyed by a caller-chosen string. Creation
 * builds a recorder on the thread pool, registers it, and starts monitoring when the settings ask
 * for it. Deinitialize only stops the recorders. DeleteRecorder, Dispose and
 * DeleteAllRecordersAsync remove recorders from the dictionary and dispose them, and lookups by
 * key return null once a recorder is gone.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using SeldaNix.AudioManager.DTOs;
using SeldaNix.AudioManager.Exceptions;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.AudioManager.Impl
{
    /// <summary>
    /// Keeps the audio recorders by key.
    /// </summary>
    public sealed class AudioRecorderManager : IDisposable
    {
        private readonly ILogger logger = new LazyLogger<AudioRecorderManager>();
        private readonly ConcurrentDictionary<string, AudioRecorder> recorders = new ConcurrentDictionary<string, AudioRecorder>();

        public void Initialize()
        {
            logger.Trace("Audio recorder manager initialized");
        }

        /// <summary>
        /// Stops every recorder; the recorders are kept.
        /// </summary>
        public void Deinitialize()
        {
            foreach (var recorder in recorders.Values)
            {
                recorder.Stop();
            }
        }

        /// <exception cref="InvalidKeyException">The key is empty or taken.</exception>
        internal Task<AudioRecorder> CreateRecorderAsync(string key, AudioRecorderSettings settings)
        {
            // This early check fails fast on the caller's thread. It can't rule out a race, so
            // TryAdd below is the real guard.
            if (string.IsNullOrEmpty(key) || recorders.ContainsKey(key))
            {
                throw new InvalidKeyException($"Audio recorder key [{key}] is empty or taken");
            }

            // The constructor opens the device, so a DeviceNotFoundException surfaces as a faulted
            // task.
            return Task.Run(() =>
            {
                var recorder = new AudioRecorder(key, settings);
                // If two creations with the same key both pass the first check, the later TryAdd
                // fails. That recorder then disposes its device and the task faults.
                if (!recorders.TryAdd(key, recorder))
                {
                    recorder.Dispose();
                    throw new InvalidKeyException($"Audio recorder key [{key}] is taken");
                }

                if (recorder.AutoRecord)
                {
                    // The result is not checked. A recorder that failed to start is still
                    // registered and returned.
                    recorder.StartMonitoring();
                }
                return recorder;
            });
        }

        public bool HasRecorder(string key)
        {
            // Null is tested first because ConcurrentDictionary throws on a null key.
            return key != null && recorders.ContainsKey(key);
        }

        internal AudioRecorder GetRecorder(string key)
        {
            return key != null && recorders.TryGetValue(key, out var recorder) ? recorder : null;
        }

        public Task DeleteRecorderAsync(string key)
        {
            return Task.Run(() => DeleteRecorder(key));
        }

        public Task DeleteAllRecordersAsync()
        {
            return Task.Run(() => Dispose());
        }

        public void Dispose()
        {
            // The keys are copied first because each DeleteRecorder removes an entry.
            foreach (var key in recorders.Keys.ToList())
            {
                DeleteRecorder(key);
            }
        }

        void DeleteRecorder(string key)
        {
            // TryRemove hands a recorder to only one caller, so concurrent deletes dispose it
            // once.
            if (key != null && recorders.TryRemove(key, out var recorder))
            {
                recorder.Dispose();
                logger.Info($"Audio recorder[{key}] deleted");
            }
        }
    }
}
