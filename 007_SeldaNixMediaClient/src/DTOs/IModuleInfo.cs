namespace SeldaNix.MediaClient.DTOs
{
   /// <summary>
   /// Describes one loaded module by name, type and reference, with its load progress.
   /// </summary>
   public interface IModuleInfo
   {
      string ModuleName { get; set; }

      string ModuleType { get; set; }

      string ModuleReference { get; set; }

      ModuleState ModuleState { get; set; }

   }
   /// <summary>
   /// Values are explicit, so they stay fixed even if members are reordered.
   /// </summary>
   public enum ModuleState
   {
      /// <summary>
      /// The MediaClient module is not loaded
      /// </summary>
      NotLoaded = 0,
      /// <summary>
      /// The MediaClient module is loading
      /// </summary>
      Loading = 1,
      /// <summary>
      /// The MediaClient module is loaded
      /// </summary>
      Loaded = 2,
   };
}
