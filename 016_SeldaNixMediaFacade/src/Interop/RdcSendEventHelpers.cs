/*
 * Turns single input actions (mouse buttons, moves, drags, scrolls, keys) and clipboard upload
 * status values into ClientRdcEventInterop structs, the element type of the array that
 * MediaClientRdcApi.SendEvent forwards with a count to the native RALSATIX_RdcSendEvent call.
 * Every helper follows the same pattern: it stores the RdcEventType value as an int in Type and
 * fills exactly one member of Union that fits that type. The helpers keep no state, check no
 * ranges and can be called in any order; callers gather their results into an array before
 * sending.
 */
namespace SeldaNix.MediaFacade.Interop
{
    using global::System;

    /// <summary>
    /// Stateless factory methods. The Type tag and the Union member chosen must stay paired as
    /// written here, because each event kind carries only the payload fields it sets.
    /// </summary>
    internal static class RdcSendEventHelpers
    {
        /// <summary>
        /// Get ClientRdcEventInterop for Mouse Key Down.
        /// </summary>
        /// <param name="mousePressButtonNumber">Mouse press button number.</param>
        /// <param name="posX">Pos X.</param>
        /// <param name="posY">Pos Y.</param>
        /// <returns>ClientRdcEventInterop</returns>
        internal static MediaClientInteropTypes.ClientRdcEventInterop CreateMouseKeyDown(ushort mousePressButtonNumber, ushort posX, ushort posY)
        {
            // MouseKeyDown goes in the shared MouseKeyOrDrag payload with the button number and
            // position. Both coordinates are ushort, so positions lie between 0 and 65535 and
            // negative values cannot be passed without a cast by the caller.
            return new MediaClientInteropTypes.ClientRdcEventInterop
            {
                Type = (int)MediaClientInteropTypes.RdcEventType.MouseKeyDown,
                Union = new MediaClientInteropTypes.Union
                {
                    MouseKeyOrDrag = new MediaClientInteropTypes.MouseKeyOrDrag
                    {
                        MousePressButtonNumber = mousePressButtonNumber,
                        PosX = posX,
                        PosY = posY
                    }
                }
            };
        }

        /// <summary>
        /// Get ClientRdcEventInterop for Mouse Key Up.
        /// </summary>
        /// <param name="mousePressButtonNumber">Mouse press button number.</param>
        /// <param name="posX">Pos X.</param>
        /// <param name="posY">Pos Y.</param>
        /// <returns>ClientRdcEventInterop</returns>
        internal static MediaClientInteropTypes.ClientRdcEventInterop CreateMouseKeyUp(ushort mousePressButtonNumber, ushort posX, ushort posY)
        {
            // Same payload shape as CreateMouseKeyDown; only the Type tag differs. A key-up event
            // is therefore told apart from a key-down event by Type alone, not by its fields.
            return new MediaClientInteropTypes.ClientRdcEventInterop
            {
                Type = (int)MediaClientInteropTypes.RdcEventType.MouseKeyUp,
                Union = new MediaClientInteropTypes.Union
                {
                    MouseKeyOrDrag = new MediaClientInteropTypes.MouseKeyOrDrag
                    {
                        MousePressButtonNumber = mousePressButtonNumber,
                        PosX = posX,
                        PosY = posY
                    }
                }
            };
        }

        /// <summary>
        /// Get ClientRdcEventInterop for Mouse Double Click.
        /// </summary>
        /// <param name="mousePressButtonNumber">Mouse press button number.</param>
        /// <param name="posX">Pos X.</param>
        /// <param name="posY">Pos Y.</param>
        /// <returns>ClientRdcEventInterop</returns>
        internal static MediaClientInteropTypes.ClientRdcEventInterop CreateMouseDoubleClick(ushort mousePressButtonNumber, ushort posX, ushort posY)
        {
            // A double click is one event of its own kind rather than two down/up pairs. It reuses
            // the MouseKeyOrDrag payload with the button number and position.
            return new MediaClientInteropTypes.ClientRdcEventInterop
            {
                Type = (int)MediaClientInteropTypes.RdcEventType.MouseDoubleClick,
                Union = new MediaClientInteropTypes.Union
                {
                    MouseKeyOrDrag = new MediaClientInteropTypes.MouseKeyOrDrag
                    {
                        MousePressButtonNumber = mousePressButtonNumber,
                        PosX = posX,
                        PosY = posY
                    }
                }
            };
        }

        /// <summary>
        /// Get ClientRdcEventInterop for Mouse Move.
        /// </summary>
        /// <param name="posX">Pos X.</param>
        /// <param name="posY">Pos Y.</param>
        /// <returns>ClientRdcEventInterop</returns>
        internal static MediaClientInteropTypes.ClientRdcEventInterop CreateMouseMove(ushort posX, ushort posY)
        {
            // A move carries no button number, so it fills the MouseMove member instead of
            // MouseKeyOrDrag. Any MouseKeyOrDrag fields are left at their defaults.
            return new MediaClientInteropTypes.ClientRdcEventInterop
            {
                Type = (int)MediaClientInteropTypes.RdcEventType.MouseMove,
                Union = new MediaClientInteropTypes.Union
                {
                    MouseMove = new MediaClientInteropTypes.MouseMove
                    {
                        PosX = posX,
                        PosY = posY
                    }
                }
            };
        }

