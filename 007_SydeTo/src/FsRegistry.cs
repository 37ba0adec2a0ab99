/*
 * Reads and writes per-user string settings in the registry and keeps a recent-projects list of up
 * to six entries. GetSetting and SaveSetting use one subkey per section under the SydeTo5 branch
 * of the current user hive. The U-prefixed pair passes values through Global.StrToHex on save and
 * Global.HexToStr on load, so a value must be read back with the same pair that wrote it. Read,
 * Write and DeleteValue do the same kind of work under any root key the caller passes.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.IO;

namespace SydeTo
{
    public static class FsRegistry
    {
        /// <summary>
        /// Opens the section read-only and returns defaultValue when the subkey or the named value
        /// is missing. The key is closed on each path that opened it.
        /// </summary>
        public static string GetSetting(string section, string key, string defaultValue = "")
        {
            string strResult = defaultValue;

            RegistryKey key1 = Registry.CurrentUser;
            key1 = key1.OpenSubKey(@"SOFTWARE\VB and VBA Program Settings\SydeTo5\" + section, false);
            if (key1 == null)
            {
                return strResult;
            }// if

            object objValue = key1.GetValue(key);
            if (objValue == null)
            {
                key1.Close();
                return strResult;
            }// if

            // A value stored with a non-string registry kind, such as a DWORD, makes this cast
            // throw InvalidCastException.
            strResult = (string)objValue;
            key1.Close();

            return strResult;
        }// GetSetting()

        public static void SaveSetting(string section, string key, string value)
        {
            RegistryKey key1 = Registry.CurrentUser;
            // CreateSubKey opens the section for writing and first creates it and any missing
            // parent keys, so a new section needs no separate setup.
            key1 = key1.CreateSubKey(@"SOFTWARE\VB and VBA Program Settings\SydeTo5\" + section);
            if (key1 == null)
            {
                return;
            }// if

            object objValue = value;
            key1.SetValue(key, objValue);
            key1.Close();
        }// SaveSetting()

        public static string UGetSetting(string section, string key, string defaultValue = "")
        {
            return Global.HexToStr(GetSetting(section, key, ""));
        }// UGetSetting()

        public static void USaveSetting(string section, string key, string value)
        {
            SaveSetting(section, key, Global.StrToHex(value));
        }// USaveSetting()

        /// <summary>
        /// Moves newProj to slot 1 with the current time and keeps at most six entries. Example:
        /// with A, B, C stored and newProj B, the result is B, A, C in slots 1 to 3, and slots 4 to
        /// 6 are cleared. With six entries stored and a new project, the sixth is dropped.
        /// </summary>
        public static void USaveProjSetting(string newProj)
        {
            List<string> projList = new List<string>();
            List<string> dtList = new List<string>();
            UGetAllProjSetting(projList, dtList);

            // Walks backward so RemoveAt does not shift entries that are still unchecked. The
            // timestamp at the same index is removed too, which keeps both lists aligned.
            for (int i = projList.Count - 1; i >= 0; i--)
            {
                if (projList[i] == newProj)
                {
                    projList.RemoveAt(i);
                    dtList.RemoveAt(i);
                }// if
            }// for

            if (projList.Count == 6)
            {
                projList.RemoveAt(5);
                dtList.RemoveAt(5);
            }// if

            projList.Insert(0, newProj);
            dtList.Insert(0, DateTime.Now.ToString());

            // Writes all six slots every time, and empty strings clear the unused ones so older
            // entries do not linger.
            for (int i = 0; i < 6; i++)
            {
                if (i < projList.Count)
                {
                    USaveSetting("lastOpenedProj", (i + 1).ToString(), projList[i]);
                    USaveSetting("lastOpenedProj", "dt" + (i + 1).ToString(), dtList[i]);
                }// if
                else
                {
                    USaveSetting("lastOpenedProj", (i + 1).ToString(), "");
                    USaveSetting("lastOpenedProj", "dt" + (i + 1).ToString(), "");
                }// else
            }// for
        }// USaveProjSetting

        /// <summary>
        /// Keeps only entries whose extension is exactly ".ecm" (compared case-sensitively) and
        /// whose file still exists. Skipped slots leave no gap, so index i of projList always
        /// matches index i of dtList.
        /// </summary>
        public static void UGetAllProjSetting(List<string> projList, List<string> dtList)
        {
            projList.Clear();
            dtList.Clear();

            for (int i = 0; i < 6; i++)
            {
                string strProj = UGetSetting("lastOpenedProj", (i + 1).ToString(), "");
                string strTime = UGetSetting("lastOpenedProj", "dt" + (i + 1).ToString(), "");

                if (Path.GetExtension(strProj) == ".ecm" && File.Exists(strProj))
                {
                    projList.Add(strProj);
                    dtList.Add(strTime);
                }// if
            }// for
        }// UGetAllProjSetting()

        /// <summary>
        /// Returns an empty string when the subkey or value is missing. The parameter is reused for
        /// the opened subkey, so the caller's own key is neither changed nor closed.
        /// </summary>
        public static string Read(RegistryKey group, string section, string key)
        {
            string strResult = "";

            group = group.OpenSubKey(section, false);
            if (group == null)
            {
                return strResult;
            }// if

            object objValue = group.GetValue(key);
            if (objValue == null)
            {
                group.Close();
                return strResult;
            }// if

            strResult = (string)objValue;
            group.Close();

            return strResult;
        }// Read()

        /// <summary>
        /// Opens the section writable and creates it only when it does not exist. An exception from
        /// CreateSubKey is swallowed, and the write is then skipped without notice.
        /// </summary>
        public static void Write(RegistryKey group, string section, string key, string value)
        {
            RegistryKey objKey1 = group;
            objKey1 = objKey1.OpenSubKey(section, true);
            if (objKey1 == null)
            {
                {
                    try
                    {
                        objKey1 = group.CreateSubKey(section);
                    }
                    catch
                    {
                        // do nothing
                    }
                }
                if (objKey1 == null)
                {
                    return;
                }// if
            }// if

            object objValue = value;
            objKey1.SetValue(key, objValue);
            objKey1.Close();
        }// Write()

        /// <summary>
        /// Removing a value that is absent does not fail (the false argument), and any exception,
        /// such as a denied access, is swallowed.
        /// </summary>
        public static void DeleteValue(RegistryKey group, string section, string key)
        {
            try
            {
                group = group.OpenSubKey(section, true);
                if (group == null)
                {
                    return;
                }// if

                group.DeleteValue(key, false);
                group.Close();
            }
            catch (Exception)
            {
                // do nothing
            }
        }// DeleteValue()
    }// class FsRegistry
}
