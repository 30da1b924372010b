/*
 * Static helpers that read, write, check, enumerate and delete Windows registry entries. Read,
 * write and the existence check pick their root from an integer selector: 0 is the 64-bit
 * local-machine view, 1 is the 32-bit view, and any other number is the current user.
 * WriteRegistry checks each write by reading the value back through ReadRegistry with retries off,
 * and repeats until the two match. The delete and enumeration helpers swallow every exception, so
 * a missing key gives a null result or does nothing.
 */
using System;
using Microsoft.Win32;

namespace PIE
{
    class CRegistry
    {

        private const int REG_HKEY_LOCAL_MACHINE_64 = 0;
        private const int REG_HKEY_LOCAL_MACHINE_32 = 1;
        private const int REG_HKEY_CURRENT_USER     = 2;
        /// <summary>
        /// Return the desired registry value from a keyname. 
        /// </summary>
        /// <param name="strKey">
        ///    Path of the key below the base key selected by HKEY.
        /// </param>
        /// <param name="strName">Name of the value that contains the Value</param>
        /// <param name="oDefault">Default value that is returned when no value is found</param>
        /// <param name="HKEY">Base key: 64-bit local machine, 32-bit local machine or current user</param>
        /// <param name="doRetries">Retry up to 10 times while the value is empty</param>
        /// <returns></returns>
        public static string ReadRegistry(string strKey, string strName, object oDefault, int HKEY, bool doRetries)
        {
            // An empty string means nothing has been found yet, so a value that exists but
            // converts to empty is handled like a missing one.
            string strResult = "";

            try
            {
                // With doRetries set, up to 11 attempts run, for countdown 10 down to 0, with a 50
                // ms pause before each one after the first. A value that never appears costs about
                // 500 ms before the default is used. Without doRetries, the break below stops the
                // loop after one attempt.
                for (int countdown = 10;
                    countdown >= 0 && strResult == "";
                    countdown--)
                {
                    // Skip a waiting period for the initial try.
                    if (countdown < 10)
                        System.Threading.Thread.Sleep(50);

                    RegistryKey baseRegistryKey;

                    if (HKEY == REG_HKEY_LOCAL_MACHINE_64)
                        baseRegistryKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, RegistryView.Registry64);
                    else if (HKEY == REG_HKEY_LOCAL_MACHINE_32)
                        baseRegistryKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, RegistryView.Registry32);
                    else
                        baseRegistryKey = Registry.CurrentUser;

                    // A missing path or a missing value name both leave the result empty for this
                    // attempt.
                    RegistryKey subKey = baseRegistryKey.OpenSubKey( strKey );

                    if (subKey != null)
                    {
                        object value = subKey.GetValue (strName);

                        if (value != null)
                            strResult = value.ToString();

                        subKey.Close();
                        baseRegistryKey.Close();

                    }

                    // Exit out if not looping for results.
                    if (strResult != "" || !doRetries)
                        break;

                }
            }
            catch (Exception err)
            {
                throw err;
            }


            // The default is applied only after all attempts. For example, a missing value with
            // oDefault 0 returns "0".
            if (strResult == "")
                strResult = oDefault.ToString();

