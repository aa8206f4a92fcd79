using System;
using System.Configuration;

namespace SeldaNix.MediaClient.Configuration
{
	/// <summary>
	/// Collection for configuration elements of the MediaClientConfigurationSection
	/// Sometimes referred to as a child config section
	/// </summary>
	[ConfigurationCollection(typeof(MediaFacadeElement))]
	public class MediaFacadeElementCollection : ConfigurationElementCollection
	{
		/// <summary>
		/// Collection's type
		/// </summary>
		public override ConfigurationElementCollectionType CollectionType =>
			ConfigurationElementCollectionType.BasicMapAlternate;

		/// <summary>
		/// Name of the property which is relative to the config file
		/// </summary>
		internal const string PropertyName = "MediaFacade";

		/// <summary>
		/// Element name
		/// </summary>
		protected override string ElementName => PropertyName;

		/// <summary>
		/// Is it this element
		/// </summary>
		/// <param name="elementName">Element name</param>
		/// <returns>A boolean value indicating whether the element is a match or not</returns>
		protected override bool IsElementName(string elementName)
		{
			// Case-insensitive, so "mediafacade" and "MEDIAFACADE" tags are both read as elements.
			return !string.IsNullOrWhiteSpace(elementName) &&
			       elementName.Equals(PropertyName, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Indicates whether this collection is readonly
		/// </summary>
		/// <returns>False</returns>
		public override bool IsReadOnly()
		{
			return false;
		}

		/// <summary>
		/// Creates an element
		/// </summary>
		/// <returns>An instance of MediaFacadeElement</returns>
		protected override ConfigurationElement CreateNewElement()
		{
			return new MediaFacadeElement();
		}

		/// <summary>
		/// Get the element's key
		/// </summary>
		/// <param name="element">Configuration element, which is specified as MediaFacadeElement in this implementation</param>
		/// <returns>The element's name</returns>
		protected override object GetElementKey(ConfigurationElement element)
		{
			// The name is the key; adding an element whose name already exists replaces or
			// conflicts with the existing one per the base collection.
			return ((MediaFacadeElement)element).Name;
		}

		/// <summary>
		/// Get the element but cast it to a MediaFacadeElement
		/// </summary>
		public MediaFacadeElement this[int idx] => (MediaFacadeElement)BaseGet(idx);

		/// <summary>
		/// Add a MediaFacadeElement to this collection
		/// </summary>
		/// <param name="element">A MediaFacadeElement to add to the collection</param>
		public void Add(MediaFacadeElement element)
		{
			// Null elements are silently ignored instead of being passed to BaseAdd.
			if (element == null)
			{
				return;
			}

			BaseAdd(element);
		}
	}
}
