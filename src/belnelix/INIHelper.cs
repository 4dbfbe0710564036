/*
 * Reads and writes key/value pairs in an INI file in the application folder through the Windows
 * profile API. Every public method ends in WriteStringBase or ReadStringBase, which turn section,
 * key and value into NUL-terminated UTF-8 byte arrays for the native calls. The typed readers pass
 * their default to the API as text, so a missing key returns it. They then convert the text back
 * and fall back to the default when conversion throws. Overloads without a section use the static
 * strSection, which all instances share.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace belnelix
{
    public class INIHelper
    {
        /// <summary>
        /// Full path, built once in the constructor; every read and write goes to this file.
        /// </summary>
        public string m_IniFile;
        /// <summary>
        /// Section for every overload that takes no section; it is static, so changing it affects
        /// all instances.
        /// </summary>
        public static string strSection = "SysPara";

        /// <summary>
        /// These string overloads leave the encoding to the marshaller; the helpers call the byte[]
        /// overloads below so that getBytes controls the encoding.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern bool WritePrivateProfileString(
                                        string section,
                                        string key,
                                        string val,
                                        string filePath);

        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section,
                                        string key, string def,
                                        byte[] retVal,
                                        int size, string filePath);

        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern bool WritePrivateProfileString(byte[] section,
                                        byte[] key, byte[] val,
                                        string filePath);

        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(byte[] section,
                                        byte[] key, byte[] def,
                                        byte[] retVal,
                                        int size, string filePath);



        private static byte[] getBytes(string s, string encodingName)
        {
            // Null stays null so the native call receives a null pointer, which the profile API
            // uses for its "all sections/keys" and "delete" meanings. The ANSI API reads up to a
            // NUL, so each array ends with one.
            return s == null ? null : Encoding.GetEncoding(encodingName).GetBytes(s + "\0");
        }

        private string ReadStringBase(string section, string key,
                                        string def, string fileName, string encodingName = "utf-8", int size = 1024)
        {
            var sectionBytes = getBytes(section, encodingName);
            var keyBytes = getBytes(key, encodingName);
            var defBytes = getBytes(def, encodingName);

            // A value that does not fit is cut by the API to size - 1 bytes (1023 with the
            // default), and the cut can split a multi-byte UTF-8 character.
            byte[] retVal = new byte[size];
            int count = GetPrivateProfileString(sectionBytes, keyBytes, defBytes, retVal, size, fileName);

            // count is how many bytes were copied, so only that part of the buffer is decoded.
            string rtn = Encoding.GetEncoding(encodingName).GetString(retVal, 0, count);

            // Trim drops leading and trailing whitespace, so a value stored with surrounding
            // spaces does not read back unchanged.
            return rtn.Trim();
        }

        private bool WriteStringBase(string section, string key, string value, string fileName, string encodingName = "utf-8")
        {
            // Returns the API's success flag; a null key or value reaches the API as a null
            // pointer, which removes the section or the key.
            return WritePrivateProfileString(getBytes(section, encodingName), getBytes(key, encodingName), getBytes(value, encodingName), fileName);
        }

        public INIHelper(string fileName)
        {
            // BaseDirectory normally ends in a separator, so fileName is appended directly and is
            // taken relative to the application folder.
            string path = AppDomain.CurrentDomain.BaseDirectory;
            m_IniFile = path + fileName;
        }

        public bool WriteStringEx(string Section, string Key, string Val)
        {
            bool bOK = WriteStringBase(Section, Key, Val, m_IniFile, "utf-8");
            return bOK;
        }
        public bool WriteString(string Key, string Val)
        {
            bool bOK = WriteStringBase(strSection, Key, Val, m_IniFile, "utf-8");
            return bOK;
        }




        public string ReadStringEx(string Section, string Key, string Default = "")
        {
            return ReadStringBase(Section, Key, Default, m_IniFile, "utf-8", 1024);
        }
        public string ReadString(string Key, string Default = "")
        {
            return ReadStringBase(strSection, Key, Default, m_IniFile, "utf-8", 1024);
        }


        public bool WriteFloat(string Section, string Key, float Val)
        {
            // float.ToString uses the current culture, so ReadFloat needs a culture with the same
            // decimal separator to read the value back.
            bool bOK = WriteStringEx(Section, Key, Val.ToString());
            return bOK;
        }

        public float ReadFloat(string Section, string Key, float Default)
        {
            string temp;
            // An empty or non-numeric stored value makes Convert throw, and the catch returns
            // Default.
            temp = ReadStringEx(Section, Key, Default.ToString());

            try
            {
                return Convert.ToSingle(temp);
            }
            catch
            {
                return Default;
            }
        }

        #region double
        public bool WriteDouble(string Section, string Key, double Val)
        {
            // Goes straight to WriteStringBase rather than WriteStringEx; both write UTF-8 to the
            // same file.
            bool bOK = WriteStringBase(Section, Key, Val.ToString(), m_IniFile, "utf-8");
            return bOK;
        }
        public bool WriteDouble(string Key, double Val)
        {
            bool bOK = WriteStringBase(strSection, Key, Val.ToString(), m_IniFile, "utf-8");
            return bOK;
        }
        public double ReadDouble(string Section, string Key, double Default)
        {
            string temp;
            temp = ReadStringEx(Section, Key, Default.ToString());

            try
            {
                return Convert.ToDouble(temp);
            }
            catch
            {
                return Default;
            }
        }
        /// <summary>
        /// Reads from strSection and uses the same fallback as the sectioned overload.
        /// </summary>
        public double ReadDouble(string Key, double Default)
        {
            string temp;
            temp = ReadString(Key, Default.ToString());

            try
            {
                return Convert.ToDouble(temp);
            }
            catch
            {
                return Default;
            }
        }
        #endregion

        #region int
        public bool WriteInt(string Section, string Key, int Val)
        {
            bool bOK = WriteStringEx(Section, Key, Val.ToString());
            return bOK;
        }
        public bool WriteInt(string Key, int Val)
        {
            bool bOK = WriteStringEx(strSection, Key, Val.ToString());
            return bOK;
        }
        /// <summary>
        /// Unsigned overload, so values above int.MaxValue can be written; ReadIntEx hits an
        /// overflow on them and returns its default.
        /// </summary>
        public bool WriteInt(string Section, string Key, UInt32 Val)
        {
            bool bOK = WriteStringEx(Section, Key, Val.ToString());
            return bOK;
        }

        public int ReadIntEx(string Section, string Key, int Default = 0)
        {
            string temp;
            temp = ReadStringEx(Section, Key, Default.ToString());
            try
            {
                // Convert.ToInt32 takes an optional sign and whitespace but no decimals or hex, so
                // 12.5 or 0x10 fall back to Default.
                return Convert.ToInt32(temp);
            }
            catch
            {
                return Default;
            }
        }

        public int ReadInt(string Key, int Default = 0)
        {
            string temp;
            temp = ReadString(Key, Default.ToString());
            try
            {
                return Convert.ToInt32(temp);
            }
            catch
            {
                return Default;
            }
        }
        #endregion

        #region bool
        public bool WriteBool(string Section, string Key, bool Val)
        {
            // bool.ToString writes True or False, which ReadBoolEx parses back.
            bool bOK = WriteStringEx(Section, Key, Val.ToString());
            return bOK;
        }

        public bool WriteBool(string Key, bool Val)
        {
            bool bOK = WriteStringEx(strSection, Key, Val.ToString());
            return bOK;
        }
        public bool ReadBoolEx(string Section, string Key, bool Default)
        {
            string temp;
            temp = ReadStringEx(Section, Key, Default.ToString());
            try
            {
                // Convert.ToBoolean takes true or false in any case; 1, 0, yes and no throw and
                // give Default.
                return Convert.ToBoolean(temp);
            }
            catch
            {
                return Default;
            }
        }

        public bool ReadBool(string Key, bool Default = false)
        {
            string temp;
            // ReadStringEx with strSection reads the same value as ReadString would.
            temp = ReadStringEx(strSection, Key, Default.ToString());
            try
            {
                return Convert.ToBoolean(temp);
            }
            catch
            {
                return Default;
            }
        }
        #endregion

    }//class
}
