using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using SydeTo;

namespace zaldaTo
{
    /// <summary>
    /// Uploads the project, packed in the DalvoTro 7 format, into a folder of the upload server
    /// through the scip2 control.
    /// </summary>
    public partial class frmUpload : Form
    {
        private CFolderTree m_Tree = new CFolderTree();
        private string m_strTempFolder = "";
        private string m_strExit = "";
        private string m_strCancel = "";
        private bool m_bCancel;
        private bool m_bFinish;

        public frmUpload()
        {
            InitializeComponent();
        }

        private void frmUpload_Load(object sender, EventArgs e)
        {
            m_strExit = Lang.GetResource("frmCommon", "btnExit", "Exit");
            m_strCancel = Lang.GetResource("frmCommon", "btnCancel", "Cancel");
            Lang.FormCultureLanguage(this);

            // A project uploaded before goes back to its server, folder and document.
            txtUrl.Text = (Global.Fsp.ScipServerUrl != "") ? Global.Fsp.ScipServerUrl : FsRegistry.GetSetting("upload", "url", "");
            txtAccount.Text = FsRegistry.GetSetting("upload", "account", "");
            cmdUpload.Enabled = false;
        }

        private void frmUpload_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Refused while the packing or upload loop runs; the Exit button shows the cancel
            // text then.
            if (cmdExit.Text == m_strCancel)
            {
                e.Cancel = true;
                return;
            }
            if (Directory.Exists(m_strTempFolder))
                Global.FsDeleteFolder(m_strTempFolder);
        }

        private void cmdConnect_Click(object sender, EventArgs e)
        {
            FsRegistry.SaveSetting("upload", "url", txtUrl.Text);
            FsRegistry.SaveSetting("upload", "account", txtAccount.Text);

            cmdConnect.Enabled = false;
            cmdUpload.Enabled = false;
            tvFolder.Nodes.Clear();
            lStatus.Text = Lang.GetResource(Name, "msgConnecting", "Connecting ...");
            axscip21.GetFolder(txtUrl.Text, txtAccount.Text, txtPassword.Text, "");
        }

        /// <summary>
        /// The answer lists the folders as &lt;folder id pid name uploadable/&gt;, parents first.
        /// </summary>
        private void axscip21_OnGetFolderFinished(object sender, EventArgs e)
        {
            cmdConnect.Enabled = true;
            XmlDocument xmlResult = new XmlDocument();
            xmlResult.XmlResolver = null;
            xmlResult.LoadXml(axscip21.Response.Trim());
            if (ShowError(xmlResult))
            {
                lStatus.Text = "";
                return;
            }

            m_Tree.Clear();
            foreach (XmlElement xeFolder in xmlResult.DocumentElement.SelectNodes("folder"))
            {
                CFolderNode node = new CFolderNode();
                node.m_nID = Convert.ToInt32(xeFolder.GetAttribute("id"));
                node.m_nPID = Convert.ToInt32(xeFolder.GetAttribute("pid"));
                node.m_strName = xeFolder.GetAttribute("name");
                node.m_bUploadable = (xeFolder.GetAttribute("uploadable") == "1");
                CFolderNode pNode = m_Tree.FindNode(node.m_nPID);
                if (pNode != null)
                    m_Tree.Add(node, pNode);
            }
            // Folders that hold no uploadable folder are not offered.
            m_Tree.TrimLeafNodes();

            Dictionary<CFolderNode, TreeNode> dicNodes = new Dictionary<CFolderNode, TreeNode>();
            for (CFolderNode node = m_Tree.GetNextNode(m_Tree.m_RootNode); node != null; node = m_Tree.GetNextNode(node))
            {
                TreeNode tn = new TreeNode(node.m_strName);
                tn.Tag = node;
                if (node.m_Parent == m_Tree.m_RootNode)
                    tvFolder.Nodes.Add(tn);
                else
                    dicNodes[node.m_Parent].Nodes.Add(tn);
                dicNodes[node] = tn;
            }
            tvFolder.ExpandAll();
            lStatus.Text = "";
            CFolderNode prjNode = (Global.Fsp.ScipServerFolderID != "") ? m_Tree.FindNode(Convert.ToInt32(Global.Fsp.ScipServerFolderID)) : null;
            if (prjNode != null && prjNode.m_bUploadable)
                m_Tree.m_SelLeafNode = prjNode;
            if (m_Tree.m_SelLeafNode != null)
                tvFolder.SelectedNode = dicNodes[m_Tree.m_SelLeafNode];
        }

        private void tvFolder_AfterSelect(object sender, TreeViewEventArgs e)
        {
            CFolderNode node = (CFolderNode)e.Node.Tag;
            cmdUpload.Enabled = node.m_bUploadable;
            if (node.m_bUploadable)
                m_Tree.m_SelLeafNode = node;
        }

