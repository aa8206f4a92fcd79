using System;

namespace SeldaNix.MediaClient.DTOs.Rdc
{
    /// <summary>
    /// Single KeyboardCollaborationObject which encapsulates updates when user press one key (Ctrl etc).
    /// RDC engine can internally club updates based on parameters like buffered interval, key up/down etc.
    /// RDC engine will raise interval for client after buffered time/number of updates and if it is host then SDK can have call back based on 
    /// application for interval and application can accordingly report updates to engine. engine internally buffer updates based on these criterias and 
    /// then ships one single CollaborationObject which includes all keyboard updates that were recorded in the last buffered interval. This class is not exposed out side of meeting media collaboration layer.
    /// Notes- For rdc media In case of host media any combination of keys pressed will be enqueued as one key and if combination is modifier keys then 
    /// second key will be normalled . Currently for host key objects will be encapsulated as CollaborationEventType. ReceiveReleaseModifiers followed by keydown
    /// and then CollaborationEventType. ReceiveReleaseModifiers followed by key up.
    /// </summary>
    public class KeyboardCollaborationObject : CollaborationObject
    {
        /// <summary>
        /// Keyboard key value.
        /// </summary>
        public Keys Key { get; }

        /// <summary>
        /// Keyboard action type.
        /// </summary>
        public KeyActionType ActionType { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="KeyboardCollaborationObject"/> class.
        /// </summary>
        /// <param name="key">Keyboard key value.</param>
        /// <param name="actionType">Keyboard action type.</param>
        public KeyboardCollaborationObject(Keys key, KeyActionType actionType)
        {
            // Key and ActionType have no setters and are fixed here, so a key press and its
            // release are two separate objects. Any value of Keys and KeyActionType is accepted,
            // including undeclared ones cast from integers, because neither is checked against its
            // enum. Callers that build many of these for one buffered interval should create one
            // per action and keep them in order, because there is no field for the sequence.
            Key = key;
            ActionType = actionType;
        }

    }
}
