/*
 * Reads and writes one INI file through private-profile calls in NativeMethods, using a path fixed
 * at construction. The indexer getter, GetValue, ReadString and ReadInteger read text into a
 * 256-character buffer. They differ only in the default they pass for a missing key and in
 * ReadInteger's parse. The indexer setter, WriteString and DeleteValue all go through one write
 * call. GetKeys instead reads raw bytes and splits them into key names.
 */
using System;
using System.Text;
using Utility;

namespace DalroVik.fol_main.code
{
    class IniFile
    {
        private string filePath;

        public IniFile(string filePath)
        {
            this.filePath = filePath;
        }

        /// <summary>
        /// The getter offers no caller default; use GetValue or ReadString when a missing key needs
        /// one.
        /// </summary>
        public string this[string section, string key]
        {
            get
            {
                // Values must fit this 256-character buffer.
                StringBuilder sb = new StringBuilder(256);

                NativeMethods.GetPrivateProfileString(section, key, string.Empty, sb, sb.Capacity, filePath);

                return sb.ToString();
            }
            set
            {
                // A null value removes the key; DeleteValue depends on this.
                NativeMethods.WritePrivateProfileString(section, key, value, filePath);
            }
        }

        /// <summary>
        /// Same as ReadString; defaultvalue comes back when the key is absent.
        /// </summary>
        public string GetValue(string section, string key, string defaultvalue)
        {
            StringBuilder sb = new StringBuilder(256);

            NativeMethods.GetPrivateProfileString(section, key, defaultvalue, sb, sb.Capacity, filePath);

            return sb.ToString();
        }

        public String ReadString(string section, string key, String defaultvalue)
        {
            StringBuilder tmp = new StringBuilder(256);

            NativeMethods.GetPrivateProfileString(section, key, defaultvalue, tmp, tmp.Capacity, filePath);

            return tmp.ToString();
        }

        public int ReadInteger(string section, string key, int defaultint)
        {
            StringBuilder tmp = new StringBuilder(256);

            NativeMethods.GetPrivateProfileString(section, key, defaultint.ToString(), tmp, tmp.Capacity, filePath);

            int result;
            // A missing key yields defaultint through the default string, but a present
            // non-numeric value yields 0.
            int.TryParse(tmp.ToString(), out result);

            return result;
        }

        /// <summary>
        /// Passing null here deletes the key, as the indexer setter does.
        /// </summary>
        public void WriteString(string section, string key, string value)
        {
            NativeMethods.WritePrivateProfileString(section, key, value, filePath);
        }

        public string[] GetKeys(string section)
        {
            var returnBytes = new byte[2048];

            // A null key asks for all key names in the section, separated by '\0' and limited to
            // this 2048-byte buffer.
            var byteCount = NativeMethods.GetPrivateProfileStringByByteArray(section, null, string.Empty, returnBytes, (uint)returnBytes.Length, filePath);

            string keys = "";

            // The count covers each key with its trailing '\0', so dropping one byte stops Split
            // from returning a trailing empty entry: "a\0b\0" (count 4) decodes as "a\0b", giving
            // ["a","b"].
            if (byteCount > 0)
                keys = Encoding.Default.GetString(returnBytes, 0, (int)byteCount - 1);

            return keys.Split('\0');

        }

        public void DeleteValue(string section, string key)
        {
            NativeMethods.WritePrivateProfileString(section, key, null, filePath);
        }
    }
}
