using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Configuration
{
	/// <summary>
	/// This component provides access to the static instance of MediaClientConfigurationSection
	/// It also provides an easy interface to access media facade elements by name or all, while handling property names
	/// In addition it provides a convenient method to convert a facade element into a media facade provider
	/// </summary>
	public static class MediaClientConfigurationSectionReader
	{
		/// <summary>
		/// Name of the MediaClient's ConfigurationSection
		/// </summary>
		const string SectionName = "MediaClient";

		/// <summary>
		/// Static instance of the MediaClientConfigurationSection (ConfigurationSection with a property of a Collection of MediaFacadeElement)
		/// </summary>
		public static MediaClientConfigurationSection MediaClientConfigurationSection =>
			(MediaClientConfigurationSection) ConfigurationManager.GetSection(SectionName) ??
			new MediaClientConfigurationSection();

		/// <summary>
		/// Static instance of the media facade element collection
		/// </summary>
		public static MediaFacadeElementCollection MediaFacadeElementCollection =>
			MediaClientConfigurationSection?.MediaFacadeElements ?? new MediaFacadeElementCollection();

		/// <summary>
		/// Extends the configuration elements by skipping null configuration elements and casts them to MediaFacadeElements
		/// </summary>
		public static IEnumerable<MediaFacadeElement> MediaFacadeElements =>
			MediaFacadeElementCollection.Cast<MediaFacadeElement>().Where(element => element != null);

		/// <summary>
		/// Retrieves, if exists, the media facade element with the given name
		/// </summary>
		/// <param name="name">Name of the MediaFacadeElement</param>
		/// <returns>The matching element, otherwise null</returns>
		public static MediaFacadeElement GetMediaFacadeElement(string name)
		{
			// Blank names never match, since elements with blank names are skipped below.
			if (string.IsNullOrWhiteSpace(name))
			{
				return null;
			}

			// Returns the first element whose name matches, ignoring case.
			foreach (MediaFacadeElement element in MediaFacadeElementCollection)
			{
				if (element == null || string.IsNullOrWhiteSpace(element.Name))
				{
					continue;
				}

				if (string.Compare(element.Name, name, System.StringComparison.OrdinalIgnoreCase) == 0)
				{
					return element;
				}
			}

			return null;
		}

		/// <summary>
		/// Converts the specified media facade element to a media facade provider.
		/// This is for communicating with existing components in the MC which rely on the media facade provider to provide/identify the media facade
		/// </summary>
		/// <param name="element">The media facade element defined by the user</param>
		/// <returns>An media facade provider with the name and module info required to identify a media facade module</returns>
		public static MediaFacadeProvider Convert(MediaFacadeElement element)
		{
			if (element == null)
			{
				return null;
			}

			// The assembly file is passed for both of the last two arguments.
			var moduleInfo = new ModuleInfo(element.Name, element.AssemblyFile, element.AssemblyFile);

			return new MediaFacadeProvider(element.Name, moduleInfo);
		}
	}
}
