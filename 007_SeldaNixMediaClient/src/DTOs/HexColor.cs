/*
 * Holds one ARGB color as four bytes. It is parsed from six- or eight-digit hex text, and ToString
 * writes it back as eight digits.
 */
using System;
using System.Globalization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// A color written as hex text, "#AARRGGBB" or "#RRGGBB" (then opaque), as the placeholder
    /// color settings hold it.
    /// </summary>
    public struct HexColor
    {
        /// <summary>
        /// Fully transparent black (#00000000).
        /// </summary>
        public static readonly HexColor Transparent = new HexColor(0, 0, 0, 0);

        /// <summary>
        /// The default struct value also has all four bytes zero, so it equals Transparent.
        /// </summary>
        public HexColor(byte a, byte r, byte g, byte b)
        {
            A = a;
            R = r;
            G = g;
            B = b;
        }

        public HexColor(string hex)
        {
            // TrimStart strips every leading '#', so "##336699" is accepted as well.
            var digits = (hex ?? throw new ArgumentNullException(nameof(hex))).TrimStart('#');
            if (digits.Length == 6)
            {
                // For example, "#336699" becomes "FF336699", which makes the color opaque.
                digits = "FF" + digits;
            }

            // Any other digit count, or a non-hex character, throws FormatException naming the
            // original text.
            if (digits.Length != 8 || !uint.TryParse(digits, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var argb))
            {
                throw new FormatException($"Invalid hex color [{hex}]");
            }

            // Each shift moves one byte into the low eight bits, and the cast keeps only those
            // bits: 0xFF336699 gives A=0xFF, R=0x33, G=0x66, B=0x99.
            A = (byte)(argb >> 24);
            R = (byte)(argb >> 16);
            G = (byte)(argb >> 8);
            B = (byte)argb;
        }

        public byte A { get; }

        public byte R { get; }

        public byte G { get; }

        public byte B { get; }

        /// <summary>
        /// Alpha is always written, so "#336699" comes back as "#FF336699".
        /// </summary>
        public override string ToString() => $"#{A:X2}{R:X2}{G:X2}{B:X2}";
    }
}
