namespace WelvoNor.DTOs
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// The result of an operation
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]    
    public enum VideoBindingResult
    {
        /// <summary>
        /// None is an unset field's default; JSON carries camel-case names such as "retry".
        /// </summary>
        None=0,
        Success=1,
        Retry=2,
        Failed=3
    }
}
