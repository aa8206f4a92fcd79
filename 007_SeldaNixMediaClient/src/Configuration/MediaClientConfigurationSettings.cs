using System.Collections.Generic;
using System.Linq;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Configuration
{
	/// <summary>
	/// This component provides the MediaClient's existing and/or custom ConfigurationSection as well as ConfigurationElements
	/// if they are available and not null in value.
	/// It is a wrapper around the MediaClientConfigurationSectionReader
	/// </summary>
	public static class MediaClientConfigurationSettings
	{
		/// <summary>
		/// Whether or not the MC should override defaults
		/// </summary>
		public static bool OverrideMediaFacade =>
			MediaClientConfigurationSectionReader.MediaClientConfigurationSection.OverrideMediaFacade;

		/// <summary>
		/// Name of the media facade used for overriding
		/// </summary>
		public static string MediaFacadeName =>
			MediaClientConfigurationSectionReader.MediaClientConfigurationSection.MediaFacadeName;

		/// <summary>
		/// Configured fallback option
		/// </summary>
		public static MediaFacadeFallbackOption MediaFacadeFallbackOption =>
			MediaClientConfigurationSectionReader.MediaClientConfigurationSection.MediaFacadeFallbackOption;

		/// <summary>
		/// Returns an instance of a media facade provider (converted from a media facade element which is defined by the user)
		/// </summary>
		/// <param name="name">The name of the media facade the user has defined</param>
		/// <returns>A media facade provider with the name and module information</returns>
		public static MediaFacadeProvider GetMediaFacade(string name)
		{
			// An unknown or blank name gives a null element, which Convert turns into a null
			// provider.
			var element = MediaClientConfigurationSectionReader.GetMediaFacadeElement(name);
			return MediaClientConfigurationSectionReader.Convert(element);
		}

		/// <summary>
		/// Converts the entire list of media facade elements to media facade providers
		/// </summary>
		/// <returns>A media facade provider set, otherwise known as a <see cref="HashSet{MediaFacadeProvider}"/></returns>
		public static MediaFacadeProviderSet GetMediaFacades()
		{
			// Rereads the configuration each call; elements that fail to convert are left out.
			var elements = MediaClientConfigurationSectionReader.MediaFacadeElements.ToList();

			var mediaFacadeSet = new MediaFacadeProviderSet();
			foreach (var mediaFacade in elements.Where(element => element != null).Select(MediaClientConfigurationSectionReader.Convert)
				.Where(mediaFacade => mediaFacade != null))
			{
				// Providers that the set treats as equal appear only once.
				mediaFacadeSet.Add(mediaFacade);
			}
			return mediaFacadeSet;
		}
	}
}
