/*
 * Bundles independent string and file helpers: reading and writing INI values through the Win32
 * profile functions, hex MD5 digests, full-width and half-width character conversion, spelling an
 * amount in Chinese capital numerals, and taking initial letters of characters from their two-byte
 * code. The classes share no state and hold no fields, so a new instance per call behaves the same
 * as a reused one. The only call between them is GetPinYin passing each single character to
 * GetInitialLetter.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;

namespace Operator
{
    public class IniFile
    {
        /// <summary>
        /// VBByRefStr passes each string by reference, so text the native function writes into the
        /// buffer comes back in the managed string.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "GetPrivateProfileStringA", SetLastError = true)]
        private static extern int GetPrivateProfileString([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpApplicationName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpKeyName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpDefault, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpReturnedString, int nSize, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);
        [DllImport("kernel32", CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "WritePrivateProfileStringA", SetLastError = true)]
        private static extern int WritePrivateProfileString([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpApplicationName,[MarshalAs(UnmanagedType.VBByRefStr)] ref string lpKeyName,[MarshalAs(UnmanagedType.VBByRefStr)] ref string lpString,[MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);
        /// <summary>
        /// Reads one value, returning lpDefault's text when the key or file is absent.
        /// </summary>
        public string GetINI(string Section, string AppName, string lpDefault, string FileName)
        {
            string lpReturnedString = "";
            // LSet pads the empty string with spaces to 256 characters, giving the native call a
            // writable buffer whose length is passed as nSize.
            lpReturnedString = Strings.LSet(lpReturnedString, 256);
            GetPrivateProfileString(ref Section, ref AppName, ref lpDefault, ref lpReturnedString, Strings.Len(lpReturnedString), ref FileName);
            // The native call ends the value with a NUL; InStr is 1-based, so subtracting 1 gives
            // the character count, e.g. a value "abc" has its NUL at position 4 and Left keeps 3
            // characters.
            return Strings.Left(lpReturnedString, Microsoft.VisualBasic.Strings.InStr(lpReturnedString, "\0", CompareMethod.Binary) - 1);
        }
        /// <summary>
        /// lpDefault is the text written under the key; the native result, nonzero on success, is
        /// widened to long.
        /// </summary>
        public long WriteINI(string Section, string AppName, string lpDefault, string FileName)
        {
            return WritePrivateProfileString(ref Section, ref AppName, ref lpDefault, ref FileName);
        }
    }
    public class MD5
    {
        /// <summary>
        /// Code selects the digest length: 0x10 gives 16 hex characters, 0x20 gives 32, and any
        /// other value also gives all 32.
        /// </summary>
        public string ComputeHashHex(string strSource, short Code)
        {
            // UTF8Encoding keeps ASCII text byte for byte and encodes every other character
            // distinctly.
            var bytes = new System.Text.UTF8Encoding().GetBytes(strSource);
            var result = ((HashAlgorithm)CryptoConfig.CreateFromName("MD5")).ComputeHash(bytes);
            int index;
            string hex = "";
            short code = Code;
            if (code == 0x10)
            {
                // Bytes 4 through 11 are eight of the digest's sixteen bytes, so this branch
                // returns 16 characters taken from the middle of the full hex string.
                index = 4;
                do
                {
                    // Two hex digits a byte, so the result's length is fixed.
                    hex += result[index].ToString("X2");
                    index++;
                }
                while (index <= 11);
                return hex.ToUpper();
            }
            if (code == 0x20)
            {
                // Indexes 0 through 15 cover the whole 16-byte digest, the same output as the
                // fallback loop below.
                index = 0;
                do
                {
                    hex += result[index].ToString("X2");
                    index++;
                }
                while (index <= 15);
                return hex.ToUpper();
            }
            int last = result.Length - 1;
            for (index = 0; index <= last; index++)
            {
                hex += result[index].ToString("X2");
            }
            return hex.ToUpper();
        }
    }
    public class ToSBC
    {
        /// <summary>
        /// Every space becomes U+3000 and each other character below U+007F is shifted by 0xFEE0,
        /// e.g. 'A' (0x41) becomes U+FF21; all other characters pass through unchanged.
        /// </summary>
        public string ToFullWidth(string input)
        {
            char[] chArray = input.ToCharArray();
            for (int index = 0; index < chArray.Length; index++)
            {
                if (chArray[index] == ' ')
                {
                    chArray[index] = '\x3000';
                }
                else if (chArray[index] < '\x007f')
                {
                    chArray[index] = (char)(chArray[index] + 0xfee0);
                }
            }
            return new string(chArray);
        }

        /// <summary>
        /// Reverses ToFullWidth for U+3000 and U+FF01 to U+FF5E, e.g. U+FF21 minus 0xFEE0 is 'A';
        /// anything outside those values is left as is.
        /// </summary>
        public string ToDBC(string input)
        {
            char[] chArray = input.ToCharArray();
            for (int index = 0; index < chArray.Length; index++)
            {
                if (chArray[index] == 0x3000)
                {
                    chArray[index] = ' ';
                }
                else if ((chArray[index] > 0xff00) && (chArray[index] < 0xff5f))
                {
                    chArray[index] = (char)(chArray[index] - 0xfee0);
                }
            }
            return new string(chArray);
        }
    }
    public class ConvertChineseNum
    {
        /// <summary>
        /// Scales the amount to an integer count of the smallest unit and walks its digits left to
        /// right, picking each unit by the digit's distance from the end. For 12.5 the scaled
        /// digits are "1250": 1 takes units[3], 2 takes units[2], 5 takes units[1], and the final 0
        /// falls to the zero branch, is appended and then trimmed.
        /// </summary>
        public string ToChineseCapital(double Number)
        {
            string digits = "零壹贰叁肆伍陆柒捌玖";
            string units = "分角元拾佰仟万拾佰仟亿拾佰仟万";
            string result = "";
            // Amounts above this bound return their plain numeric text, since the units string has
            // no entries for more digits.
            if (Number > 9.99999999999999E+12)
            {
                return Conversions.ToString(Number);
            }
            // Convert.ToInt64 rounds the scaled value to the nearest whole number, so fractions
            // below the last unit are not kept.
            long number = Convert.ToInt64((double)(Number * 100.0));
            string s = number.ToString();
            int length = s.Length;
            for (int position = 0; position < length; position++)
            {
                int index = int.Parse(s.Substring(position, 1));
                string digit = digits.Substring(index, 1);
                // The last digit maps to units[0], the one before it to units[1], and so on.
                string unit = units.Substring((length - position) - 1, 1);
                if (Operators.CompareString(digit, "零", false) != 0)
                {
                    result = result + digit + unit;
                    continue;
                }
                // Before a section unit, trailing zero digits are dropped so no zero sits directly
                // in front of it.
                if ((Operators.CompareString(unit, "亿", false) == 0) || (Operators.CompareString(unit, "万", false) == 0)
                    || (Operators.CompareString(unit, "元", false) == 0) || (Operators.CompareString(unit, "零", false) == 0))
                {
                    while (result.EndsWith("零"))
                    {
                        result = result.Substring(0, result.Length - 1);
                    }
                }
                // Section units are written even when their digit is zero; the second unit in the
                // test is skipped after the larger unit so that one does not follow the other
                // directly.
                if ((Operators.CompareString(unit, "亿", false) == 0)
                    || ((Operators.CompareString(unit, "万", false) == 0) && !result.EndsWith("亿"))
                    || (Operators.CompareString(unit, "元", false) == 0))
                {
                    result = result + unit;
                }
                else
                {
                    // A zero digit is appended only when the text does not already end in one,
                    // which collapses runs of zeros into a single zero.
                    bool endsWithYi = result.EndsWith("亿");
                    bool endsWithZero = result.EndsWith("零");
                    if (result.Length > 1)
                    {
                        bool zeroBeforeLast = result.Substring(result.Length - 2, 2).StartsWith("零");
                        if (!(endsWithZero || (!zeroBeforeLast && endsWithYi)))
                        {
                            result = result + digit;
                        }
                    }
                    else if (!(endsWithZero || endsWithYi))
                    {
                        result = result + digit;
                    }
                }
            }
            // Removes any zero left at the end, as in the 12.5 example, where the trailing zero
            // becomes the final character before this trim.
            while (result.EndsWith("零"))
            {
                result = result.Substring(0, result.Length - 1);
            }
            // Runs at most once, because after appending the text no longer ends with the unit
            // character.
            while (result.EndsWith("元"))
            {
                result = result + "整";
            }
            return result;
        }
    }
    public class TranPinYin
    {
        /// <summary>
        /// Input that encodes to one byte or fewer, such as a single ASCII letter, is returned
        /// unchanged.
        /// </summary>
        public string GetInitialLetter(string hz)
        {
            // Encoding.Default is the platform's default code page, so the byte values and the
            // ranges below depend on it.
            byte[] bytes = Encoding.Default.GetBytes(hz);
            if (bytes.Length > 1)
            {
                bytes = Encoding.Default.GetBytes(hz);
                short high = (short)(bytes[0] - 0);
                short low = (short)(bytes[1] - 0);
                // The first two bytes are combined big-endian into one number, high byte times 256
                // plus low byte.
                int code = (high * 256) + low;
                // A code that falls in none of the ranges keeps this letter.
                string letter = "X";
                if ((code >= 45217) && (code <= 45252))
                {
                    letter = "A";
                }
                if ((code >= 45253) && (code <= 45760))
                {
                    letter = "B";
                }
                if ((code >= 45761) && (code <= 46317))
                {
                    letter = "C";
                }
                if ((code >= 46318) && (code <= 46825))
                {
                    letter = "D";
                }
                if ((code >= 46826) && (code <= 47009))
                {
                    letter = "E";
                }
                if ((code >= 47010) && (code <= 47296))
                {
                    letter = "F";
                }
                if ((code >= 47297) && (code <= 47613))
                {
                    letter = "G";
                }
                if ((code >= 47614) && (code <= 48118))
                {
                    letter = "H";
                }
                if ((code >= 48119) && (code <= 49061))
                {
                    letter = "J";
                }
                if ((code >= 49062) && (code <= 49323))
                {
                    letter = "K";
                }
                if ((code >= 49324) && (code <= 49895))
                {
                    letter = "L";
                }
                if ((code >= 49896) && (code <= 50370))
                {
                    letter = "M";
                }
                if ((code >= 50371) && (code <= 50613))
                {
                    letter = "N";
                }
                if ((code >= 50614) && (code <= 50621))
                {
                    letter = "O";
                }
                if ((code >= 50622) && (code <= 50905))
                {
                    letter = "P";
                }
                if ((code >= 50906) && (code <= 51386))
                {
                    letter = "Q";
                }
                if ((code >= 51387) && (code <= 51445))
                {
                    letter = "R";
                }
                if ((code >= 51446) && (code <= 52217))
                {
                    letter = "S";
                }
                if ((code >= 52218) && (code <= 52697))
                {
                    letter = "T";
                }
                if ((code >= 52698) && (code <= 52979))
                {
                    letter = "W";
                }
                if ((code >= 52980) && (code <= 53640))
                {
                    letter = "X";
                }
                if ((code >= 53689) && (code <= 54480))
                {
                    letter = "Y";
                }
                if ((code >= 54481) && (code <= 55289))
                {
                    letter = "Z";
                }
                return letter;
            }
            return hz;
        }
        /// <summary>
        /// Converts each character on its own, so the result has one entry per character, and a
        /// single-byte character contributes itself.
        /// </summary>
        public string GetPinYin(string Str)
        {
            string result = "";
            int last = Str.Length - 1;
            for (int index = 0; index <= last; index++)
            {
                result = result + this.GetInitialLetter(Str.Substring(index, 1));
            }
            return result;
        }
    }
}
