/*
 * Keeps the trial and registration state, either in an INI file under common application data
 * (WinVersion 60 and up) or in the 32-bit HKLM registry view (older versions). CheckExpireDate is
 * the main entry point. It first migrates registry values into the INI when needed via
 * CopyP5ToRegINI, compares the stored key with EncryptKey of the install date, guards against the
 * clock moving backwards with a last-run date, and counts down a 30-day trial. A separate MP4 key
 * is stored by OffLineVerifyMp4Key/WriteMp4Key and checked by CheckRegMp4. That check uses a
 * weighted sum of the serial's hex groups and a machine value derived from the first network
 * interface's MAC address.
 */
using System;
using System.Linq;
using Microsoft.Win32;
using System.Windows.Forms;
using System.IO;
using System.Net.NetworkInformation;

namespace SydeTo
{
    static public class Register
    {
        /// <summary>
        /// WriteRegINI builds the same path inline, so the two must be changed together.
        /// </summary>
        static private string GetRegINIPath()
        {
            string strIniRegPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
                + "\\SymeRex\\SydeTo\\RegData.ini";

            return strIniRegPath;
        }

        /// <summary>
        /// A missing file yields "", and callers treat "" as "value absent".
        /// </summary>
        static public string ReadRegINI(string keyName)
        {
            string strIniRegPath = GetRegINIPath();
            if (!File.Exists(strIniRegPath))
                return "";

            string value = IniFile.Read( "SydeTo", keyName, strIniRegPath);
            return value;
        }

        /// <summary>
        /// Both directory levels are created before writing. Any exception is shown in a message
        /// box and reported as false.
        /// </summary>
        static public bool WriteRegINI(string keyName, string newValue)
        {
            try
            {
                string strIniRegPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
                + "\\SymeRex\\SydeTo\\RegData.ini";

                if(!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
                + "\\SymeRex"))
                    Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
                + "\\SymeRex");

