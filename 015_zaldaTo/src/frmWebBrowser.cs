using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace zaldaTo
{
    /// <summary>
    /// Sign-in page of the scip2 control. The page's title carries the sign-in result
    /// ("Success code=..." or "Denied error=..."), which the control checks; the dialog ends with
    /// OK on success and Cancel otherwise.
    /// </summary>
    public partial class frmWebBrowser : Form
    {
        private AxEvtaDor.Axscip2 m_scip;
        private string m_strUrl;

        public frmWebBrowser(AxEvtaDor.Axscip2 scip, string strUrl)
        {
            InitializeComponent();
            m_scip = scip;
            m_strUrl = strUrl;
        }

        private void frmWebBrowser_Load(object sender, EventArgs e)
        {
            string strTitle = Text;
            SydeTo.Lang.FormCultureLanguage(this);
            // The caller names the dialog.
            Text = strTitle;
            lUrl.Text = m_strUrl;
            TmrCheck.Enabled = true;
        }

        /// <summary>
        /// Reads the page again until its title carries a result.
        /// </summary>
        private void TmrCheck_Tick(object sender, EventArgs e)
        {
            TmrCheck.Enabled = false;
            string strTitle = "";
            try
            {
                using (WebClient wc = new WebClient())
                {
                    Match m = Regex.Match(wc.DownloadString(m_strUrl), "<title>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    strTitle = WebUtility.HtmlDecode(m.Groups[1].Value.Trim());
                }
            }
            catch (WebException ex)
            {
                lStatus.Text = ex.Message;
                TmrCheck.Enabled = true;
                return;
            }
            lStatus.Text = strTitle;

            int nSuccess;
            if (m_scip.CheckLoginResult_API3(strTitle, out nSuccess) == 0)
            {
                TmrCheck.Enabled = true;
                return;
            }
            DialogResult = (nSuccess == 1) ? DialogResult.OK : DialogResult.Cancel;
            Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
