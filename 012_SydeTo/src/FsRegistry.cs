/*
 * Stores per-user string settings under a fixed HKEY_CURRENT_USER key, with one subkey per
 * section. The U-prefixed variants pass values through Global.StrToHex and Global.HexToStr. On top
 * of those it keeps a most-recently-opened list of up to six .ecm project paths with timestamps,
 * held in section lastOpenedProj as values "1".."6" and "dt1".."dt6". Read, Write and DeleteValue
 * do the same string get, set and delete against any root key and subkey. WindowWrapper lets a raw
 * window handle stand where WinForms expects an IWin32Window owner.
 */
using System;

using System.Collections.Generic;

using System.Linq;


using Microsoft.Win32;

using System.IO;



namespace SydeTo {
    // Wraps a window handle, possibly owned by another process, as an IWin32Window.

    public class WindowWrapper : System.Windows.Forms.IWin32Window {

        public IntPtr Handle { get; private set; }

        // Constructor.  Stores the HWND that the other process owns so it can be accessed later.

        public WindowWrapper(IntPtr hwnd) {

            Handle = hwnd;

        }

    }



    public static class FsRegistry {

        /// <summary>
        /// Returns defaultValue when either the section subkey or the value is missing. A stored
        /// value that is not a string makes the cast throw.
        /// </summary>
        public static string GetSetting(string section, string key, string defaultValue = "") {

            string result = defaultValue;

            RegistryKey SettingKey = Registry.CurrentUser;

            SettingKey = SettingKey.OpenSubKey (@"SOFTWARE\VB and VBA Program Settings\SydeTo5\"+section);

            if (SettingKey == null) {

                return result;

            }

            object val = SettingKey.GetValue(key);

            if (val == null) {

                return result;

            } else {

                result = (string)val;

            }

            SettingKey.Close();

            return result;

        }

        

        public static void SaveSetting(string section, string key, string value) {

            RegistryKey SettingKey = Registry.CurrentUser;

            // CreateSubKey opens the subkey if it exists and creates the whole missing path
            // otherwise, so the first save to a new section works.
            SettingKey = SettingKey.CreateSubKey(@"SOFTWARE\VB and VBA Program Settings\SydeTo5\"+section);

            if (SettingKey == null) {

                return;

            }

            object val = value;

            SettingKey.SetValue(key, val);

            SettingKey.Close();

        }

        

        public static string UGetSetting(string section, string key, string defaultValue = "") {

            return Global.HexToStr(GetSetting(section, key));

        }

        

        public static void USaveSetting(string section, string key, string value) {

            SaveSetting(section, key, Global.StrToHex(value));

        }

        

        /// <summary>
        /// Moves newProj to the front of the recent list and stamps it with the current time. The
        /// list it reads is already filtered, so only existing .ecm paths survive the rewrite.
        /// </summary>
        public static void USaveProjSetting(string newProj) {

            List<string> projList = new List<string>();

            List<string> dtList = new List<string>();

            UGetAllProjSetting(projList, dtList);

            

            // Walks backwards so that RemoveAt does not shift entries that are still to be
            // checked. Every duplicate is removed, together with its matching timestamp.
            for (int i=projList.Count-1; i>=0; i--) {

                if (projList[i] == newProj) {

                    projList.RemoveAt(i);

                    dtList.RemoveAt(i);

                }

            }

            // Trims a full list to five so the insert keeps it at six. For example, A..F followed
            // by opening G gives G,A,B,C,D,E.
            if (projList.Count == 6) {

                projList.RemoveAt(5);

                dtList.RemoveAt(5);

            }

            projList.Insert(0, newProj);

            dtList.Insert(0, System.DateTime.Now.ToString());



            for (int i=0; i<6; i++) {

                if (i < projList.Count) {

                    USaveSetting("lastOpenedProj", (i+1).ToString(), projList[i]);

                    USaveSetting("lastOpenedProj", "dt"+(i+1).ToString(), dtList[i]);

                } else {

                    // Blanks the unused slots so entries dropped by filtering or trimming do not
                    // reappear.
                    USaveSetting("lastOpenedProj", (i+1).ToString(), "");

                    USaveSetting("lastOpenedProj", "dt"+(i+1).ToString(), "");

                }

            }

        }



        /// <summary>
        /// Fills the two lists in parallel, so index i of one matches index i of the other. A slot
        /// is skipped when its path is empty, lacks a lowercase ".ecm" extension, or no longer
        /// exists on disk. Skipped slots close up, so the results are compacted.
        /// </summary>
        public static void UGetAllProjSetting(List<string> projList, List<string> dtList) {

            projList.Clear();

            dtList.Clear();

            for (int i=0; i<6; i++) {

                string proj = UGetSetting("lastOpenedProj", (i+1).ToString());

                string dt = UGetSetting("lastOpenedProj", "dt"+(i+1).ToString());

                if (Path.GetExtension(proj)==".ecm" && File.Exists(proj)) {

                    projList.Add(proj);

                    dtList.Add(dt);

                }

            }

        }

        

        /// <summary>
        /// Same lookup as GetSetting, but relative to the given root key and subkey, and "" when
        /// anything is missing.
        /// </summary>
        public static string Read(RegistryKey group, string section, string key) {

            string result="";

            group = group.OpenSubKey(section);

            if (group == null) {

                return result;

            }

            object val = group.GetValue(key);

            if (val == null) {

                return result;

            } else {

                result = (string)val;

            }

            group.Close();

            return result;

        }



        public static void Write(RegistryKey group, string section, string key, string value) {

            // Opens writable first. If the subkey is absent, it tries to create it, swallowing any
            // exception, and returns silently when that also yields nothing.
            RegistryKey _group = group.OpenSubKey(section, true);       //make it can write

            if (_group == null) {

                try {

                    _group = group.CreateSubKey(section);

                }

                catch {}

                if (_group == null) {

                    return;

                }

            }

            object val = value;

            _group.SetValue(key, val);

            _group.Close();

        }

        

        public static void DeleteValue(RegistryKey group, string section, string key) {

            try {

                group = group.OpenSubKey(section, true);    //make it can write

                if (group == null) {

                    return;

                }

                // False means a missing value is ignored rather than thrown; any other exception
                // is swallowed by the catch.
                group.DeleteValue(key, false);

                group.Close();

            }catch (Exception) {}

        }

    }

}
