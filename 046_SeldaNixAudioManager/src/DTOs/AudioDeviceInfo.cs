/*
 * Holds the details of one audio device as a JSON-mapped object with value equality, copying and a
 * readable string form. Equality compares every property and treats the role set as unordered,
 * while the hash mixes only Id and DeviceType, so equal instances always hash alike. The copy
 * constructor and DeepCopy both turn null strings into String.Empty and give the copy its own role
 * set, whereas ShallowCopy shares that set with the source. Serializing replaces a null role set
 * with an empty one on the instance itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace SeldaNix.AudioManager.DTOs {

	/// <summary>
	/// Request/response DTO for reporting audio device details.
	/// </summary>
	[Serializable]
	public sealed class AudioDeviceInfo: IEquatable<AudioDeviceInfo> {

		#region public props

		/// <summary>
		/// Device identitifer.
		/// </summary>
		[JsonProperty("id")]
		public String Id {
			get;
			set;
		}

		/// <summary>
		/// Device hardware Id.
		/// </summary>
		[JsonProperty("hardwareId")]
		public String HardwareId {
			get;
			set;
		}

		/// <summary>
		/// Device GUID.
		/// </summary>
		[JsonProperty("guid")]
		public Guid Guid {
			get;
			set;
		}

		/// <summary>
		/// Device name.
		/// </summary>
		[JsonProperty("fullName")]
		public String FullName {
			get;
			set;
		}

		/// <summary>
		/// Device abreviated name.
		/// </summary>
		[JsonProperty("shortName")]
		public String ShortName {
			get;
			set;
		}

		/// <summary>
		/// Device description.
		/// </summary>
		[JsonProperty("description")]
		public String Description {
			get;
			set;
		}

		/// <summary>
		/// Audio Device Type.
		/// </summary>
		[JsonProperty("deviceType")]
		[DefaultValue (AudioDeviceType.None)]
		public AudioDeviceType DeviceType {
			get;
			set;
		}

		/// <summary>
		/// Audio Device State.
		/// </summary>
		[JsonProperty("deviceState")]
		[DefaultValue (AudioDeviceStates.None)]
		public AudioDeviceStates DeviceStates {
			get;
			set;
		}

		/// <summary>
		/// Audio Device Category.
		/// </summary>
		[JsonProperty("deviceCategory")]
		[DefaultValue (AudioDeviceCategory.None)]
		public AudioDeviceCategory DeviceCategory {
			get;
			set;
		}

		/// <summary>
		/// Audio Device Physical attribute.
		/// </summary>
		[JsonProperty("physicalAttribute")]
		public AudioDevicePhysicalAttribute PhysicalAttribute {
			get;
			set;
		}

		/// <summary>
		/// Audio Device SubType (ie, headset, headphone, etc).
		/// </summary>
		[JsonProperty("jackSubType")]
		public String JackSubType {
			get;
			set;
		}

		/// <summary>
		/// Device roles.
		/// </summary>
		[JsonProperty (PropertyName = "deviceRoleCollection", DefaultValueHandling = DefaultValueHandling.Populate)]
		public HashSet<AudioDeviceRole> DeviceRoleCollection {
			get;
			set;
		}
		#endregion //public props

		#region ctors/dtors

		/// <summary>
		/// Deserialization
		/// </summary>
		public AudioDeviceInfo () {
		}

		/// <summary>
		/// Copy ctor.
		/// </summary>
		/// <param name="source">Source for copy.</param>
		public AudioDeviceInfo (AudioDeviceInfo source) {
			// A null source leaves every property at its default, so this acts like the
			// parameterless constructor.
			DeepCopy (source);
		}
		#endregion //ctors/dtors

		#region operators

		public bool Equals (AudioDeviceInfo other) {

			if ((object)other == null)
				return false;
			if (ReferenceEquals (this, other))
				return true;
			return other.GetType () == GetType () && IsEqual (other);
		}

		public static bool operator == (AudioDeviceInfo left, AudioDeviceInfo right) {
			// Returns true when both operands are null or are the same instance. After that, a
			// null left with a non-null right gives false, and a null right is rejected inside
			// Equals.
			if (ReferenceEquals (left, right))
				return true;
			return (object)left != null && left.Equals (right);
		}

		public static bool operator != (AudioDeviceInfo left, AudioDeviceInfo right) {
			return !(left == right);
		}
		#endregion //operators

		#region public methods

		public override bool Equals (Object obj) {

			if (obj == null)
				return false;
			if (ReferenceEquals (this, obj))
				return true;
			// An object of any other type, such as a ShortAudioDeviceInfo with the same Id,
			// compares unequal.
			return obj.GetType () == GetType () && IsEqual ((AudioDeviceInfo)obj);
		}

		public override int GetHashCode () {
			// A null Id and an empty Id both contribute 0, so they hash alike even though IsEqual
			// tells them apart. Leaving the other properties out of the hash only makes collisions
			// more likely, since equal instances still share Id and DeviceType.
			var hash = (64817 * 397) ^ (!String.IsNullOrEmpty (Id) ? Id.GetHashCode () : 0);
			return hash * 397 ^ DeviceType.GetHashCode ();
		}

		public override String ToString () {
			// Falls back from FullName to Id to the Guid. Only when all three are empty or
			// Guid.Empty does it return the type name from Object.ToString.
			if (!String.IsNullOrEmpty (FullName))
				return FullName;
			if (!String.IsNullOrEmpty (Id))
				return Id;
			if (Guid != Guid.Empty)
				return Guid.ToString ();
			return base.ToString ();
		}

		public AudioDeviceInfo ShallowCopy () {
			// The copy shares the same role HashSet, so adding or removing roles on either
			// instance shows in both.
			return (AudioDeviceInfo)MemberwiseClone ();
		}

		public AudioDeviceInfo DeepCopy () {

			// MemberwiseClone copies every field first. The assignments below then replace the
			// strings and give the copy a new HashSet holding the same elements.
			var home = (AudioDeviceInfo)MemberwiseClone ();
			// Null strings become String.Empty here, so a copy of an instance with null strings
			// does not compare equal to its source. A null role set stays null.
			home.Id = (Id != null ? String.Copy (Id) : String.Empty);
			home.HardwareId = (HardwareId != null ? String.Copy (HardwareId) : String.Empty);
			home.Guid = Guid;
			home.FullName = (FullName != null ? String.Copy (FullName) : String.Empty);
			home.ShortName = (ShortName != null ? String.Copy (ShortName) : String.Empty);
			home.Description = ((Description != null) ? String.Copy (Description) : String.Empty);
			home.DeviceType = DeviceType;
			home.DeviceStates = DeviceStates;
			home.DeviceCategory = DeviceCategory;
			home.DeviceRoleCollection = (DeviceRoleCollection != null ? new HashSet<AudioDeviceRole> (DeviceRoleCollection) : null);
			home.PhysicalAttribute = PhysicalAttribute;
			home.JackSubType = (JackSubType != null ? String.Copy (JackSubType) : String.Empty);
			return home;
		}
		#endregion //public methods

		#region Serialization methods

		[OnSerializing]
		void OnSerializingMethod (StreamingContext context) {

			// Runs before serialization, so the output carries a role array instead of null. The
			// instance keeps the new empty set afterwards, and because IsEqual treats a null set
			// and an empty set as different, an instance that was equal to another may then
			// compare unequal.
			if (DeviceRoleCollection == null)
				DeviceRoleCollection = new HashSet<AudioDeviceRole> ();
		}
		#endregion //Serialization methods

		#region private methods

		bool IsEqual (AudioDeviceInfo other) {

			if (other == null)
				return false;
			// Two null sets count as equal and exactly one null set as unequal. Two present sets
			// are compared with SetEquals, which ignores order, so {A, B} equals {B, A}.
			if (DeviceRoleCollection == null && other.DeviceRoleCollection != null)
				return false;
			if (DeviceRoleCollection != null && other.DeviceRoleCollection == null)
				return false;
			if (DeviceRoleCollection != null && other.DeviceRoleCollection != null && !DeviceRoleCollection.SetEquals (other.DeviceRoleCollection))
				return false;
			// Strings compare with ==, which is ordinal and case-sensitive, so "Mic" and "mic"
			// differ, as do null and empty.
			return Id == other.Id &&
				HardwareId == other.HardwareId &&
				Guid == other.Guid &&
				FullName == other.FullName &&
				ShortName == other.ShortName &&
				Description == other.Description &&
				DeviceType == other.DeviceType &&
				DeviceStates == other.DeviceStates &&
				DeviceCategory == other.DeviceCategory &&
				PhysicalAttribute == other.PhysicalAttribute &&
				JackSubType == other.JackSubType;
		}

		void DeepCopy (AudioDeviceInfo source) {

			if (source == null)
				return;
			Id = (source.Id != null ? String.Copy (source.Id) : String.Empty);
			HardwareId = (source.HardwareId != null ? String.Copy (source.HardwareId) : String.Empty);
			Guid = source.Guid;
			FullName = (source.FullName != null ? String.Copy (source.FullName) : String.Empty);
			ShortName = (source.ShortName != null ? String.Copy (source.ShortName) : String.Empty);
			Description = ((source.Description != null) ? String.Copy (source.Description) : String.Empty);
			DeviceType = source.DeviceType;
			DeviceStates = source.DeviceStates;
			DeviceCategory = source.DeviceCategory;
			DeviceRoleCollection = (source.DeviceRoleCollection != null ? new HashSet<AudioDeviceRole> (source.DeviceRoleCollection) : null);
			PhysicalAttribute = source.PhysicalAttribute;
			JackSubType = (source.JackSubType != null ? String.Copy (source.JackSubType) : String.Empty);
		}
		#endregion //private methods
	}
}