        /// <summary>
        /// Get ClientRdcEventInterop for Mouse Drag.
        /// </summary>
        /// <param name="mousePressButtonNumber">Mouse press button number.</param>
        /// <param name="posX">Pos X.</param>
        /// <param name="posY">Pos Y.</param>
        /// <returns>ClientRdcEventInterop</returns>
        internal static MediaClientInteropTypes.ClientRdcEventInterop CreateMouseDrag(ushort mousePressButtonNumber, ushort posX, ushort posY)
        {
            // A drag uses the same MouseKeyOrDrag payload as the button events, so the button
            // being held travels with each drag position.
            return new MediaClientInteropTypes.ClientRdcEventInterop
            {
                Type = (int)MediaClientInteropTypes.RdcEventType.MouseDrag,
                Union = new MediaClientInteropTypes.Union
                {
                    MouseKeyOrDrag = new MediaClientInteropTypes.MouseKeyOrDrag
                    {
                        MousePressButtonNumber = mousePressButtonNumber,
                        PosX = posX,
                        PosY = posY
                    }
                }
            };
        }

        /// <summary>
        /// Get ClientRdcEventInterop for Key Down.
        /// </summary>
        /// <param name="keyCode">Key Code.</param>
        /// <returns>ClientRdcEventInterop</returns>
        internal static MediaClientInteropTypes.ClientRdcEventInterop CreateKeyDown(ushort keyCode)
        {
            // A keyboard event carries only the ushort key code in the Keyboard member, with no
            // position or modifier fields. The code is passed through unchanged.
            return new MediaClientInteropTypes.ClientRdcEventInterop
            {
                Type = (int)MediaClientInteropTypes.RdcEventType.KeyDown,
                Union = new MediaClientInteropTypes.Union
                {
                    Keyboard = new MediaClientInteropTypes.Keyboard
                    {
                        KeyCode = keyCode
                    }
                }
            };
        }

        /// <summary>
        /// Get ClientRdcEventInterop for Key Up.
        /// </summary>
        /// <param name="keyCode">Key Code.</param>
        /// <returns>ClientRdcEventInterop</returns>
        internal static MediaClientInteropTypes.ClientRdcEventInterop CreateKeyUp(ushort keyCode)
        {
            // Same Keyboard payload as CreateKeyDown, told apart only by the KeyUp tag.
            return new MediaClientInteropTypes.ClientRdcEventInterop
            {
                Type = (int)MediaClientInteropTypes.RdcEventType.KeyUp,
                Union = new MediaClientInteropTypes.Union
                {
                    Keyboard = new MediaClientInteropTypes.Keyboard
                    {
                        KeyCode = keyCode
                    }
                }
            };
        }

        /// <summary>
        /// Get ClientRdcEventInterop for Mouse scroll.
        /// </summary>
        /// <param name="posX">Pos X.</param>
        /// <param name="posY">Pos Y.</param>
        /// <param name="deltaX">Delta X.</param>
        /// <param name="deltaY">Delta Y.</param>
        /// <returns>ClientRdcEventInterop</returns>
        internal static MediaClientInteropTypes.ClientRdcEventInterop CreateMouseScroll(ushort posX, ushort posY, short deltaX, short deltaY)
        {
            // Scroll is the only helper with signed values. The position stays ushort, while
            // DeltaX and DeltaY are short (from -32768 to 32767), so the direction is given by the
            // sign. For example, deltaY = -120 carries the opposite direction from deltaY = 120.
            return new MediaClientInteropTypes.ClientRdcEventInterop
            {
                Type = (int)MediaClientInteropTypes.RdcEventType.MouseScroll,
                Union = new MediaClientInteropTypes.Union
                {
                    MouseScroll = new MediaClientInteropTypes.MouseScroll
                    {
                        PosX = posX,
                        PosY = posY,
                        DeltaX = deltaX,
                        DeltaY = deltaY
                    }
                }
            };
        }

        /// <summary>
        /// Get ClientRdcEventInterop for Clipboard upload status.
        /// </summary>
        /// <param name="uploadStatus">Upload status.</param>
        /// <returns>ClientRdcEventInterop</returns>
        internal static MediaClientInteropTypes.ClientRdcEventInterop CreateClipboardUploadStatus(ushort uploadStatus)
        {
            // The upload status is copied unchanged into the Clipboard member. This helper
            // attaches no meaning to particular status values.
            return new MediaClientInteropTypes.ClientRdcEventInterop
            {
                Type = (int)MediaClientInteropTypes.RdcEventType.ClipboardUploadStatus,
                Union = new MediaClientInteropTypes.Union
                {
                    Clipboard = new MediaClientInteropTypes.Clipboard
                    {
                        UploadStatus = uploadStatus
                    }
                }
            };
        }
    }
}
