using System;
using System.Windows.Forms;

namespace SydeTo
{
    public partial class frmSelectMonitor : Form
    {
        /// <summary>
        /// Lists the monitors found by Global.GetAllMonitorInfo; OK stores the chosen one in
        /// Global.nSelectedMonitorIndex.
        /// </summary>
        public frmSelectMonitor()
        {
            InitializeComponent();
        }

        private void frmSelectMonitor_Load(object sender, EventArgs e)
        {
            Lang.FormCultureLanguage(this);

            string strItem = Lang.GetResource(this.Name, "msgMonitor", "");
            string strPrimary = Lang.GetResource(this.Name, "msgPrimary", "");
            for (int i = 0; i < Global.nMonitors; i++)
            {
                RECT rc = Global.monitorRect[i];
                string s = strItem.Replace("%s1", (i + 1).ToString());
                s = s.Replace("%s2", (rc.Right - rc.Left).ToString() + "x" + (rc.Bottom - rc.Top).ToString());
                s = s.Replace("%s3", Global.monitorName[i]);
                if (i == Global.nPrimaryMonitorIndex)
                {
                    s += strPrimary;
                }
                lstMonitor.Items.Add(s);
            }

            if (Global.nSelectedMonitorIndex >= 0 && Global.nSelectedMonitorIndex < lstMonitor.Items.Count)
            {
                lstMonitor.SelectedIndex = Global.nSelectedMonitorIndex;
            }
            else if (lstMonitor.Items.Count > 0)
            {
                lstMonitor.SelectedIndex = 0;
            }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            if (lstMonitor.SelectedIndex < 0)
            {
                return;
            }
            Global.nSelectedMonitorIndex = lstMonitor.SelectedIndex;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
