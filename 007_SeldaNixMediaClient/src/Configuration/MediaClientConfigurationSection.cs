using System.Configuration;
using System.Reflection;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Configuration
{
	/// <summary>
	/// This component provides the FO/RO (entire MediaClient) configuration section
	/// It is a ConfigurationSection with a CollectionProperty of MediaFacadeELements (see MediaFacadeElementCollection)
	/// </summary>
	public class MediaClientConfigurationSection : ConfigurationSection
	{
		/// <summary>
		/// Path of the assembly whose configuration is opened
		/// </summary>
		private static string assemblyPath;

		/// <summary>
		/// Section opened from the assembly's configuration
		/// </summary>
		private static MediaClientConfigurationSection instance;

		/// <summary>
		/// Singleton instance
		/// </summary>
		public static MediaClientConfigurationSection Default { get; } = new MediaClientConfigurationSection();

		/// <summary>
		/// Whether the media facade should be overriden by the user
		/// </summary>
		[ConfigurationProperty("OverrideMediaFacade")]
		public bool OverrideMediaFacade
		{
			get => (bool) this["OverrideMediaFacade"];
			set => this["OverrideMediaFacade"] = value;
		}

		/// <summary>
		/// Media facade name configured by the user
		/// </summary>
		[ConfigurationProperty("MediaFacadeName")]
		public string MediaFacadeName
		{
			// A missing attribute reads as an empty string, never null.
			get => (string)this["MediaFacadeName"] ?? string.Empty;
			set => this["MediaFacadeName"] = value;
		}

		/// <summary>
		/// Media facade fallback option configured by the user
		/// </summary>
		[ConfigurationProperty("MediaFacadeFallbackOption")]
		public MediaFacadeFallbackOption MediaFacadeFallbackOption
		{
			get => (MediaFacadeFallbackOption)this["MediaFacadeFallbackOption"];
			// Stored as the enum value, which the getter casts straight
			// back to the enum type.
			set => this["MediaFacadeFallbackOption"] = value;
		}

		/// <summary>
		/// Collection of media facades known by the MC, of which each has a name. 
		/// Media facades are mapped to instances of MediaFacadeElement
		/// </summary>
		[ConfigurationProperty("MediaFacades")]
		public MediaFacadeElementCollection MediaFacadeElements
		{
			get => (MediaFacadeElementCollection) this["MediaFacades"];
			set => this["MediaFacades"] = value;
		}

		/// <summary>
		/// Opens the entry assembly's configuration
		/// </summary>
		/// <returns>A MediaClientConfigurationSection which is a ConfigurationSection with a Collection of MediaFacadeElement (see MediaFacadeElementCollection)</returns>
		public static MediaClientConfigurationSection Open()
		{
			// Can be null when the process was not started from a managed executable, hence the
			// explicit exception below.
			var assembly = Assembly.GetEntryAssembly();
			if (assembly == null) 
			{
				throw new System.InvalidOperationException("Failed to get entry assembly!");
			}

			return Open(assembly.Location);
		}

		/// <summary>
		/// Opens the assembly's configuration from the specified path
		/// and adds the section to it if it is not there yet.
		/// </summary>
		/// <param name="path">The Path (a string) where the config file is located or will be located</param>
		/// <returns>A MediaClientConfigurationSection which is a ConfigurationSection with a Collection of MediaFacadeElement (see MediaFacadeElementCollection)</returns>
		public static MediaClientConfigurationSection Open(string path)
		{
			// Blank paths return null rather than throwing, so callers must check the result.
			if (string.IsNullOrWhiteSpace(path)) 
			{
				return null;
			}

			// The first successful call fixes the instance and assemblyPath; later calls return
			// that instance and ignore their path argument.
			if (instance == null) 
			{
				// Example: "App.exe.config" has 7 characters of ".config" removed, giving
				// "App.exe".
				if (path.EndsWith(".config", System.StringComparison.OrdinalIgnoreCase)) 
				{
					// The configuration manager expects the path of the executable, not of its config file.
					assemblyPath = path.Remove(path.Length -7); // Remove ".config"
				}
				else 
				{
					assemblyPath = path;
				}


				var configSource = ConfigurationManager.OpenExeConfiguration(assemblyPath);
				// A missing section is created and written back so the file contains it from then
				// on.
				if (configSource.Sections["MediaClient"] == null) 
				{
					// Nominal case with fresh install
					instance = new MediaClientConfigurationSection();
					configSource.Sections.Add("MediaClient", instance);
					configSource.Save(ConfigurationSaveMode.Modified);
				}
				else 
				{
					// Possible with user with updated version, need to cast the ConfigurationSection as a MediaClientConfigurationSection
					instance = (MediaClientConfigurationSection)configSource.Sections["MediaClient"];
				}
			}

			// Static fields are not locked, so two first calls on different threads may each open
			// and save the file.
			return instance;
		}

		/// <summary>
		/// Saves this MediaClientConfigurationSection's MediaFacadeElements to the opened assembly's configuration
		/// </summary>
		public void Save()
		{
			// Depends on assemblyPath set by Open(path); reopens the file so the save goes to the
			// on-disk section, not this instance.
			var configSource = ConfigurationManager.OpenExeConfiguration(assemblyPath);
			var mcSection = (MediaClientConfigurationSection)configSource.Sections["MediaClient"];
			// Only the facade list is copied across; the override flag, name and fallback option
			// of this instance are not saved by this method.
			mcSection.MediaFacadeElements = MediaFacadeElements;
			// Full mode writes every property, including ones still at their defaults.
			configSource.Save(ConfigurationSaveMode.Full);
		}
	}
}
