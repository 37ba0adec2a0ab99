using System;
using System.IO;
using System.Windows.Forms;

namespace SydeTo
{
    public partial class frmConfigTemplate : Form
    {
        /// <summary>
        /// Lists the folders under AppPath\template; Save stores the chosen name in the project,
        /// whose folder copies that template when it is next prepared (Global.CopyTemplate).
        /// </summary>
        public frmConfigTemplate()
        {
            InitializeComponent();
        }

        private void frmConfigTemplate_Load(object sender, EventArgs e)
        {
            Lang.FormCultureLanguage(this);

            if (Directory.Exists(Global.AppPath + "\\template"))
            {
                foreach (string strDir in Directory.GetDirectories(Global.AppPath + "\\template"))
                {
                    lstTemplate.Items.Add(Path.GetFileName(strDir));
                }
            }

            int nIndex = lstTemplate.Items.IndexOf(Global.Fsp.Template);
            if (nIndex < 0)
            {
                nIndex = lstTemplate.Items.IndexOf("default");
            }
            lstTemplate.SelectedIndex = nIndex;
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            if (lstTemplate.SelectedIndex < 0)
            {
                return;
            }
            Global.Fsp.Template = lstTemplate.SelectedItem.ToString();
            Global.FspSaveInSingleProj();

            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