                if(!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
                + "\\SymeRex\\SydeTo"))
                    Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
                + "\\SymeRex\\SydeTo");

                bool ret = IniFile.Write("SydeTo", keyName, newValue, strIniRegPath);
                return ret;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "WriteRegINI");
                return false;
            }
        }

        /// <summary>
        /// CheckExpireDate uses the INI's existence to decide on migration, and GetInstallDate uses
        /// it to pick the expired fallback.
        /// </summary>
        static public bool RegINIExists()
        {
            string strIniRegPath = GetRegINIPath();
            return (File.Exists(strIniRegPath));
        }

        /// <summary>
        /// The key comes from p5key. If that is empty and win32pci.dll exists in the system
        /// directory, the key comes from RegisterDate instead and the date from the DLL's creation
        /// time. Otherwise the date comes from DateP5\p5, falling back to today. The date is stored
        /// hex-encoded in DateP5, and the last-run date is read from LastDateP5 and written as
        /// LastDate5.
        /// </summary>
        static public void CopyP5ToRegINI()
        {
            string dt = "";
            string key = FsRegistry.Read(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32), "SOFTWARE\\SydeTo", "p5key");

            if (key == "" && File.Exists(Global.GetSystemDirectory() + "\\win32pci.dll"))
            {
                key = FsRegistry.Read(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32), "SOFTWARE\\SydeTo", "RegisterDate");

                if (key != "")
                {
                    System.IO.FileInfo fi = new System.IO.FileInfo(Global.GetSystemDirectory() + "\\win32pci.dll");
                    dt = fi.CreationTime.ToString();
                }
            }

            if (dt == "")
            {
                dt = FsRegistry.Read(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32), "SOFTWARE\\DateP5", "p5");

                if (dt == "")
                {
                    dt = DateTime.Now.ToString("yyyy/M/d");
                }
            }

            string timeLast = FsRegistry.Read(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32), "SOFTWARE\\SydeTo", "LastDateP5");

            if (timeLast == "")
            {
                timeLast = DateTime.Now.ToString("yyyy/M/d");
            }

            WriteRegINI("LastDate5", timeLast);
            WriteRegINI("DateP5", Global.StrToHex(dt));
            WriteRegINI("p5key", key);
        }

        /// <summary>
        /// Returns the stored value as written; GetSnMp4 differs by hex-decoding its value with
        /// HexToStr.
        /// </summary>
        static private string GetMp4Key()
        {
            string hexMp4Key;
            if (Global.WinVersion >= 60)
                hexMp4Key = ReadRegINI("p5key2");
            else
                hexMp4Key = FsRegistry.Read(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32), "SOFTWARE\\SydeTo", "p5key2");

            return hexMp4Key;
        }

        static private string GetSnMp4()
        {
            string hexMp4SN;
            if (Global.WinVersion >= 60)
                hexMp4SN = ReadRegINI("p5key3");
            else
                hexMp4SN = FsRegistry.Read(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32), "SOFTWARE\\SydeTo", "p5key3");

            return Global.HexToStr(hexMp4SN);
        }

        /// <summary>
        /// The serial must hold at least 16 hex characters, read as four 4-digit groups weighted 1,
        /// 3, 5 and 7. The machine key is subtracted, and the absolute value must equal the stored
        /// decimal key. Example: groups 0001, 0002, 0003, 0004 give 1+6+15+28 = 50; with machine
        /// key 41130 that is -41080, so the stored key must be 41080. Non-hex or short input throws
        /// here.
        /// </summary>
        static public bool CheckRegMp4()
        {
            string hexMKey = GetMp4Key();
            string hexMp4SN = GetSnMp4();

            if (hexMKey == "" || hexMp4SN == "")
                return false;

            Int32 intMachineKeyCheck = Convert.ToInt32(GetMachineKey());
            Int32 intKeyCheck = Convert.ToInt32(hexMp4SN.Substring(0, 4), 16)
                + Convert.ToInt32(hexMp4SN.Substring(4, 4), 16) * 3
                + Convert.ToInt32(hexMp4SN.Substring(8, 4), 16) * 5
                + Convert.ToInt32(hexMp4SN.Substring(12, 4), 16) * 7
                - intMachineKeyCheck;

            if (intKeyCheck < 0)
                intKeyCheck = -intKeyCheck;

            if (intKeyCheck != Convert.ToInt32(hexMKey))
                return false;

            return true;
        }

        /// <summary>
        /// Uses whichever interface GetAllNetworkInterfaces lists first; First throws if there is
        /// none.
        /// </summary>
        static public string GetMachineKey()
        {
            NetworkInterface networkInterface = NetworkInterface.GetAllNetworkInterfaces().First();
            return EncMAC(networkInterface.GetPhysicalAddress().ToString());
        }

        /// <summary>
        /// Colons are inserted right to left so that earlier positions stay valid: AABBCCDDEEFF
        /// becomes AA:BB:CC:DD:EE:FF. Addresses of any other length are returned unchanged.
        /// </summary>
        static public string GetMacAddress()
        {
            NetworkInterface networkInterface = NetworkInterface.GetAllNetworkInterfaces().First();
            string mac = networkInterface.GetPhysicalAddress().ToString();

            if (mac.Length == 12)
            {
                for (int i = 10; i > 0; i -= 2)
                {
                    mac = mac.Insert(i, ":");
                }
            }

            return mac;
        }

        /// <summary>
        /// Each hex byte pair is weighted by its pair index plus 13579, and the sum is raised to
        /// the next multiple of 1371; an exact multiple still goes up a full step. Example: "0102"
        /// gives 1*13579 + 2*13580 = 40739, 40739 % 1371 = 980, and the result is 40739 + 1371 -
        /// 980 = 41130.
        /// </summary>
        static private string EncMAC(string ad)
        {
            Int32 intMKey = 0;

            for (int i = 0; i < ad.Length; i += 2)
            {
                Int32 intM = Int32.Parse(ad.Substring(i, 2), System.Globalization.NumberStyles.HexNumber);
                intMKey += intM * (i / 2 + 13579);
            }

            return (intMKey + 1371 - intMKey % 1371).ToString();
        }

        /// <summary>
        /// On 60 and up the INI values are blanked and the HKCU copies deleted; otherwise the
        /// values are deleted from HKLM.
        /// </summary>
        static public void DeleteMp4Key()
        {
            if (Global.WinVersion >= 60)
            {
                WriteRegINI("p5key2", "");
                WriteRegINI("p5key3", "");
                WriteRegINI("mkey", "");

                FsRegistry.DeleteValue(Registry.CurrentUser, "SOFTWARE\\SydeTo", "p5key2");
                FsRegistry.DeleteValue(Registry.CurrentUser, "SOFTWARE\\SydeTo", "p5key3");
            }
            else
            {
                FsRegistry.DeleteValue(Registry.LocalMachine, "SOFTWARE\\SydeTo", "p5key2");
                FsRegistry.DeleteValue(Registry.LocalMachine, "SOFTWARE\\SydeTo", "p5key3");
                FsRegistry.DeleteValue(Registry.LocalMachine, "SOFTWARE\\SydeTo", "mkey");
            }
        }

        /// <summary>
        /// Uses the same weighted formula as CheckRegMp4. The four parts are concatenated and
        /// hex-encoded as the serial, so with 4-digit parts CheckRegMp4 reads back the same groups.
        /// </summary>
        static public void OffLineVerifyMp4Key(string key1, string key2, string key3, string key4, int machineKey)
        {
            Int32 intMKey = Convert.ToInt32(key1, 16)
                + Convert.ToInt32(key2, 16) * 3
                + Convert.ToInt32(key3, 16) * 5
                + Convert.ToInt32(key4, 16) * 7 - machineKey;

            if (intMKey < 0)
                intMKey = -intMKey;

            WriteMp4Key(Global.StrToHex(key1 + key2 + key3 + key4), intMKey.ToString(), machineKey.ToString());
        }

        /// <summary>
        /// On 60 and up the values go to the INI; otherwise they go to Registry.LocalMachine rather
        /// than the explicit 32-bit view used by the trial values.
        /// </summary>
        static public void WriteMp4Key(string hexSN, string vKey, string strCheckKey)
        {
            if (Global.WinVersion >= 60)
            {
                WriteRegINI("p5key2", vKey);
                WriteRegINI("p5key3", hexSN);
                WriteRegINI("mkey", strCheckKey);
            }
            else
            {
                FsRegistry.Write(Registry.LocalMachine, "SOFTWARE\\SydeTo", "p5key2", vKey);
                FsRegistry.Write(Registry.LocalMachine, "SOFTWARE\\SydeTo", "p5key3", hexSN);
                FsRegistry.Write(Registry.LocalMachine, "SOFTWARE\\SydeTo", "mkey", strCheckKey);
            }
        }

        /// <summary>
        /// Clears the HKLM values and the per-user VirtualStore copies, both plain and Wow6432Node,
        /// so that no copy can be read back later.
        /// </summary>
        static public void UnRegisterLocal()
        {
            FsRegistry.DeleteValue(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32), "SOFTWARE\\SydeTo", "RegisterDate");
            FsRegistry.DeleteValue(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32), "SOFTWARE\\SydeTo", "SN");
            FsRegistry.DeleteValue(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32), "SOFTWARE\\SydeTo", "p5key");

            FsRegistry.DeleteValue(Registry.CurrentUser, "Software\\Classes\\VirtualStore\\MACHINE\\SOFTWARE\\SydeTo", "RegisterDate");
            FsRegistry.DeleteValue(Registry.CurrentUser, "Software\\Classes\\VirtualStore\\MACHINE\\SOFTWARE\\SydeTo", "SN");
            FsRegistry.DeleteValue(Registry.CurrentUser, "Software\\Classes\\VirtualStore\\MACHINE\\SOFTWARE\\SydeTo", "p5key");
            FsRegistry.DeleteValue(Registry.CurrentUser, "Software\\Classes\\VirtualStore\\MACHINE\\SOFTWARE\\Wow6432Node\\SydeTo", "RegisterDate");
            FsRegistry.DeleteValue(Registry.CurrentUser, "Software\\Classes\\VirtualStore\\MACHINE\\SOFTWARE\\Wow6432Node\\SydeTo", "SN");
            FsRegistry.DeleteValue(Registry.CurrentUser, "Software\\Classes\\VirtualStore\\MACHINE\\SOFTWARE\\Wow6432Node\\SydeTo", "p5key");

            if (Global.WinVersion >= 60)
            {
                WriteRegINI("p5key", "");
            }
        }

        /// <summary>
        /// Returns 9999 when free or activated, -1 when expired, when the clock went backwards, or
        /// on an exception, and otherwise the days left out of 30.
        /// </summary>
        static public Int32 CheckExpireDate()
        {
            try
            {
                if (Global.RegisterFree == 1)
                {
                    return 9999;
                }

                // On 60 and up, registry data is migrated when the INI is missing, or when only
                // the registry holds a valid registration.
                if (Global.WinVersion >= 60 && !RegINIExists())
                    CopyP5ToRegINI();
                else if (Global.WinVersion >= 60 && !IsRegistered("INI") && IsRegistered("WndReg"))
                    CopyP5ToRegINI();

                string dt = GetInstallDate();
                string key = ReadKey();
                string timeLast;

                string activekey = ReadRegINI("activekey");

                // Activation needs both a key matching the install date and a non-empty activekey
                // in the INI.
                if ((key == EncryptKey(dt) || key == EncryptKey(dt.ToString())) && (!string.IsNullOrEmpty(activekey)))
                {
                    return 9999;
                }
                
                if (Global.WinVersion >= 60)
                    timeLast = ReadRegINI("LastDate5");
                else
                    timeLast = FsRegistry.Read(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32), "SOFTWARE\\SydeTo", "LastDate5");

                if (timeLast != "")
                {
                    DateTime lastTime;
                    if (DateTime.TryParse(timeLast, out lastTime))
                    {
                        // A last-run date in the future is treated as the clock being set back. An
                        // unparseable last-run date is ignored.
                        if (DateTime.Now.Subtract(lastTime).TotalDays < 0)
                            return -1;
                    }
                }

                // Today is stamped only after the comparison, so the next run compares against
                // this run.
                if (Global.WinVersion >= 60)
                    WriteRegINI("LastDate5", DateTime.Now.ToString("yyyy/M/d"));
                else
                    FsRegistry.Write(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32), "SOFTWARE\\SydeTo", "LastDate5", DateTime.Now.ToString("yyyy/M/d"));

                DateTime installTime;
                // An unparseable install date is replaced by today and stored, which starts the
                // trial again at day 0.
                if (!(DateTime.TryParse(dt, out installTime)))
                {
                    dt = DateTime.Now.ToString("yyyy/M/d");
                    SetInstallDate(dt);
                    installTime = DateTime.Parse(dt);
                }

                // TotalDays is truncated: 12.9 days gives 12 and returns 18, day 30 returns 0, and
                // day 31 returns -1.
                int dateDiff = (Int32)(DateTime.Now.Subtract(installTime).TotalDays);
                if (dateDiff > 30
                    || dateDiff < 0)
                {
                    return -1;
                }

                return 30 - dateDiff;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "CheckExpireDate");
                return -1;
            }
        }

        /// <summary>
        /// "INI" reads the INI; any other value reads the registry. A missing date falls back to
        /// today before the comparison.
        /// </summary>
        static public bool IsRegistered(string regType="WndReg")
        {
            string dt = "", key = "", hexDate = "";
            if (regType == "INI")
            {
                hexDate = ReadRegINI("DateP5");

                if (hexDate == "")
                {
                    dt = DateTime.Now.ToString("yyyy/M/d");
                }
                else
                    dt = Global.HexToStr(hexDate);

                key = ReadRegINI("p5key");
            }
            else
            {
                dt = FsRegistry.Read(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32), "SOFTWARE\\DateP5", "p5");

                if (dt == "")
                {
                    dt = DateTime.Now.ToString("yyyy/M/d");
                }

                key = FsRegistry.Read(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32), "SOFTWARE\\SydeTo", "p5key");
            }

            if (key == EncryptKey(dt) || key == EncryptKey(dt.ToString()))
                return true;
            else
                return false;
        }

        /// <summary>
        /// On 60 and up, an INI without DateP5 yields a date 100 days back, which CheckExpireDate
        /// treats as expired. With no INI at all, today is written as the start date. Older
        /// versions read the registry and seed it with today if the value is empty.
        /// </summary>
        static public string GetInstallDate()
        {
            string dt = "";
            string hexDate = "";
            if (Global.WinVersion >= 60)
            {
                hexDate = ReadRegINI("DateP5");

                if (hexDate == "")
                {
                    if (File.Exists(GetRegINIPath()))
                    {
                        DateTime dtExpired = DateTime.Now.AddDays(-100);
                        dt = dtExpired.ToString("yyyy/M/d");
                    }
                    else
                    {
                        dt = DateTime.Now.ToString("yyyy/M/d");
                        hexDate = Global.StrToHex(dt);
                        WriteRegINI("DateP5", hexDate);
                    }
                }
                else
                    dt = Global.HexToStr(hexDate);
            }
            else
            {
                dt = FsRegistry.Read(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32), "SOFTWARE\\DateP5", "p5");

                if (dt == "")
                {
                    dt = DateTime.Now.ToString("yyyy/M/d");
                    FsRegistry.Write(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32), "SOFTWARE\\DateP5", "p5", dt);
                }
            }

            return dt;
        }

        static public void SetInstallDate(string dateP5)
        {
            if (Global.WinVersion >= 60)
            {
                string hexDate = Global.StrToHex(dateP5);
                WriteRegINI("DateP5", hexDate);
            }
            else
                FsRegistry.Write(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32), "SOFTWARE\\DateP5", "p5", dateP5);
        }

        /// <summary>
        /// On 60 and up it returns false without touching the registry. Otherwise it writes a probe
        /// value, reads it back, and if the value matches, overwrites it with today, showing that
        /// HKLM is writable.
        /// </summary>
        static public bool RegisterTest()
        {
            try
            {
                string test = "2000/01/01";

                if (Global.WinVersion >= 60)
                    return false;

                FsRegistry.Write(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32), "SOFTWARE\\SydeTo", "regtest", test);

                if (test == FsRegistry.Read(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32), "SOFTWARE\\SydeTo", "regtest"))
                {
                    FsRegistry.Write(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32), "SOFTWARE\\SydeTo", "regtest", DateTime.Now.ToString("yyyy/M/d"));
                }
                else
                    return false;

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "RegisterTest");
                return false;
            }
        }

        /// <summary>
        /// IsExpired is cleared only when WriteKey reports success.
        /// </summary>
        static public void RegisterLocal()
        {
            string strKey = EncryptKey(GetInstallDate());

            if (!WriteKey(strKey))
                return;

            Global.IsExpired = false;
        }

        /// <summary>
        /// Any exception yields "", the same as a missing key.
        /// </summary>
        static public string ReadKey()
        {
            try
            {
                string strKey;
                if (Global.WinVersion >= 60)
                    strKey = ReadRegINI("p5key");
                else
                    strKey = FsRegistry.Read(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32), "SOFTWARE\\SydeTo", "p5key");

                return strKey;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Exceptions are caught here and reported with the permission message.
        /// </summary>
        static public bool WriteKey(string key)
        {
            try
            {
                if (Global.WinVersion >= 60)
                    WriteRegINI("p5key", key);
                else
                    FsRegistry.Write(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32), "SOFTWARE\\SydeTo", "p5key", key);

                return true;
            }
            catch
            {
                MessageBox.Show(Lang.GetResource("frmRegister","msgPermission",""));
                return false;
            }
        }

        /// <summary>
        /// Each character adds its code plus (index+1)*327. Example: "ab" gives (97+327) + (98+654)
        /// = 1176.
        /// </summary>
        static public string EncryptKey(string textToEncrypt)
        {
            Int32 intKey = 0;
            for (int intLen = 0; intLen < textToEncrypt.Length; intLen++)
            {
                intKey += Convert.ToInt32(textToEncrypt[intLen]) + (intLen + 1) * 327;
            }
            return intKey.ToString();
        }
    }
}
