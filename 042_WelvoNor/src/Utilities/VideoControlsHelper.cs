/*
 * Keeps a static map from stream key to the video control showing that stream, so a control can be
 * looked up from a stream string.
 */
namespace WelvoNor.Utilities {
  using System.Collections.Generic;
  using System.Linq;

  using SeldaNix.MediaClient.DTOs;
  using SeldaNix.MediaClient.WPF.Controls;

  internal static class VideoControlsHelper {
    private static readonly Dictionary<StreamKey, VideoControl> Controls =
      new Dictionary<StreamKey, VideoControl>();

    /// <summary>
    /// An invalid key throws InvalidCastException; registering the same key again replaces its
    /// control.
    /// </summary>
    public static void Add(VideoControl control, StreamKey streamKey) {
      if (!streamKey.IsValid()) {
        throw new System.InvalidCastException($"{streamKey} not valid stream.");
      }

      Controls[streamKey] = control;
    }

    /// <summary>
    /// Throws InvalidCastException for an unparsable string and KeyNotFoundException for a key that
    /// was never added or was already removed.
    /// </summary>
    public static VideoControl Get(string stream) {
      StreamKey streamKey;
      if (!StreamKey.TryParse(stream, out streamKey)) {
        throw new System.InvalidCastException($"{stream} not valid stream.");
      }

      return Controls[streamKey];
    }

    /// <summary>
    /// Removes only the first entry found for this control; FirstOrDefault gives the default pair
    /// when nothing matches, and that case counts as already removed.
    /// </summary>
    public static void Remove(VideoControl control) {
      KeyValuePair<StreamKey, VideoControl> pair = Controls
        .FirstOrDefault(i => i.Value == control);

      if (default(KeyValuePair<StreamKey, VideoControl>)
        .Equals(pair)) {
        // Already removed
        return;
      }

      Controls.Remove(pair.Key);
    }
  }
}
