namespace SeldaNix.MediaClient.Utilities
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Win32 POINT structure: a point in screen or client coordinates.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int X;
        public int Y;

        public POINT(int x, int y)
        {
            X = x;
            Y = y;
        }

        public override string ToString()
        {
            return $"({X}, {Y})";
        }
    }
}
