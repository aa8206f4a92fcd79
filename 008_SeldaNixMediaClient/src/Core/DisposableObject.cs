/*
 * Gives a disposable object a numeric ID, a name and an optional data payload, on top of the
 * disposal state it inherits from Disposable. Every constructor funnels into the three-argument
 * one, which checks the ID and fills in defaults. The constructors that take no ID draw one from
 * ObjectIDGenerator's default counter, so each such object gets the next number in one
 * process-wide sequence. The properties have protected setters, so subclasses can change them
 * after construction.
 */
using System;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Core
{
    /// <summary>
    /// Wrapper for Disposable .NET IDisposable object with MediaClient extensions.
    /// </summary>
    public class DisposableObject : Disposable, IDisposableObject
    {
        #region Constructors

        protected DisposableObject() :
            this(objectId: ObjectIDGenerator.GetNext(), objectName: string.Empty, objectData: null)
        {
        }

        protected DisposableObject(uint objectId) :
            this(objectId: objectId, objectName: string.Empty, objectData: null)
        {
        }

        protected DisposableObject(string objectName) :
            this(objectId: ObjectIDGenerator.GetNext(), objectName: objectName, objectData: null)
        {
        }

        protected DisposableObject(uint objectId, string objectName) :
            this(objectId: objectId, objectName: objectName, objectData: null)
        {
        }

        /// <summary>
        /// Because objectId is a uint, this check only rejects 0. A null or empty name is replaced
        /// by the ID's text, so ID 42 with no name gets ObjectName "42".
        /// </summary>
        protected DisposableObject(uint objectId, string objectName, object objectData)
        {
            if (objectId <= 0)
            {
                throw new ArgumentOutOfRangeException(paramName: "objectId", message: "Object ID is invalid");
            }

            ObjectId = objectId;
            ObjectName = string.IsNullOrEmpty(objectName) ? ObjectId.ToString() : objectName;
            ObjectData = objectData;
        }
        #endregion Constructors

        #region Public properties

        /// <summary>
        /// Object ID
        /// </summary>
        public uint ObjectId { get; protected set; }

        /// <summary>
        /// Object name, defaults to Object ID string.
        /// </summary>
        public string ObjectName { get; protected set; }

        /// <summary>
        /// Additional data of the object.
        /// </summary>
        public object ObjectData { get; protected set; }

        #endregion Public properties

        #region Public methods

        public override string ToString()
        {
            // A whitespace-only name such as " " gets past the constructor, so in that case this
            // fallback shows the ID.
            return string.IsNullOrWhiteSpace(ObjectName)
                ? ObjectId.ToString()
                : ObjectName;
        }
        #endregion Public methods
    }
}
