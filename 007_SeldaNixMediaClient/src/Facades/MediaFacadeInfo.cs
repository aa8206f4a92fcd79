using SeldaNix.MediaClient.DTOs;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Media facade settings
    /// </summary>
    public class MediaFacadeSettings
    {
        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the facade type
        /// </summary>
        [JsonProperty("createType")]
        public MediaFacadeCreateType CreateType { get; set; }

        /// <summary>
        /// Gets or sets the data
        /// </summary>
        [JsonProperty("data")]
        public string Data { get; set; } = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaFacadeSettings"/> class
        /// </summary>
        public MediaFacadeSettings()
          : this(MediaFacadeCreateType.Default, string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaFacadeSettings"/> class
        /// </summary>
        /// <param name="createType">Create type if MSC is operating mode is Threads</param>
        public MediaFacadeSettings(MediaFacadeCreateType createType)
          : this(string.Empty, createType, string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaFacadeSettings"/> class
        /// </summary>
        /// <param name="createType">Create type if MSC is operating mode is Threads</param>
        /// <param name="data">A JSON string to create media facade from</param>
        public MediaFacadeSettings(MediaFacadeCreateType createType, string data)
          : this(string.Empty, createType, data)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaFacadeSettings"/> class
        /// </summary>
        /// <param name="facadeName">Facade name</param>
        /// <param name="createType">Create type if MSC is operating mode is Threads</param>
        /// <param name="data">A JSON string to create media facade from</param>
        public MediaFacadeSettings(string facadeName, MediaFacadeCreateType createType, string data)
        {
            // When reached through the chained constructors, the name is string.Empty. A null
            // facadeName is stored as given.
            this.Name = facadeName;
            // CreateType is copied as a value; it has no null case.
            this.CreateType = createType;
            // The field initializer for Data runs before this body, so a null argument here
            // overwrites the empty default and leaves Data null.
            this.Data = data;
        }

        /// <summary>
        /// Initializes a new instance of the MediaClient.Facade. MediaFacadeSettings
        /// </summary>
        /// <param name="original">The original MediaClient.Facade. MediaFacadeSettings</param>
        public MediaFacadeSettings(MediaFacadeSettings original)
        {
            // With a null original, Name stays null, CreateType keeps its enum default, and Data
            // keeps its string.Empty initializer. No exception is thrown.
            if (original == null)
            {
                // Returning early gives a partly initialized object rather than failing, so
                // callers must not rely on Name being non-null in this case.
                return;
            }

            // Null is normalized to string.Empty, so a copy never holds a null Name, even when the
            // source did. The copy therefore does not always equal its source. string.Copy yields
            // a distinct string instance rather than a shared reference.
            this.Name = original.Name != null ? string.Copy(original.Name) : string.Empty;
            // The enum is a value type, so plain assignment already copies it.
            this.CreateType = original.CreateType;
            // Data gets the same null-to-empty normalization as Name.
            this.Data = original.Data != null ? string.Copy(original.Data) : string.Empty;
            this.MediaFacadeType = original.MediaFacadeType;
            this.MediaFacadeName = original.MediaFacadeName ?? string.Empty;
            this.FallbackState = original.FallbackState;
            this.WasOverriden = original.WasOverriden;
        }

        /// <summary>
        /// Gets/sets the kind of media facade: the default one or a custom one.
        /// </summary>
        public MediaFacadeType MediaFacadeType { get; set; }

        /// <summary>
        /// Gets/sets the name of the media facade, as the configuration names it.
        /// </summary>
        public string MediaFacadeName { get; set; } = string.Empty;

        /// <summary>
        /// Gets/sets whether the client may fall back to another media facade.
        /// </summary>
        public MediaFacadeFallbackOption FallbackState { get; set; }

        /// <summary>
        /// Gets/sets whether the settings were overridden by the user's configuration.
        /// </summary>
        public bool WasOverriden { get; set; }

        /// <summary>
        /// Deep copy this object
        /// </summary>
        /// <returns>The new MediaClient.Facade.MediaFacadeSettings</returns>
        public MediaFacadeSettings DeepCopy()
        {
            // Because this goes through the copy constructor, the result has null strings replaced
            // by string.Empty.
            return new MediaFacadeSettings(this);
        }
    }

    /// <summary>
    /// Media facade information
    /// </summary>
    public class MediaFacadeInfo
    {
        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the facade type
        /// </summary>
        public string FacadeType { get; internal set; }

        /// <summary>
        /// Gets or sets the facade type
        /// </summary>
        [JsonProperty("createType")]
        public MediaFacadeCreateType CreateType { get; internal set; }

        /// <summary>
        /// Gets or sets the data
        /// </summary>
        [JsonProperty("data")]
        public string Data { get; internal set; } = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaFacadeInfo"/> class
        /// </summary>
        public MediaFacadeInfo()
            : this(string.Empty, MediaFacadeCreateType.Default, string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaFacadeInfo"/> class
        /// </summary>
        /// <param name="facadeType">The facade type</param>
        public MediaFacadeInfo(string facadeType)
            : this(facadeType, MediaFacadeCreateType.Default, string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaFacadeInfo"/> class
        /// </summary>
        /// <param name="facadeType">The facade type</param>
        /// <param name="createType">Create type in case MSC's operating mode is Threads</param>
        /// <param name="data">Facade specific data in a JSON format</param>
        public MediaFacadeInfo(string facadeType, MediaFacadeCreateType createType, string data)
        {
            // Name is not set here, so every instance built through these constructors has a null
            // Name until it is assigned.
            this.FacadeType = facadeType;
            // CreateType and Data have internal setters, but Json.NET still fills them during
            // deserialization because they carry a JsonProperty attribute. FacadeType has no such
            // attribute, so it is not set from JSON.
            this.CreateType = createType;
            // A null data argument overwrites the string.Empty initializer and is stored as null.
            this.Data = data;
        }

        /// <summary>
        /// Initializes a new instance of the MediaClient.Facade. MediaFacadeInfo
        /// </summary>
        /// <param name="original">The original MediaClient.Facade. MediaFacadeInfo</param>
        public MediaFacadeInfo(MediaFacadeInfo original)
        {
            // With a null original, Name and FacadeType stay null, CreateType keeps its enum
            // default, and Data stays string.Empty.
            if (original == null)
            {
                // The object is returned partly initialized instead of throwing.
                return;
            }

            // Null strings in the source become string.Empty in the copy, so the copy never holds
            // null strings.
            this.Name = original.Name != null ? string.Copy(original.Name) : string.Empty;
            // FacadeType gets the same normalization even though outside this assembly it can only
            // be set through constructors.
            this.FacadeType = original.FacadeType != null ? string.Copy(original.FacadeType) : string.Empty;
            // This is a value copy of the enum.
            this.CreateType = original.CreateType;
            // As with the other strings, a null Data becomes string.Empty and a non-null one
            // becomes a distinct instance.
            this.Data = original.Data != null ? string.Copy(original.Data) : string.Empty;
            this.MediaFacadeType = original.MediaFacadeType;
            this.MediaFacadeName = original.MediaFacadeName ?? string.Empty;
            this.FallbackState = original.FallbackState;
        }

        /// <summary>
        /// Gets/sets the kind of media facade: the default one or a custom one.
        /// </summary>
        public MediaFacadeType MediaFacadeType { get; set; }

        /// <summary>
        /// Gets/sets the name of the media facade.
        /// </summary>
        public string MediaFacadeName { get; set; } = string.Empty;

        /// <summary>
        /// Gets/sets whether the client may fall back to another media facade.
        /// </summary>
        public MediaFacadeFallbackOption FallbackState { get; set; }

        /// <summary>
        /// Deep copy this object
        /// </summary>
        /// <returns>The new MediaClient.Facade.MediaFacadeInfo</returns>
        public MediaFacadeInfo DeepCopy()
        {
            // The result goes through the copy constructor's null-to-empty normalization of all
            // string properties.
            return new MediaFacadeInfo(this);
        }
    }
}
