using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// CPUParameters contains CPU information such as physical CPUs, cores, frequency, etc.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class CPUParameters : IEquatable<CPUParameters>,
                                 ICopyable<CPUParameters>
    {
        /// <summary>
        /// The machine model name.
        /// </summary>
        public string MachineModel { get; set; }

        /// <summary>
        /// The CPU vendor.
        /// </summary>
        public string Vendor { get; set; }

        /// <summary>
        /// The processor family
        /// </summary>
        public int Family { get; set; }

        /// <summary>
        /// The processor model
        /// </summary>
        public int Model { get; set; }

        /// <summary>
        /// The stepping
        /// </summary>
        public int Stepping { get; set; }

        /// <summary>
        /// The number of virtual processors. For hyper-threading enabled processors, this will be 2 times the number of physical CPUs
        /// </summary>
        public int VCores { get; set; }

        /// <summary>
        /// The processor frequency in MHz
        /// </summary>
        public int Frequency { get; set; }

        /// <summary>
        /// The number of physical processors
        /// </summary>
        public int PhysicalCpus { get; set; }

        /// <summary>
        /// CPU constructor.
        /// </summary>
        public CPUParameters()
        {
        }

        /// <summary>
        /// CPU constructor.
        /// </summary>
        [JsonConstructor]
        public CPUParameters(string machineModel,
                             string vendor,
                             int family,
                             int model,
                             int stepping,
                             int vcores,
                             int frequency,
                             int physicalCpus)
        {
            // Values are stored exactly as given; null strings and zero or negative counts are not
            // replaced or checked.
            MachineModel = machineModel;
            Vendor = vendor;
            Family = family;
            Model = model;
            Stepping = stepping;
            VCores = vcores;
            Frequency = frequency;
            PhysicalCpus = physicalCpus;
        }

        /// <summary>
        /// Copy constructor. DO NOT DELETE!
        /// </summary>
        /// <param name="original">The original object to copy (may be null)</param>
        public CPUParameters(CPUParameters original)
        {
            // A null original leaves every field at its default: null strings and zeros.
            if (original == null) { return; }

            // Every field is a string or int, so copying them one by one is enough for an
            // independent copy.
            MachineModel = original.MachineModel;
            Vendor = original.Vendor;
            Family = original.Family;
            Model = original.Model;
            Stepping = original.Stepping;
            VCores = original.VCores;
            Frequency = original.Frequency;
            PhysicalCpus = original.PhysicalCpus;
        }

        /// <summary>
        /// Gets a deep copy of the specified message.
        /// </summary>
        /// <returns>The deep copy.</returns>
        public CPUParameters DeepCopy()
        {
            // The copy constructor copies all eight fields, so this copy is equal to the source.
            return new CPUParameters(this);
        }

        /// <summary>
        /// IEquatable interface
        /// Determines whether the specified <see cref="object"/> is equal to this instance.
        /// </summary>
        /// <param name="other">The other <see cref="object"/> to which to compare.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(CPUParameters other)
        {
            if (ReferenceEquals(other, null)) { return (false); }
            if (ReferenceEquals(this, other)) { return (true); }

            // String == compares by value and treats two nulls as equal, so null model or vendor
            // values still compare cleanly.
            return (other.MachineModel == MachineModel &&
                    other.Vendor == Vendor &&
                    other.Family == Family &&
                    other.Model == Model &&
                    other.Stepping == Stepping &&
                    other.VCores == VCores &&
                    other.Frequency == Frequency &&
                    other.PhysicalCpus == PhysicalCpus);
        }

        /// <summary>
        /// IEquatable interface
        /// Determines whether the specified <see cref="object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            return (Equals(obj as CPUParameters));
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // Unlike the other records, these strings may be null, so each one is guarded
                // before GetHashCode.
                int hashCode = (MachineModel != null ? MachineModel.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Vendor != null ? Vendor.GetHashCode() : 0);
                // Each step multiplies by 397 and XORs the next field; unchecked lets overflow
                // wrap silently.
                hashCode = (hashCode * 397) ^ Family;
                hashCode = (hashCode * 397) ^ Model;
                hashCode = (hashCode * 397) ^ Stepping;
                hashCode = (hashCode * 397) ^ VCores;
                hashCode = (hashCode * 397) ^ Frequency;
                hashCode = (hashCode * 397) ^ PhysicalCpus;
                // All eight fields compared in Equals also feed the hash, so equal instances
                // always hash alike.
                return (hashCode);
            }
        }

        public static bool operator ==(CPUParameters left, CPUParameters right)
        {
            if (ReferenceEquals(left, right)) { return true; }
            // A null left with a non-null right is false; two nulls were caught by the reference
            // check.
            return (!ReferenceEquals(left, null) && (left.Equals(right)));
        }

        public static bool operator !=(CPUParameters left, CPUParameters right)
        {
            return (!(left == right));
        }
    }
}
