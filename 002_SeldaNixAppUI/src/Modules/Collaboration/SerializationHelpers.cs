using SeldaNix.AppUI.DTOs.Collaboration;
using SeldaNix.AppUI.DTOs.ContentSharing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace SeldaNix.AppUI.Modules.Collaboration
{
  /// <summary>
  /// Serialization/Deserialization logic for the types that cross the JS-->Native or Native-->JS
  /// boundaries.
  /// </summary>
  public static class SerializationHelpers
  {
    /// <summary>
    /// Parses the JavaScript JSON object into an instance of <see cref="ShowControllerViewSettings"/>
    /// </summary>
    /// <param name="settings">Settings for displaying the Remote desktop controller view</param>
    /// <returns>an instance of <see cref="ShowControllerViewSettings"/></returns>
    /// <exception cref="InvalidOperationException">If the <paramref name="settings"/> could not be understood</exception>
    public static ShowControllerViewSettings ParseShowControllerViewSettings(JObject settings)
    {
      // Any failure, including deserializing a null body, is rethrown as
      // InvalidOperationException.
      try
      {
        // A missing settings object yields default settings instead of an error.
        if (settings == null)
        {
          // Defaults come from the parameterless constructor.
          return new ShowControllerViewSettings();
        }
        else
        {
          // Round-trips through a string so JsonConvert's default settings apply.
          return JsonConvert.DeserializeObject<ShowControllerViewSettings>(settings.ToString());
        }
      }
      catch (Exception ex)
      {
        // Wraps the original error as the inner exception.
        throw new InvalidOperationException("Invalid show controller view settings", ex);
      }
    }

    /// <summary>
    /// Parses the JavaScript JSON object into an instance of <see cref="UpdateControllerViewSettings"/>
    /// </summary>
    /// <param name="settings">Settings for displaying the Remote desktop controller view</param>
    /// <returns>an instance of <see cref="UpdateControllerViewSettings"/></returns>
    /// <exception cref="InvalidOperationException">If the <paramref name="settings"/> could not be understood</exception>
    public static UpdateControllerViewSettings ParseUpdateControllerViewSettings(JObject settings)
    {
      // Same contract as ParseShowControllerViewSettings.
      try
      {
        // Null input gives default update settings.
        if (settings == null)
        {
          // Defaults come from the parameterless constructor.
          return new UpdateControllerViewSettings();
        }
        else
        {
          // Deserialized with default serializer settings.
          return JsonConvert.DeserializeObject<UpdateControllerViewSettings>(settings.ToString());
        }
      }
      catch (Exception ex)
      {
        // The parse error is kept as the inner exception.
        throw new InvalidOperationException("Invalid update controller view settings", ex);
      }
    }

    /// <summary>
    /// Parses a JavaScript style JSON object into C# Defined
    /// object that will be used ('repackaged') to a C#-object that can be sent to Javascript). 
    /// 
    /// Since this method does NOT handle input validation, a default (empty) instance of the 
    /// generic type is returned if a valid input value is NOT passsed in.
    /// 
    /// </summary>
    /// <param name="jObject">JavaScript JSON object</param>
    /// <typeparam name="T">
    /// C# Type representation of the JavaScript object which has needs to be unpacked into.
    /// </typeparam>
    /// <returns>An instance of <typeparamref name="T"/>, based on the passed in value.</returns>
    public static T ParseSettings<T>(JObject jObject) where T: new()
    {
      // Unlike the two parsers above, this one never throws and swallows every parse error.
      try
      {
        // Skips deserializing when the input is null.
        if(jObject != null)
        {
          // JSON that deserializes to null, such as a null token, returns null here, not a new T.
          return JsonConvert.DeserializeObject<T>(jObject.ToString());
        }
      }
      catch (Exception)
      {
        /*
         * The semantics of function should be straighforward:
         *    - Create the objet and return it
         *    - Parsing failures/null reference isn't something to be handled.
         */
      }

      /*
       * This will either be an empty (default) object :
       *    - Case 1: Due to a parsing failure
       *    - Case 2: Due to a null reference
       */
      return new T();
    }
  }
}