        private void cmdUpload_Click(object sender, EventArgs e)
        {
            m_bCancel = false;
            m_bFinish = false;
            cmdUpload.Enabled = false;
            cmdConnect.Enabled = false;
            tvFolder.Enabled = false;
            cmdExit.Text = m_strCancel;

            do
            {
                m_strTempFolder = Path.GetTempPath() + "_fsupload_" + Path.GetRandomFileName();
            } while (Directory.Exists(m_strTempFolder));
            string strDalvoTro7Folder = m_strTempFolder + "\\" + Path.GetFileNameWithoutExtension(Global.SingleProjectFile);

            string strPacking = Lang.GetResource(Name, "msgPacking", "Packing Files");
            if (!CZaldaToHelper.ConvertToDalvoTro7(this, lStatus, ProgressBar1, Lang.GetResource("frmCommon", "msgCancel", ""),
                                                   strPacking, strDalvoTro7Folder, ref m_bCancel, CZaldaToHelper.MSG_TYPE.UPLOAD))
            {
                cmdExit.Text = m_strExit;
                return;
            }
            string strZip = strDalvoTro7Folder + ".zip";
            ZipFile.CreateFromDirectory(strDalvoTro7Folder, strZip);

            // Content ID 0 uploads a new document; the project's own ID adds a version to it, in
            // the folder it was uploaded to.
            int nDocID = 0;
            if (Global.Fsp.ScipServerUrl == txtUrl.Text && Global.Fsp.ScipServerFolderID == m_Tree.m_SelLeafNode.m_nID.ToString() && Global.Fsp.ScipServerContentID != "")
                nDocID = Convert.ToInt32(Global.Fsp.ScipServerContentID);
            axscip21.PutFile(txtUrl.Text, txtAccount.Text, txtPassword.Text, m_Tree.m_SelLeafNode.m_nID, nDocID, strZip);

            int nProgress = 0;
            // Ends at 100, or when the server answers early (an error).
            while (nProgress != 100 && !m_bFinish)
            {
                nProgress = axscip21.UploadingProgress;
                ProgressBar1.Value = nProgress;
                lStatus.Text = Lang.GetResource(Name, "msgUploading", "Uploading ...") + " (" + nProgress + "%)";

                Application.DoEvents();
                Thread.Sleep(300);

                if (m_bCancel)
                {
                    axscip21.CancelPutFile();
                    cmdExit.Text = m_strExit;
                    lStatus.Text = Lang.GetResource(Name, "msgCancel", "Upload has been canceled!");
                    MessageBox.Show(this, lStatus.Text);
                    return;
                }
            }
        }

        private void axscip21_OnPutFileFinished(object sender, EventArgs e)
        {
            m_bFinish = true;
            XmlDocument xmlResult = new XmlDocument();
            xmlResult.XmlResolver = null;
            try
            {
                xmlResult.LoadXml(axscip21.Response.Trim());
            }
            catch (XmlException)
            {
                MessageBox.Show(this, Lang.GetResource(Name, "scipError", "") + "\n" + axscip21.Response);
                cmdExit.Text = m_strExit;
                Close();
                return;
            }
            cmdExit.Text = m_strExit;
            if (!ShowError(xmlResult))
            {
                Global.Fsp.ScipServerUrl = txtUrl.Text;
                Global.Fsp.ScipServerFolderID = m_Tree.m_SelLeafNode.m_nID.ToString();
                Global.Fsp.ScipServerContentID = xmlResult.DocumentElement.SelectSingleNode("docID").InnerText;
                Global.FspSaveInSingleProj();
                ProgressBar1.Value = 100;
                MessageBox.Show(this, Lang.GetResource(Name, "msgComplete", "Upload complete!"));
            }
            Close();
        }

        /// <summary>
        /// Shows the server's errInfo code as its "msg_" text, or the generic text with the code.
        /// </summary>
        private bool ShowError(XmlDocument xmlResult)
        {
            XmlNode oElt = xmlResult.DocumentElement.SelectSingleNode("errInfo");
            if (oElt == null)
                return false;
            string strError = Lang.GetResource(Name, "msg_" + oElt.InnerText, "");
            if (strError != "")
                MessageBox.Show(this, strError);
            else
                MessageBox.Show(this, Lang.GetResource(Name, "scipError", "") + "\n" + oElt.InnerText);
            return true;
        }

        private void cmdExit_Click(object sender, EventArgs e)
        {
            if (cmdExit.Text == m_strCancel)
            {
                m_bCancel = true;
                return;
            }
            Close();
        }
    }
}