            return strResult;
        }

        public static bool DoesRegistryKeyExist(string strKey, int HKEY)
        {
            RegistryKey baseRegistryKey;

            if (HKEY == REG_HKEY_LOCAL_MACHINE_64)
                baseRegistryKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, RegistryView.Registry64);
            else if (HKEY == REG_HKEY_LOCAL_MACHINE_32)
                baseRegistryKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, RegistryView.Registry32);
            else
                baseRegistryKey = Registry.CurrentUser;

            RegistryKey subKey = baseRegistryKey.OpenSubKey(strKey);
            if (subKey == null)
            {
                return false;
            }
            else
            {
                subKey.Close();
                return true;
            }
        }
        
        /// <summary>
        /// Removes one value under a local-machine key opened for writing, in the process's own
        /// 32/64-bit view. The false argument ignores a missing value. A missing key or denied
        /// access throws into the empty catch, so the failure is silent.
        /// </summary>
        public static void DeleteValue(string strKey, string strName )
        {
            try
            {
                RegistryKey baseRegistryKey = Registry.LocalMachine;
                RegistryKey subKey = baseRegistryKey.OpenSubKey(strKey, true);

                subKey.DeleteValue(strName, false);
                subKey.Close();

                baseRegistryKey.Close();
            }

            catch
            {

            }
        }


        public static bool WriteRegistry(string strKey, string strName, object oValue, int HKEY)
        {
            bool result = true;

            int tryCount = 10;
            int countdown;

            RegistryKey baseRegistryKey;
            RegistryKey subKey;


            // Null is stored as an empty string, because SetValue rejects null.
            if (oValue == null)
                oValue = "";

            try
            {
                // Up to 11 write-and-verify rounds run, with a 50 ms pause between them. The
                // result ends false only if every read-back differed.
                for (countdown = tryCount; countdown >= 0; countdown--)
                {
                    // Skip a waiting period for the initial try.
                    if (countdown < tryCount)
                        System.Threading.Thread.Sleep(50);

                    if (HKEY == REG_HKEY_LOCAL_MACHINE_64)
                        baseRegistryKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, RegistryView.Registry64);
                    else if (HKEY == REG_HKEY_LOCAL_MACHINE_32)
                        baseRegistryKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, RegistryView.Registry32);
                    else
                        baseRegistryKey = Registry.CurrentUser;

                    subKey = baseRegistryKey.CreateSubKey(strKey);
                    subKey.SetValue(strName, oValue);
                    subKey.Close();
                    baseRegistryKey.Close();

                    // Confirm the write did in fact write()
                    string sValue = ReadRegistry(strKey, strName, "", HKEY, false);

                    // If write did not read back the same --
                    if (String.Compare(sValue, Convert.ToString(oValue)) != 0)
                        result = false;
                    else
                    {
                        result = true;
                        break;
                    }
                }
                if (result == false)
                    return false;
            }
            catch (Exception err)
            {
                throw err;
            }

            return result;
        }


        /// <summary>
        /// Deletes strSubKey and everything below it, relative to strKey under the local machine,
        /// and silently ignores any failure.
        /// </summary>
        public static void DeleteRegSubKey(string strKey, string strSubKey)
        {
            try
            {
                RegistryKey baseRegistryKey = Registry.LocalMachine;
                RegistryKey SubKey = baseRegistryKey.OpenSubKey(strKey, true);

                SubKey.DeleteSubKeyTree(strSubKey);
                SubKey.Close();

                baseRegistryKey.Close();
            }

            catch
            {

            }
        }

        /// <summary>
        /// Returns the direct child key names of a local-machine key. It returns null, not an empty
        /// array, when the key has no children or cannot be opened.
        /// </summary>
        public static string[] ReadSubKeys(string strKey)
        {

            RegistryKey BaseKey, SubKey;
            string[] result = null;

            try
            {
                BaseKey = Registry.LocalMachine;

                SubKey = BaseKey.OpenSubKey(strKey);
                if (SubKey.SubKeyCount > 0)
                    result = SubKey.GetSubKeyNames();
                SubKey.Close();

                BaseKey.Close();
            }
            catch
            {
            }

            return result;
        }


        /// <summary>
        /// Returns value names with the same null rules as ReadSubKeys.
        /// </summary>
        public static string[] ReadValues(string strKey)
        {

            RegistryKey BaseKey, SubKey;
            string[] result = null;

            try
            {
                BaseKey = Registry.LocalMachine;
                SubKey = BaseKey.OpenSubKey(strKey);
                if (SubKey.ValueCount > 0)
                    result = SubKey.GetValueNames();
                SubKey.Close();

                BaseKey.Close();
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Always uses the 64-bit view, whatever the process bitness. A missing key is ignored.
        /// </summary>
        public static void DeleteKey_LocalMachine(string strKey)
        {
            try
            {
              RegistryKey baseRegistryKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, RegistryView.Registry64);


                baseRegistryKey.DeleteSubKeyTree(strKey);

                baseRegistryKey.Close();
            }

            catch { }
        }


        public static void DeleteKey_CurrentUser(string strKey)
        {
            try
            {
                RegistryKey baseRegistryKey = Registry.CurrentUser;

                baseRegistryKey.DeleteSubKeyTree(strKey);

                baseRegistryKey.Close();
            }

            catch { }
        }
    }


}
