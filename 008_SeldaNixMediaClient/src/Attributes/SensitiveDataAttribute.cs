using System;

namespace SeldaNix.MediaClient.Attributes
{
    /// <summary>
    /// Attribute that indicates the field member contains sensitive data.  When MediaClient.ToTraceString method
    /// called, this indicates that the field needs to be replaced with ObfuscatedValue for the trace string.
    /// 
    /// This attribute allows MC callers to selectively obfuscate information, such as personal identifiable
    /// information in the clear over an insecure interface.
    /// </summary>
    [AttributeUsage(validOn: AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class SensitiveDataAttribute : Attribute
    {
        /// <summary>
        /// The value shown in place of the real field or property value. It may be of any type,
        /// including null.
        /// </summary>
        public object ObfuscatedValue { get; }

        public SensitiveDataAttribute(object obfuscatedValue)
        {
            ObfuscatedValue = obfuscatedValue;
        }
    }
}
