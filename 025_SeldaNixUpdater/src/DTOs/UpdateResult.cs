/*
 * Reports whether an update was applied and to which version, with chained constructors defaulting
 * to not updated and an empty version.
 */
using System;

namespace SeldaNix.Updater.DTOs
{
  [Serializable]
  public sealed class UpdateResult
  {
    /// <summary>
    /// The parameterless form lets serializers create an instance before they fill in the
    /// properties.
    /// </summary>
    public UpdateResult() : this(false, string.Empty)
    {
    }

    public UpdateResult(bool isUpdated) : this(isUpdated, string.Empty)
    {
    }

    public UpdateResult(bool isUpdated, string version)
    {
      IsUpdated = isUpdated;
      Version = version;
    }
    
    public bool IsUpdated { get; set; }

    public string Version { get; set; }
  }
}
