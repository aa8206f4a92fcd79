/*
 * Uses the same identity scheme as the disposable variant but has no disposal: a numeric ID, a
 * display name and a data payload. Constructors without an ID take the next value from
 * ObjectIDGenerator's shared default counter, and all of them chain to the three-argument
 * constructor. The ID and name are fixed once the object is built, while any caller can replace
 * ObjectData.
 */
using System;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Core
{
    /// <summary>
    /// Wrapper for Disposable .NET IDisposable object with MediaClient extensions.
    /// </summary>
    public class ObjectBase : IObjectBase
    {
        #region Constructors

        protected ObjectBase() :
            this(objectId: ObjectIDGenerator.GetNext(), objectName: string.Empty, objectData: null)
        {
        }

        protected ObjectBase(uint objectId) :
            this(objectId: objectId, objectName: string.Empty, objectData: null)
        {
        }

        protected ObjectBase(string objectName) :
            this(objectId: ObjectIDGenerator.GetNext(), objectName: objectName, objectData: null)
        {
        }

        protected ObjectBase(uint objectId, string objectName) :
            this(objectId: objectId, objectName: objectName, objectData: null)
        {
        }

        protected ObjectBase(uint objectId, string objectName, object objectData)
        {
            // With a uint ID only 0 fails this test, and it throws before any property is set.
            if (objectId <= 0)
            {
                throw new ArgumentOutOfRangeException(paramName: "objectId", message: "Object ID is invalid");
            }

            ObjectId = objectId;
            // A null or empty name falls back to the ID's decimal text, so ID 7 gives "7".
            ObjectName = string.IsNullOrEmpty(objectName) ? ObjectId.ToString() : objectName;
            ObjectData = objectData;
        }
        #endregion Constructors

        #region Public properties

        /// <summary>
        /// Object ID
        /// </summary>
        public uint ObjectId { get; }

        /// <summary>
        /// Object name, defaults to Object ID string.
        /// </summary>
        public string ObjectName { get; }
        /// <summary>
        /// Additional data of the object.
        /// </summary>
        public object ObjectData { get; set; }
        #endregion Public properties

        #region Public methods

        public override string ToString()
        {
            // The constructor keeps a whitespace-only name, so this branch shows the ID in its
            // place.
            return string.IsNullOrWhiteSpace(ObjectName)
                ? ObjectId.ToString()
                : ObjectName;
        }
        #endregion Public methods
    }
}
