/*
 * Side enumeration of Left, Right, Top and Bottom; Left is the default.
 */
namespace SeldaNix.AppUI
{
    public enum Position
    {
        Left,
        Right,
        Top,
        Bottom
    }
}
