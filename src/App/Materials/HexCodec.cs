/*
 * Parses and formats hexadecimal text. ParseHex turns "0x"-prefixed strings into big-endian byte
 * arrays and ToHexString does the reverse. ValidateHexString uses CountHexBytes to cap input at
 * four bytes and then parses it. IsHexDigit underlies every check.
 */
using System;
using System.Globalization;

namespace App.Materials
{
    public class HexCodec
    {
        /// <summary>
        /// The private constructor leaves only the static members in use.
        /// </summary>
        private HexCodec()
        {
        }

        /// <summary>
        /// Counts hex digits anywhere in text, drops an odd last one and halves the count; "0x1F"
        /// has the digits 0, 1 and F, which gives 1 byte.
        /// </summary>
        public static int CountHexBytes(string text)
        {
            var count = 0;
            for (var index = 0; index < text.Length; index++) if (IsHexDigit(text[index])) count++;
            if (count % 2 != 0)
            {
                count--;
            }

            return count / 2;
        }

        /// <summary>
        /// Throws FormatException for more than four counted bytes or for anything ParseHex
        /// rejects, and returns 0 otherwise.
        /// </summary>
        public static int ValidateHexString(string text)
        {
            if (CountHexBytes(text) > 4)
            {
                throw new FormatException();
            }

            ParseHex(text);
            return 0;
        }

        /// <summary>
        /// Requires an X with nothing or a single 0 before it, so "0x1F" and "x1F" pass while "1F"
        /// and "10x1" throw. Every character after the X must be a hex digit. An odd digit count
        /// gets a leading 0, so "0xABC" yields { 0x0A, 0xBC }, and "0x" alone yields an empty
        /// array.
        /// </summary>
        public static byte[] ParseHex(string text)
        {
            var digits = "";
            text = text.ToUpper(CultureInfo.InvariantCulture);
            var prefixIndex = text.IndexOf("X");
            var prefix  = "";
            if (prefixIndex > 0)
            {
                prefix = text.Substring(0, prefixIndex);
            }

            if (prefixIndex == -1 || prefix != "" && prefix != "0")
            {
                throw new FormatException();
            }

            text = text.Substring(prefixIndex + 1);
            for (var index = 0; index < text.Length; index++)
            {
                var c = text[index];
                if (!IsHexDigit(c))
                {
                    throw new FormatException();
                }

                digits += c;
            }

            if (digits.Length % 2 != 0)
            {
                digits = "0" + digits;
            }

            var bytes = new byte[digits.Length / 2];
            var position  = 0;
            for (var index = 0; index < bytes.Length; index++)
            {
                var pair = new string(new[]
                {
                    digits[position],
                    digits[position + 1]
                });
                bytes[index] = ParseHexByte(pair);
                position += 2;
            }

            return bytes;
        }

        /// <summary>
        /// Writes two uppercase digits per byte with no prefix, so { 0x0A, 0xBC } gives "0ABC".
        /// </summary>
        public static string ToHexString(byte[] bytes)
        {
            var result = "";
            for (var index = 0; index < bytes.Length; index++) result += bytes[index].ToString("X2");
            return result;
        }

        /// <summary>
        /// True when every character is a hex digit, including for an empty string.
        /// </summary>
        public static bool IsHexString(string text)
        {
            var isHex = true;
            var value = text;
            for (var index = 0; index < value.Length; index++)
            {
                if (!IsHexDigit(value[index]))
                {
                    isHex = false;
                    break;
                }
            }

            return isHex;
        }

        public static bool IsHexDigit(char c)
        {
            var letterStart = Convert.ToInt32('A');
            var digitStart  = Convert.ToInt32('0');
            c = char.ToUpper(c, CultureInfo.InvariantCulture);
            var code = Convert.ToInt32(c);
            if (code >= letterStart && code < letterStart + 6)
            {
                return true;
            }

            if (code >= digitStart && code < digitStart + 10)
            {
                return true;
            }

            return false;
        }

        private static byte ParseHexByte(string hex)
        {
            if (hex.Length > 2 || hex.Length <= 0)
            {
                throw new ArgumentException("hex must be 1 or 2 characters in length");
            }

            return byte.Parse(hex, NumberStyles.HexNumber);
        }
    }
}
