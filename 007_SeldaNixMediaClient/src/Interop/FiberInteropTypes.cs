namespace SeldaNix.MediaClient.Interop
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Miscellaneous partial Fiber Types.
    /// </summary>
    internal static partial class FiberInteropTypes
    {
        /// <summary>
        /// Note, managed version is ChangedProperty.cs.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct PropertyObjectInterop
        {
            /// <summary>
            /// Marshaled as a null-terminated UTF-16 pointer, so a null Key reaches native code as
            /// a null pointer.
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string Key;

            /// <summary>
            /// Embedded by value, so the whole variant is copied inline after the key pointer.
            /// </summary>
            [MarshalAs(UnmanagedType.Struct)]
            public VariantObjectInterop Value;
        }

        /// <summary>
        /// A structure that represents 'VariantObjectInterop' for P/Invoke. Use 
        /// this when communicating with the native 'VariantObjectInterop'.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct VariantObjectInterop
        {
            /// <summary>
            /// Gets or sets the variant type.
            /// </summary>
            public int VarType;

            /// <summary>
            /// Gets or sets the boolean value.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool BooleanValue;

            /// <summary>
            /// Gets or sets the integer value.
            /// </summary>
            public int IntegerValue;

            /// <summary>
            /// Gets or sets the string value.
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string StringValue;
        }

        /// <summary>
        /// A structure that is part of 'ClientRdcEventInterop'.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct Union
        {
            /// <summary>
            /// All four event shapes share offset 0, so only the member matching Type holds
            /// meaningful data and the union is as large as the largest member, MouseScroll at 8
            /// bytes.
            /// </summary>
            [FieldOffset(0)]
            public MouseMove MouseMove;

            [FieldOffset(0)]
            public MouseKeyOrDrag MouseKeyOrDrag;

            [FieldOffset(0)]
            public MouseScroll MouseScroll;

            [FieldOffset(0)]
            public Keyboard Keyboard;
        }

        /// <summary>
        /// A structure that represents 'ClientRdcEventType' for P/Invoke. Use 
        /// this when communicating with the native 'ClientRdcEventType'.
        /// </summary>
        public struct ClientRdcEventInterop
        {
            /// <summary>
            /// Selects which member of Union the native side reads; writing one member and tagging
            /// another reinterprets the same bytes.
            /// </summary>
            public int Type;

            /// <summary>
            /// Field order must stay Type then Union, as sequential layout is the default for
            /// structs and the native side expects this order.
            /// </summary>
            public Union Union;
        }

        /// <summary>
        /// A structure for 'MouseMoveInterop' for P/Invoke. Use 
        /// this when communicating with the native 'MouseMoveInterop'.
        /// </summary>
        public struct MouseMove
        {
            public ushort PosX;

            public ushort PosY;
        }

        /// <summary>
        /// A structure for 'MouseKeyOrDragInterop' for P/Invoke. Use 
        /// this when communicating with the native 'MouseKeyOrDragInterop'.
        /// </summary>
        public struct MouseKeyOrDrag
        {
            /// <summary>
            /// Sits before the position fields, so reordering would shift every field the native
            /// side reads.
            /// </summary>
            public ushort MousePressButtonNumber;

            public ushort PosX;

            public ushort PosY;
        }

        /// <summary>
        /// A structure for 'MouseScrollInterop' for P/Invoke. Use 
        /// this when communicating with the native 'MouseScrollInterop'.
        /// </summary>
        public struct MouseScroll
        {
            public ushort PosX;

            public ushort PosY;

            /// <summary>
            /// Deltas are signed so scrolling can go either way, while positions are unsigned
            /// 16-bit values from 0 to 65535.
            /// </summary>
            public short DeltaX;

            public short DeltaY;
        }

        /// <summary>
        /// A structure for 'KeyboardInterop' for P/Invoke. Use 
        /// this when communicating with the native 'KeyboardInterop'.
        /// </summary>
        public struct Keyboard
        {
            public ushort KeyCode;
        }
    }
}
