using System;
using System.Collections.Generic;
using System.Text;

namespace SeldaNix.Windows.Common.Base32
{
    /// <summary>
    /// Crockford's Base32 encoding, used to carry JSON payloads in one path segment of a protocol
    /// link. Encoding gives upper-case symbols without padding; decoding ignores case and hyphens
    /// and reads 'O' as 0 and 'I'/'L' as 1.
    /// </summary>
    public static class Crockford
    {
        private const string Alphabet = "0123456789ABCDEFGHJKMNPQRSTVWXYZ";

        /// <summary>
        /// Encodes the UTF-8 bytes of a string.
        /// </summary>
        /// <param name="value">Text to encode.</param>
        /// <returns>The encoded symbols; empty for a null or empty value.</returns>
        public static string Encode(string value)
        {
            return Encode(Encoding.UTF8.GetBytes(value ?? string.Empty));
        }

        /// <summary>
        /// Encodes bytes, five bits a symbol; the last symbol is filled with zero bits.
        /// </summary>
        /// <param name="bytes">Bytes to encode.</param>
        /// <returns>The encoded symbols; empty for null or no bytes.</returns>
        public static string Encode(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
            {
                return string.Empty;
            }

            var builder = new StringBuilder((bytes.Length * 8 + 4) / 5);
            int buffer = 0, bits = 0;
            foreach (var b in bytes)
            {
                buffer = (buffer << 8) | b;
                bits += 8;
                while (bits >= 5)
                {
                    bits -= 5;
                    builder.Append(Alphabet[(buffer >> bits) & 0x1F]);
                }
            }
            if (bits > 0)
            {
                builder.Append(Alphabet[(buffer << (5 - bits)) & 0x1F]);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Decodes symbols to bytes; trailing bits that do not fill a byte are dropped.
        /// </summary>
        /// <param name="value">Encoded symbols.</param>
        /// <returns>The decoded bytes; empty for a null or empty value.</returns>
        /// <exception cref="FormatException">A symbol is not in the alphabet.</exception>
        public static byte[] Decode(string value)
        {
            var result = new List<byte>();
            if (string.IsNullOrEmpty(value))
            {
                return result.ToArray();
            }

            int buffer = 0, bits = 0;
            foreach (var symbol in value)
            {
                if (symbol == '-')
                {
                    continue;
                }
                buffer = (buffer << 5) | GetSymbolValue(symbol);
                bits += 5;
                if (bits >= 8)
                {
                    bits -= 8;
                    result.Add((byte)(buffer >> bits));
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Decodes symbols to bytes and reads them as UTF-8 text.
        /// </summary>
        /// <param name="value">Encoded symbols.</param>
        /// <returns>The decoded text.</returns>
        public static string DecodeToStr(string value)
        {
            return Encoding.UTF8.GetString(Decode(value));
        }

        private static int GetSymbolValue(char symbol)
        {
            var upper = char.ToUpperInvariant(symbol);
            switch (upper)
            {
                case 'O':
                    return 0;
                case 'I':
                case 'L':
                    return 1;
            }
            var index = Alphabet.IndexOf(upper);
            if (index < 0)
            {
                throw new FormatException($"'{symbol}' is not a Crockford Base32 symbol.");
            }
            return index;
        }
    }
}
