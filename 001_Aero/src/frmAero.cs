/*
 * Shows a borderless status window while it starts or stops the UxSms Windows service through WMI,
 * as the passed command asks. Load sets the label and enables tmrAero. Its tick sends one start or
 * stop request and then enables tmrCheckState. That timer polls the service state on each tick and
 * closes the form when the state matches the command or after 50 ticks. On closing, the last
 * polled state is saved as "1" or "0", unless no poll has happened.
 */
using System;
using System.Windows.Forms;
using System.Management;
using SydeTo;

namespace Aero
{
    public partial class frmAero : Form
    {
        /// <summary>
        /// Counts the state-check ticks; the form gives up after 50.
        /// </summary>
        private int m_nElapseTime;

        private string m_cmdAero = "";
        private string m_curAeroState = "";

        public frmAero(string cmdAero)
        {
            InitializeComponent();
            m_cmdAero = cmdAero;
        }

        private void frmAero_Load(object sender, EventArgs e)
        {
            if (m_cmdAero == "stop")
            {
                lAeroState.Text = "Closing Aero ...";
            }
            else if (m_cmdAero == "start")
            {
                lAeroState.Text = "Starting Aero ...";
            }
            m_nElapseTime = 0;
            // Marks that no state has been read yet; FormClosing saves nothing while this value
            // holds.
            m_curAeroState = "noservice";

            tmrAero.Enabled = true;
        }

        private void frmAero_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_curAeroState == "noservice")
            {
                return;
            }
            else if (m_curAeroState == "Running")
            {
                // Records the last polled state: "1" when running, "0" for any other value,
                // including the empty one.
                FsRegistry.SaveSetting("configure", "AeroState", "1");
            }
            else
            {
                FsRegistry.SaveSetting("configure", "AeroState", "0");
            }
        }

        private void tmrAero_Tick(object sender, EventArgs e)
        {
            // Disabled first so the service request is sent only once.
            tmrAero.Enabled = false;

            // An unknown command closes the form without touching the service, and because the
            // state is still "noservice", nothing is saved.
            if (m_cmdAero != "stop" && m_cmdAero != "start")
            {
                this.Close();
                return;
            }

            // Scans the Win32_Service instances for the one named UxSms. If none matches, no
            // request is sent, but polling still starts.
            ManagementClass mClass = new ManagementClass("Win32_Service");
            foreach (ManagementObject o in mClass.GetInstances())
            {
                if (o["Name"].ToString() == "UxSms")
                {
                    if (m_cmdAero == "stop")
                    {
                        o.InvokeMethod("StopService", null);
                    }
                    else if (m_cmdAero == "start")
                    {
                        o.InvokeMethod("StartService", null);
                    }
                    break;
                }
            }
            tmrCheckState.Enabled = true;
        }

        private string getAeroState()
        {
            ManagementClass mClass = new ManagementClass("Win32_Service");
            foreach (ManagementObject o in mClass.GetInstances())
            {
                if (o["Name"].ToString() == "UxSms")
                {
                    // An absent service makes this method return "", which FormClosing saves as
                    // "0".
                    return o["State"].ToString();
                }
            }
            return "";
        }

        private void tmrCheckState_Tick(object sender, EventArgs e)
        {
            m_nElapseTime++;

            m_curAeroState = getAeroState();
            
            // For stop, any state other than Running counts as done, so a pending stop also ends
            // the wait.
            if (m_cmdAero == "stop" && m_curAeroState != "Running")
            {
                Close();
                return;
            }

            if (m_cmdAero == "start" && m_curAeroState == "Running")
            {
                Close();
                return;
            }

            // With the timer's default 100 ms interval, 50 ticks is about five seconds, after
            // which the form closes whatever the state.
            if (m_nElapseTime == 50)
            {
                Close();
            }
        }
    }
}
