// Stand-in: System.Management (WMI), only the members Aero (frmAero) and SydeTo (frmConfig) call:
// new ManagementClass("Win32_Service"), GetInstances(), the ManagementObject indexer and InvokeMethod.
// Win32_Service has one instance, UxSms (the desktop composition service), whose State ("Running" or
// "Stopped") StartService and StopService change. The state lives in <temp>/wmi/UxSms.state so that
// it lasts from one process to the next (Aero.exe stop, then Aero.exe start); no file is Running.
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementClass
    {
        private string m_path;

        public ManagementClass(string path)
        {
            m_path = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            List<ManagementObject> list = new List<ManagementObject>();
            if (m_path == "Win32_Service")
            {
                list.Add(new ManagementObject("UxSms"));
            }
            return new ManagementObjectCollection(list);
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private List<ManagementObject> m_list;

        internal ManagementObjectCollection(List<ManagementObject> list)
        {
            m_list = list;
        }

        public IEnumerator GetEnumerator()
        {
            return m_list.GetEnumerator();
        }
    }

    public class ManagementObject
    {
        private string m_name;

        internal ManagementObject(string name)
        {
            m_name = name;
        }

        private string StateFile
        {
            get { return Path.Combine(Path.Combine(Path.GetTempPath(), "wmi"), m_name + ".state"); }
        }

        public object this[string propertyName]
        {
            get
            {
                if (propertyName == "Name")
                {
                    return m_name;
                }
                if (propertyName == "State")
                {
                    return File.Exists(StateFile) ? File.ReadAllText(StateFile).Trim() : "Running";
                }
                return null;
            }
        }

        // Win32_Service's return values: 0 done, 6 service not active, 10 service already running.
        public object InvokeMethod(string methodName, object[] args)
        {
            string state = (string)this["State"];
            if (methodName == "StartService")
            {
                if (state == "Running")
                {
                    return 10u;
                }
                state = "Running";
            }
            else if (methodName == "StopService")
            {
                if (state != "Running")
                {
                    return 6u;
                }
                state = "Stopped";
            }
            else
            {
                throw new NotSupportedException(methodName);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(StateFile));
            File.WriteAllText(StateFile, state);
            return 0u;
        }
    }
}
