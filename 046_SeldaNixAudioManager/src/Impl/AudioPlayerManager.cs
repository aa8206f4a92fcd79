/*
 * Holds audio players under unique keys and disposes each one when it is deleted. Creation builds
 * the player on a worker task, registers it, hooks its stop event and starts it if AutoPlay is
 * set. When playback ends, a player with AutoDelete is removed through the same delete path as an
 * explicit delete.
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
    /// Keeps the audio players by key. A player made with AutoDelete is deleted when its
    /// playback ends.
    /// </summary>
    public sealed class AudioPlayerManager : IDisposable
    {
        private readonly ILogger logger = new LazyLogger<AudioPlayerManager>();
        private readonly ConcurrentDictionary<string, AudioPlayer> players = new ConcurrentDictionary<string, AudioPlayer>();

        public void Initialize()
        {
            logger.Trace("Audio player manager initialized");
        }

        /// <summary>
        /// Stops every player; the players are kept.
        /// </summary>
        public void Deinitialize()
        {
            // The players stay registered and can be played again after this.
            foreach (var player in players.Values)
            {
                player.Stop();
            }
        }

        /// <exception cref="InvalidKeyException">The key is empty or taken.</exception>
        internal Task<AudioPlayer> CreatePlayerAsync(string key, AudioPlayerSettings settings)
        {
            // This check runs before the task starts, so an empty or known key throws to the
            // caller directly rather than through the returned task.
            if (string.IsNullOrEmpty(key) || players.ContainsKey(key))
            {
                throw new InvalidKeyException($"Audio player key [{key}] is empty or taken");
            }

            return Task.Run(() =>
            {
                var player = new AudioPlayer(key, settings);
                // Another call may add the same key while this player is being built, so the add
                // is checked again and the losing player is disposed.
                if (!players.TryAdd(key, player))
                {
                    player.Dispose();
                    throw new InvalidKeyException($"Audio player key [{key}] is taken");
                }

                player.PlaybackStopped += OnPlaybackStopped;
                if (player.AutoPlay)
                {
                    player.Play();
                }
                return player;
            });
        }

        public bool HasPlayer(string key)
        {
            return key != null && players.ContainsKey(key);
        }

        internal AudioPlayer GetPlayer(string key)
        {
            return key != null && players.TryGetValue(key, out var player) ? player : null;
        }

        public Task DeletePlayerAsync(string key)
        {
            return Task.Run(() => DeletePlayer(key));
        }

        public Task DeleteAllPlayersAsync()
        {
            return Task.Run(() =>
            {
                // A snapshot of the keys is deleted one by one, so players added in the meantime
                // are left in place.
                foreach (var key in players.Keys.ToList())
                {
                    DeletePlayer(key);
                }
            });
        }

        public void Dispose()
        {
            foreach (var key in players.Keys.ToList())
            {
                DeletePlayer(key);
            }
        }

        void DeletePlayer(string key)
        {
            // TryRemove makes deletion happen once per player, even when an explicit delete and an
            // auto delete reach the same key.
            if (key != null && players.TryRemove(key, out var player))
            {
                player.PlaybackStopped -= OnPlaybackStopped;
                player.Dispose();
                logger.Info($"Audio player[{key}] deleted");
            }
        }

        void OnPlaybackStopped(object sender, AudioPlayer player)
        {
            if (player.AutoDelete)
            {
                // The delete runs on a task that is not awaited, so this handler returns before
                // the player is disposed.
                DeletePlayerAsync(player.Key);
            }
        }
    }
}
