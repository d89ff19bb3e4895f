/*
 * Static helpers shared across the program. They cover ASCII and hex conversions between strings
 * and byte arrays, lenient number parsing, big-endian four-byte packing, word, byte and bit-field
 * arithmetic, and splitting of separator-delimited text. Small Windows helpers cover shell start,
 * beeping, registry access, color darkening and XML attribute reads. The methods stand alone
 * except that FloatToUltraString uses ToInt, GetEnhancedEnumItem uses NextString, and
 * ValidateControlText uses DoBeep, which calls the Kernel32 Beep function. The number parsers
 * catch conversion errors and return 0, so callers cannot tell bad input from a real zero.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace SELBERO.DTM.General
{
    public class ToolFunctions
    {
        /// <summary>
        /// Plays a tone through the Windows Kernel32 Beep function; frequency is in hertz and
        /// duration in milliseconds.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("Kernel32.dll")]
        private static extern bool Beep(uint frequency, uint duration);

        /// <summary>
        /// ASCII encoding, so characters outside 0-127 become '?'.
        /// </summary>
        public static byte[] StringToByte(string data)
        {
            return Encoding.ASCII.GetBytes(data);
        }

        /// <summary>
        /// Null gives "". The text is cut at the first NUL, so a fixed-size buffer {0x41,0x42,0,0}
        /// gives "AB".
        /// </summary>
        public static string ByteToString(byte[] data)
        {
            string dat = "";
            if (data != null)
            {
                dat = Encoding.ASCII.GetString(data);
                int index = dat.IndexOf("\0");
                if (index >= 0) dat = dat.Substring(0, index);
            }
            return dat;
        }

        /// <summary>
        /// Each byte becomes two uppercase hex digits plus a space, trailing space included:
        /// {0x0A,0xFF} gives "0A FF ". Null or empty input gives "".
        /// </summary>
        public static string ByteToHexString(byte[] bytes)
        {
            StringBuilder hexString = null;
            if ((bytes != null) && (bytes.Length != 0))
            {
                int count = bytes.Length;
                char[] hexDigits = "0123456789ABCDEF".ToCharArray();
                char[] chars = new char[count * 3];
                int k = 0;
                byte b = 0;
                for (int i = 0; i < count; i++)
                {
                    b = bytes[i];
                    // High nibble first, then low nibble, each used as an index into hexDigits.
                    chars[k++] = hexDigits[(b >> 4) & 0xF];
                    chars[k++] = hexDigits[b & 0xF];
                    chars[k++] = ' ';
                }

                hexString = new StringBuilder(chars.Length);
                hexString.Append(chars);
            }
            else
            {
                hexString = new StringBuilder();
            }
            return hexString.ToString();
        }

        /// <summary>
        /// Same digits without separators: {0x0A,0xFF} gives "0AFF". ConvertStringToByteArray reads
        /// this form back.
        /// </summary>
        public static string ConvertByteArrayToString(byte[] bytes)
        {
            StringBuilder hexString = null;
            if ((bytes != null) && (bytes.Length != 0))
            {
                int count = bytes.Length;
                char[] hexDigits = "0123456789ABCDEF".ToCharArray();
                char[] chars = new char[count * 2];
                int k = 0;
                byte b = 0;
                for (int i = 0; i < count; i++)
                {
                    b = bytes[i];
                    chars[k++] = hexDigits[(b >> 4) & 0xF];
                    chars[k++] = hexDigits[b & 0xF];
                }

                hexString = new StringBuilder(chars.Length);
                hexString.Append(chars);
            }
            else
            {
                hexString = new StringBuilder();
            }
            return hexString.ToString();
        }

        /// <summary>
        /// Reads two characters per byte, high nibble first, in either case: "1f" gives 0x1F.
        /// Characters that are not hex digits count as 0. A null text ends in the catch and returns
        /// null.
        /// </summary>
        public static byte[] ConvertStringToByteArray(string text)
        {
            byte[] barray = null;

            try
            {
                char[] hexDigits = text.ToCharArray();
                int j = 0;
                int i = 0;
                // The byte count is the character count halved, rounded down.
                barray = new byte[hexDigits.Length / 2];
                while (i < hexDigits.Length)
                {
                    switch (hexDigits[i++])
                    {
                        case '0':
                            barray[j] = 0x0;
                            break;
                        case '1':
                            barray[j] = 0x10;
                            break;
                        case '2':
                            barray[j] = 0x20;
                            break;
                        case '3':
                            barray[j] = 0x30;
                            break;
                        case '4':
                            barray[j] = 0x40;
                            break;
                        case '5':
                            barray[j] = 0x50;
                            break;
                        case '6':
                            barray[j] = 0x60;
                            break;
                        case '7':
                            barray[j] = 0x70;
                            break;
                        case '8':
                            barray[j] = 0x80;
                            break;
                        case '9':
                            barray[j] = 0x90;
                            break;
                        case 'A':
                        case 'a':
                            barray[j] = 0xA0;
                            break;
                        case 'B':
                        case 'b':
                            barray[j] = 0xB0;
                            break;
                        case 'C':
                        case 'c':
                            barray[j] = 0xC0;
                            break;
                        case 'D':
                        case 'd':
                            barray[j] = 0xD0;
                            break;
                        case 'E':
                        case 'e':
                            barray[j] = 0xE0;
                            break;
                        case 'F':
                        case 'f':
                            barray[j] = 0xF0;
                            break;
                        default:
                            barray[j] = 0;
                            break;
                    }
                    // The second digit is added to the high nibble already stored, and only then
                    // does j move on to the next byte.
                    if (i < hexDigits.Length)
                    {
                        switch (hexDigits[i++])
                        {
                            case '0':
                                barray[j++] += 0x0;
                                break;
                            case '1':
                                barray[j++] += 0x1;
                                break;
                            case '2':
                                barray[j++] += 0x2;
                                break;
                            case '3':
                                barray[j++] += 0x3;
                                break;
                            case '4':
                                barray[j++] += 0x4;
                                break;
                            case '5':
                                barray[j++] += 0x5;
                                break;
                            case '6':
                                barray[j++] += 0x6;
                                break;
                            case '7':
                                barray[j++] += 0x7;
                                break;
                            case '8':
                                barray[j++] += 0x8;
                                break;
                            case '9':
                                barray[j++] += 0x9;
                                break;
                            case 'A':
                            case 'a':
                                barray[j++] += 0xA;
                                break;
                            case 'B':
                            case 'b':
                                barray[j++] += 0xB;
                                break;
                            case 'C':
                            case 'c':
                                barray[j++] += 0xC;
                                break;
                            case 'D':
                            case 'd':
                                barray[j++] += 0xD;
                                break;
                            case 'E':
                            case 'e':
                                barray[j++] += 0xE;
                                break;
                            case 'F':
                            case 'f':
                                barray[j++] += 0xF;
                                break;
                            default:
                                barray[j++] += 0x0;
                                break;
                        }
                    }
                }
            }
            catch { }
            return barray;
        }

        /// <summary>
        /// A string must be plain decimal digits with no sign or spaces, else the result is 0:
        /// "123" gives 123, but "-5" or " 7" give 0, and so does a value beyond the long range.
        /// Other objects go through Convert.ToInt64, and failures also give 0.
        /// </summary>
        internal static long ToLong(object data)
        {
            long val = 0;
            if (data is string)
            {
                if (System.Text.RegularExpressions.Regex.IsMatch((string)data, @"^[0-9]+$"))
                {
                    try
                    {
                        val = Convert.ToInt64(data);
                    }
                    catch
                    {
                        val = 0;
                    }
                }
            }
            else
            {
                try
                {
                    val = Convert.ToInt64(data);
                }
                catch
                {
                    val = 0;
                }
            }
            return val;
        }

        /// <summary>
        /// Strings are parsed with the current culture, so the decimal separator depends on the
        /// locale; ToUltraDouble uses the invariant culture instead.
        /// </summary>
        internal static double ToDouble(object data)
        {
            double val = 0;
            try
            {
                val = Convert.ToDouble(data);
            }
            catch
            {
                val = 0;
            }
            return val;
        }

        /// <summary>
        /// Invariant culture, so "1.5" gives 1.5 on every locale; null or bad text gives 0.
        /// </summary>
        public static double ToUltraDouble(string data)
        {
            double val = 0;
            try
            {
                val = Double.Parse(data, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            }
            catch
            {
                val = 0;
            }
            return val;
        }

        /// <summary>
        /// Base 16: "1F" gives 31 and "FF" gives 255; bad text gives 0.
        /// </summary>
        public static int HexStringToInt(string data)
        {
            int val = 0;
            try
            {
                val = Convert.ToInt32(data, 16);
            }
            catch
            {
                val = 0;
            }
            return val;
        }

        /// <summary>
        /// Strings are trimmed for the check and may carry one leading minus: "-12" gives -12,
        /// while "+5", "1.5" or "3000000000" give 0, the last because it overflows int.
        /// </summary>
        public static int ToInt(object data)
        {
            int val = 0;
            if (data is string)
            {
                string dat = ((string)data).Trim();
                bool ok = false;
                if (dat.StartsWith("-"))
                    ok = System.Text.RegularExpressions.Regex.IsMatch(dat.Substring(1), @"^[0-9]+$");
                else
                    ok = System.Text.RegularExpressions.Regex.IsMatch(dat, @"^[0-9]+$");

                if (ok)
                {
                    try
                    {
                        // The untrimmed string is converted; the parse accepts surrounding white
                        // space.
                        val = Convert.ToInt32(data);
                    }
                    catch
                    {
                        val = 0;
                    }
                }
            }
            else
            {
                // Non-string input such as a double is converted by Convert, which rounds to the
                // nearest even integer: 2.5 gives 2 and 3.5 gives 4.
                try
                {
                    val = Convert.ToInt32(data);
                }
                catch
                {
                    val = 0;
                }
            }
            return val;
        }

        /// <summary>
        /// Digits only, with no sign; a value above the uint range gives 0.
        /// </summary>
        public static uint ToUInt(object data)
        {
            uint val = 0;
            if (data is string)
            {
                string dat = ((string)data).Trim();
                bool ok = false;
                ok = System.Text.RegularExpressions.Regex.IsMatch(dat, @"^[0-9]+$");
                if (ok)
                {
                    try
                    {
                        val = Convert.ToUInt32(data);
                    }
                    catch
                    {
                        val = 0;
                    }
                }
            }
            else
            {
                try
                {
                    val = Convert.ToUInt32(data);
                }
                catch
                {
                    val = 0;
                }
            }
            return val;
        }

        /// <summary>
        /// Digits only and at most 255; "300" overflows and gives 0.
        /// </summary>
        public static byte ToByte(object data)
        {
            byte val = 0;
            if (data is string)
            {
                string dat = ((string)data).Trim();
                bool ok = false;
                ok = System.Text.RegularExpressions.Regex.IsMatch(dat, @"^[0-9]+$");
                if (ok)
                {
                    try
                    {
                        val = Convert.ToByte(data);
                    }
                    catch
                    {
                        val = 0;
                    }
                }
            }
            else
            {
                try
                {
                    val = Convert.ToByte(data);
                }
                catch
                {
                    val = 0;
                }
            }
            return val;
        }

        public static float ToFloat(object data)
        {
            float val = 0;
            try
            {
                val = Convert.ToSingle(data);
            }
            catch
            {
                val = 0;
            }
            return val;
        }

        /// <summary>
        /// Invariant culture, as in ToUltraDouble.
        /// </summary>
        public static float ToUltraFloat(string data)
        {
            float val = 0;
            try
            {
                val = Single.Parse(data, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            }
            catch
            {
                val = 0;
            }
            return val;
        }

        /// <summary>
        /// Keeps at most two decimal places, truncated rather than rounded, and drops them when
        /// they are zero, e.g. 3.5f gives "3.50", 1.0625f gives "1.06" and 2.0f gives "2".
        /// </summary>
        internal static string FloatToUltraString(float data)
        {
            string val = "";
            int iVal = 0;
            int restVal = 0;

            try
            {
                iVal = (int)data;
                // Two decimals are truncated, not rounded. Abs keeps them positive because the
                // sign already sits on the integer part.
                restVal = Math.Abs((int)((data - iVal) * 100));
                val = restVal.ToString("00").Trim();
                if (val.Length > 1)
                    val = val.Substring(0, 2);
                if (ToInt(val) == 0)
                    val = "";
                else
                    val = "." + val;
                // A value between -1 and 0 has integer part 0, which prints without a sign, so the
                // minus is added here: -0.25f gives "-0.25".
                val = (data < 0 && iVal == 0 && restVal > 0 ? "-" : "") + iVal.ToString() + val;
            }
            catch
            {
                val = "";
            }
            return val;
        }

        /// <summary>
        /// Always shows exactly one truncated decimal, even when it is zero: 2.5f gives "2.5", 2.0f
        /// gives "2.0" and -0.5f gives "-0.5".
        /// </summary>
        internal static string FloatToUltraFailureAmpString(float data)
        {
            string val = "";
            int iVal = 0;
            int restVal = 0;

            try
            {
                iVal = (int)data;
                restVal = Math.Abs((int)((data - iVal) * 100));
                val = restVal.ToString("00").Trim();
                val = val.Substring(0, 1);
                val = "." + val;
                val = (data < 0 && iVal == 0 && restVal > 0 ? "-" : "") + iVal.ToString() + val;
            }
            catch
            {
                val = "";
            }
            return val;
        }

        /// <summary>
        /// Reads four bytes from startindex, most significant first, by reversing them for
        /// BitConverter. On a little-endian host {0,0,1,2} gives 0x0102 = 258. A null or too short
        /// array gives 0.
        /// </summary>
        internal static UInt32 BigEndianBytesToUint(byte[] barray, int startindex)
        {
            UInt32 val = 0;
            if ((barray != null) && (barray.Length >= startindex + 4))
            {
                byte[] ba = new byte[4];
                ba[0] = barray[3 + startindex];
                ba[1] = barray[2 + startindex];
                ba[2] = barray[1 + startindex];
                ba[3] = barray[0 + startindex];
                val = BitConverter.ToUInt32(ba, 0);
            }
            return val;
        }

        /// <summary>
        /// Inverse of BigEndianBytesToUint: on a little-endian host, 258 gives {0,0,1,2}.
        /// </summary>
        internal static byte[] BigEndianUintToByteArray(UInt32 uidata)
        {
            byte[] ptr = new byte[4];
            byte[] parr = null;
            parr = BitConverter.GetBytes(uidata);
            ptr[0] = parr[3];
            ptr[1] = parr[2];
            ptr[2] = parr[1];
            ptr[3] = parr[0];
            return ptr;
        }

        /// <summary>
        /// Signed variant: on a little-endian host, {0xFF,0xFF,0xFF,0xFE} gives -2.
        /// </summary>
        internal static int BigEndianBytesToInt(byte[] barray, int startindex)
        {
            int val = 0;
            if ((barray != null) && (barray.Length >= startindex + 4))
            {
                byte[] ba = new byte[4];
                ba[0] = barray[3 + startindex];
                ba[1] = barray[2 + startindex];
                ba[2] = barray[1 + startindex];
                ba[3] = barray[0 + startindex];
                val = BitConverter.ToInt32(ba, 0);
            }
            return val;
        }

        internal static byte[] BigEndianIntToByteArray(int idata)
        {
            byte[] ptr = new byte[4];
            byte[] parr = null;
            parr = BitConverter.GetBytes(idata);
            ptr[0] = parr[3];
            ptr[1] = parr[2];
            ptr[2] = parr[1];
            ptr[3] = parr[0];
            return ptr;
        }

        /// <summary>
        /// Returns the text before the first sign and leaves the text after it in txt, both
        /// trimmed: "a | b" with "|" returns "a" and leaves "b". Without the sign, the whole text
        /// is returned and txt becomes empty.
        /// </summary>
        public static string NextString(ref string txt, string sign)
        {
            int index;
            string val = "";

            index = txt.IndexOf(sign);
            if (index >= 0)
            {
                val = txt.Substring(0, index);
                txt = txt.Substring(index + sign.Length);
            }
            else
            {
                val = txt;
                txt = "";
            }
            txt = txt.Trim();
            return val.Trim();
        }

        /// <summary>
        /// enumitems lists value=text pairs separated by '|', so value 1 in "0=Off|1=On" gives
        /// "On". An unknown value gives "". The loop ends once NextString has used up the text.
        /// </summary>
        public static string GetEnhancedEnumItem(int value, string enumitems)
        {
            string val = "";
            string value_string = value.ToString();
            while (enumitems != "")
            {
                string item = NextString(ref enumitems, "|");
                string item_val = NextString(ref item, "=");
                if (item_val == value_string)
                {
                    val = item;
                    break;
                }
            }
            return val;
        }

        /// <summary>
        /// Starts the file through the Windows shell, so a document opens in its associated
        /// program. With ErrorDialog set, a failed start shows the system error dialog and the
        /// method returns false. Dispose releases only the Process object, not the started program.
        /// </summary>
        public static bool RunShellExecute(string file)
        {
            bool val = false;
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.ErrorDialog = true;
            p.StartInfo.FileName = file;
            p.StartInfo.UseShellExecute = true;
            try
            {
                p.Start();
                val = true;
            }
            catch
            {
            }
            p.Dispose();
            return val;
        }

        /// <summary>
        /// Bits 16-31: 0x12345678 gives 0x1234, and LowWord gives 0x5678.
        /// </summary>
        public static int HighWord(Int64 dword)
        {
            return (int)((dword >> 16) & 0xFFFFL);
        }

        public static int LowWord(Int64 dword)
        {
            return (int)(dword & 0xFFFFL);
        }

        /// <summary>
        /// Bits 8-15: 0x1234 gives 0x12, and LowByte gives 0x34.
        /// </summary>
        public static byte HighByte(int word)
        {
            return (byte)((word >> 8) & 0xFF);
        }

        public static byte LowByte(int word)
        {
            return (byte)(word & 0xFF);
        }

        /// <summary>
        /// Gives 0 or 1 for the bit at bitpos, counting from 0 at the least significant bit.
        /// </summary>
        public static byte GetBit(byte data, byte bitpos)
        {
            return((byte)((data >> bitpos) & 1));
        }

        public static byte GetBit(int data, byte bitpos)
        {
            return ((byte)((data >> bitpos) & 1));
        }

        /// <summary>
        /// The mask has bitendpos - bitstartpos + 1 ones. For 0xB4 with start 2 and end 4, the
        /// shift gives 0x2D and masking with 7 gives 5.
        /// </summary>
        public static byte GetBitRange(byte data, byte bitstartpos, byte bitendpos)
        {
            byte mask = 0;
            for (int i = 0; i <= bitendpos - bitstartpos; i++)
                mask += (byte)(1 << i);
            return ((byte)((data >> bitstartpos) & mask));
        }

        /// <summary>
        /// MakeWord(0x12, 0x34) gives 0x1234.
        /// </summary>
        public static int MakeWord(byte high, byte low)
        {
            return (high << 8) + low;
        }

        /// <summary>
        /// The sum is taken as a uint before widening, so a high word of 0x8000 gives 2147483648
        /// rather than a negative number.
        /// </summary>
        public static Int64 MakeDWord(int high, int low)
        {
            UInt32 val = (UInt32)((high << 16) + low);
            return val;
        }

        /// <summary>
        /// A bitvalue of 0 clears the bit and 1 sets it.
        /// </summary>
        public static void PutBit(ref byte data, byte bitpos, byte bitvalue)
        {
            int bitmask = (1 << bitpos);
            if (bitvalue == 0)
            {
                data = (byte)(data & (~bitmask));
            }
            else
            {
                data = (byte)(data | (bitvalue << bitpos));
            }
        }

        /// <summary>
        /// Writes bitvalue into bits bitstartpos through bitendpos and drops any of its bits that
        /// do not fit. For 0xFF with start 2, end 4 and value 2, clearing gives 0xE3, and ORing in
        /// 0x08 gives 0xEB.
        /// </summary>
        public static void PutBitRange(ref byte data, byte bitstartpos, byte bitendpos, byte bitvalue)
        {
            byte mask = 0;
            for (int i = 0; i <= bitendpos - bitstartpos; i++)
                mask += (byte)(1 << i);
            bitvalue &= mask;
            data = (byte)((data & ~(mask << bitstartpos)) | (bitvalue << bitstartpos));
        }

        /// <summary>
        /// A fixed 1000 Hz tone for 300 ms, used by ValidateControlText.
        /// </summary>
        internal static void DoBeep()
        {
            Beep(1000, 300);
        }

        /// <summary>
        /// Removes every character not found in validtext, writes the filtered text back and beeps,
        /// returning false if anything was removed. With validtext "0123456789", "12a3" becomes
        /// "123".
        /// </summary>
        public static bool ValidateControlText(Control ctrl, string validtext)
        {
            bool val = true;
            string ctrl_text = ctrl.Text;
            string newstring = "";

            for (int i = 0; i < ctrl_text.Length; i++)
            {
                if (validtext.IndexOf(ctrl_text.Substring(i, 1)) < 0)
                {
                    val = false;
                }
                else
                {
                    newstring += ctrl_text.Substring(i, 1);
                }
            }
            if (!val)
            {
                ctrl.Text = newstring;
                DoBeep();
            }
            return val;
        }

        /// <summary>
        /// The subkey is opened read-only. A missing subkey gives defvalue, and so does a stored
        /// value that is not an int, because the cast fails.
        /// </summary>
        public static int GetRegValue(Microsoft.Win32.RegistryKey key, string section, string item, int defvalue)
        {
            int val = defvalue;
            try
            {
                using (Microsoft.Win32.RegistryKey key_section = key.OpenSubKey(section, false))
                if (key_section != null)
                {
                    val = (int)key_section.GetValue(item, defvalue);
                }
            }
            catch { }
            return val;
        }

        /// <summary>
        /// Any stored value is returned through ToString, so a DWORD 5 gives "5".
        /// </summary>
        public static string GetRegValue(Microsoft.Win32.RegistryKey key, string section, string item, string defvalue)
        {
            string val = defvalue;
            try
            {
                using (Microsoft.Win32.RegistryKey key_section = key.OpenSubKey(section, false))
                if (key_section != null)
                {
                    val = key_section.GetValue(item, defvalue).ToString();
                }
            }
            catch { }
            return val;
        }

        /// <summary>
        /// Opens the subkey for writing and creates it when missing. Every error, such as lacking
        /// write rights, is swallowed, so the caller gets no signal.
        /// </summary>
        public static void SetRegValue(Microsoft.Win32.RegistryKey key, string section, string item, int value)
        {
            try
            {
                Microsoft.Win32.RegistryKey key_section = key.OpenSubKey(section, true);
                if (key_section == null)
                {
                    key_section = key.CreateSubKey(section);
                }
                using (key_section)
                if (key_section != null)
                {
                    key_section.SetValue(item, value);
                }
            }
            catch { }
        }

        /// <summary>
        /// With factor 0.25, an R of 200 becomes 150; alpha is kept and fractions are truncated by
        /// the int cast.
        /// </summary>
        public static System.Drawing.Color DarkenColor(System.Drawing.Color color, float factor)
        {
            float r, g, b;

            // A positive factor up to 1 darkens each channel by that share of its value.
            r = color.R - color.R * factor;
            g = color.G - color.G * factor;
            b = color.B - color.B * factor;
            return (System.Drawing.Color.FromArgb(color.A, (int)r, (int)g, (int)b));
        }

        /// <summary>
        /// A null element or a missing attribute gives defvalue; an attribute that is present but
        /// empty gives "".
        /// </summary>
        public static string GetXmlAttribute(System.Xml.XmlElement element, string name, string defvalue = "")
        {
            string val = defvalue;
            if ((element != null) && (element.HasAttribute(name)))
            {
                val = element.Attributes[name].Value;
            }
            return val;
        }

        /// <summary>
        /// Case-insensitive; an unknown name throws.
        /// </summary>
        public static T ParseEnum<T>(string value)
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }

        /// <summary>
        /// Case-insensitive; an unknown name or null gives defvalue instead of throwing.
        /// </summary>
        public static T ParseEnum<T>(string value, T defvalue)
        {
            try
            {
                return (T)Enum.Parse(typeof(T), value, true);
            }
            catch { return defvalue; }
        }
    }   
}
