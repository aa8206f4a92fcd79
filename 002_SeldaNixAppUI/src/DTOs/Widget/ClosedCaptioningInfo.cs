namespace SeldaNix.AppUI.DTOs.Widget
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Caption state sent to the web layer, with camel-case JSON names.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class ClosedCaptioningInfo : IEquatable<ClosedCaptioningInfo>
    {
        public string ClosedCaptionsText { get; set; }

        /// <summary>
        /// Populate fills in 16 when "fontSize" is missing from incoming JSON. A new C# instance
        /// still starts at 0, because DefaultValue does not set the property.
        /// </summary>
        [DefaultValue(16)]
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public double FontSize { get; set; }

        /// <summary>
        /// A missing "closedCaptionsOn" becomes true on deserialization, but a new C# instance
        /// starts at false.
        /// </summary>
        [DefaultValue(true)]
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public bool ClosedCaptionsOn { get; set; }

        #region IEquatable Support

        /// <summary>
        /// Allows objects to tell if they are equal to each other based on some criteria
        /// </summary>
        /// <param name="other">other object to compare to</param>
        /// <returns>status of the comparison</returns>
        public bool Equals(ClosedCaptioningInfo other)
        {
            // A null argument is never equal, so Equals(null) returns false without reading any
            // field.
            if (other == null)
            {
                return false;
            }

            // The exact runtime types must match before the fields are compared.
            return ReferenceEquals(this, other) || other.GetType() == GetType() && IsEqual(other);
        }

        /// <summary>
        /// Allows objects to tell if they are equal to each other based on some criteria
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // The cast is safe because the types were checked first.
            return ReferenceEquals(this, obj) || obj.GetType() == GetType() && IsEqual((ClosedCaptioningInfo)obj);
        }

        /// <summary>
        /// Returns a unique identifier for the given instance of the object
        /// Important: If the equal method is overridden than this has to be overridden too as
        /// they are important in maintaining the contracts of certain C# collections
        /// to have unique objects for the keys. Especially hashtable and dictionary. 
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // 64584 is the seed. Each field multiplies the running value by 317 and XORs in
                // that field's hash. unchecked lets the product wrap around instead of throwing.
                var hashCode = 64584;
                // A null caption text adds 0, so null text does not throw.
                hashCode = (hashCode * 317) ^ (ClosedCaptionsText != null ? ClosedCaptionsText.GetHashCode() : 0);
                hashCode = (hashCode * 317) ^ FontSize.GetHashCode();
                hashCode = (hashCode * 317) ^ ClosedCaptionsOn.GetHashCode();
                return hashCode;
            }
        }
        #endregion

        /// <summary>
        /// The text is meant for logs; it does not round-trip.
        /// </summary>
        public override string ToString()
        {
            return $"[ClosedCaptionsText={ClosedCaptionsText}, FontSize={FontSize}]{Environment.NewLine}, ClosedCaptionsOn={ClosedCaptionsOn}]{Environment.NewLine}";
        }

        /// <summary>
        /// All three fields are immutable strings or values, so this copy has no shared mutable
        /// state.
        /// </summary>
        public ClosedCaptioningInfo ShallowCopy()
        {
            return (ClosedCaptioningInfo)MemberwiseClone();
        }

        /// <summary>
        /// The reassignments copy the same values MemberwiseClone already copied, so the result
        /// matches ShallowCopy.
        /// </summary>
        public ClosedCaptioningInfo DeepCopy()
        {
            ClosedCaptioningInfo clone = (ClosedCaptioningInfo)MemberwiseClone();
            clone.ClosedCaptionsText = ClosedCaptionsText;
            clone.FontSize = FontSize;
            clone.ClosedCaptionsOn = ClosedCaptionsOn;
            return clone;
        }

        #region IEquatable helpers


        /// <summary>
        /// FontSize is compared with double ==, so equality requires the exact same value.
        /// </summary>
        private bool IsEqual(ClosedCaptioningInfo other)
        {
            return
               ClosedCaptionsText == other.ClosedCaptionsText &&
               FontSize == other.FontSize
               && ClosedCaptionsOn == other.ClosedCaptionsOn;
        }
        #endregion
    }
}
