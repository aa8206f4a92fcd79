/*
 * Event arguments that carry the settings of a media stream to attach. The type is marked
 * serializable and is written to JSON with camelCase names. The main constructor stores the result
 * of DeepCopy on the caller's settings and rejects missing settings. The second constructor builds
 * one instance from another.
 */
using System;
using SeldaNix.MediaClient.DTOs;
using Newtonsoft.Json;

namespace SeldaNix.MediaFacade.Events {
    [Serializable]
    [JsonObject(NamingStrategyType = typeof (Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public sealed class MediaStreamAttachEventArgs : EventArgs {

        /// <summary>
        /// Gets the <see cref="MediaStreamSettings" /> associated with this event.
        /// </summary>
        /// <value>
        /// The <see cref="MediaStreamSettings" /> of the stream to attach.
        /// </value>
        public MediaStreamSettings MediaStreamSettings { get; }

        public MediaStreamAttachEventArgs(MediaStreamSettings mediaStreamSettings) {
            // If the argument is null, the null-conditional yields null and the next line throws.
            // The same happens if DeepCopy itself returns null.
            var mediaStreamSettingsCopy = mediaStreamSettings?.DeepCopy();
            if (null == mediaStreamSettingsCopy) throw new ArgumentNullException(nameof(mediaStreamSettings), "Media stream settings argument is required!");

            MediaStreamSettings = mediaStreamSettingsCopy;
        }

        public MediaStreamAttachEventArgs(MediaStreamAttachEventArgs original)
        {
            if (original == null)
            {
                return;
            }

            MediaStreamSettings = new MediaStreamSettings(original.MediaStreamSettings);
        }
    }
}
