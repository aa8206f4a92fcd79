namespace SeldaNix.Common.UI.Services
{
	/// <summary>
	/// Holds the one instance of a service that the UI's windows share, e.g.
	/// <c>ServiceLocator&lt;IContentShareWindowExclusionService&gt;.Instance</c>; the application
	/// registers it at start.
	/// </summary>
	public static class ServiceLocator<T> where T : class
	{
		public static T Instance { get; set; }
	}
}
