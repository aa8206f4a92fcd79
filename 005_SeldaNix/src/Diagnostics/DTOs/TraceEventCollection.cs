/*
 * Defines a serializable set of trace events that TraceEventLoggerManager.WriteAsync writes out,
 * one line per item. It derives from HashSet, so membership follows TraceEventData's equality.
 * TraceEventData overrides GetHashCode but not Equals, so events with the same Id share a bucket
 * but are still told apart by reference.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;


namespace SeldaNix.Diagnostics.DTOs
{
    /// <summary>
    /// The serializer needs two pieces to round-trip the set: the Serializable attribute and the
    /// private (info, context) constructor. The explicit GetObjectData simply forwards to HashSet's
    /// own.
    /// </summary>
    [Serializable]
    public sealed class TraceEventCollection : HashSet<TraceEventData>, ISerializable
    {
        #region Constructor & Destructor

        //------------------------------------------------------------------------------------------------
        //             Destructor & Constructor
        //------------------------------------------------------------------------------------------------
        public TraceEventCollection() { }

        /// <summary>
        /// Private because the serializer finds it by reflection. It hands info to HashSet, which
        /// rebuilds the elements once deserialization completes.
        /// </summary>
        private TraceEventCollection(SerializationInfo info, StreamingContext context)
            : base (info, context) { }

        #endregion

        #region Methods

        //------------------------------------------------------------------------------------------------
        //             Methods - [Private][ISerializable]
        //------------------------------------------------------------------------------------------------
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
            => this.GetObjectData(info, context);
        #endregion
    }
}
