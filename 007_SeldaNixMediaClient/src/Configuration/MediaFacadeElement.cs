using System.Configuration;

namespace SeldaNix.MediaClient.Configuration
{
	/// <summary>
	/// This component provides a key-value implementation of the MediaFacadeElement
	/// Used for creating a collection of media facades in the MediaFacadeElement
	/// A MediaFacadeElement represents a ConfigurationElement
	/// </summary>
	public class MediaFacadeElement : ConfigurationElement
	{
		/// <summary>
		/// DVF's name
		/// </summary>
		[ConfigurationProperty("name", DefaultValue="", IsKey=true, IsRequired=true)]
		public string Name
		{
			// Used as the collection key, so two elements with the same name cannot coexist.
			get => (string)this["name"];
			set => this["name"] = value;
		}

		/// <summary>
		/// DVF's assembly file
		/// </summary>
		[ConfigurationProperty("assemblyFile", DefaultValue="", IsKey=false, IsRequired=true)]
		public string AssemblyFile
		{
			get => (string)this["assemblyFile"];
			set => this["assemblyFile"] = value;
		}

		/// <summary>
		/// Whether or not this DVF should be loaded as a remote object
		/// </summary>
		[ConfigurationProperty("isRemoting", DefaultValue=false, IsKey=false, IsRequired=false)]
		public bool IsRemoting
		{
			// Defaults to false when the attribute is absent.
			get => (bool)this["isRemoting"];
			set => this["isRemoting"] = value;
		}

	}
}
