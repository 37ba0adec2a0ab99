using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SydeTo;

namespace zaldaTo
{
    /// <summary>
    /// Exports the project to a WMV movie beside the project file, with cancel support.
    /// </summary>
    public partial class frmWMV : Form
    {
        private bool m_bCancel;
        private string m_strWMVFile = "";
        private string m_strCancel = "";
        private string m_strExit = "";
        private string m_strConvertWMV = "";

        public frmWMV()
        {
            InitializeComponent();
        }

        private void frmWMV_Load(object sender, EventArgs e)
        {
            ControlBox = false;

            m_strWMVFile = Path.GetDirectoryName(Global.SingleProjectFile) + "\\" + Path.GetFileNameWithoutExtension(Global.SingleProjectFile) + ".wmv";
            m_strCancel = Lang.GetResource("frmCommon", "msgCancel");
            m_strExit = Lang.GetResource("frmCommon", "btnExit");
            m_strConvertWMV = Lang.GetResource(this.Name, "txtConvertWMV");

            Lang.FormCultureLanguage(this);
            Timer1.Enabled = true;
        }

        private void Timer1_Tick(object sender, EventArgs e)
        {
            Timer1.Enabled = false;

            int n = 0;
            // An existing movie is never overwritten: "demo.wmv", then "demo(1).wmv" and so on.
            while (File.Exists(m_strWMVFile))
            {
                n++;
                m_strWMVFile = Path.GetDirectoryName(Global.SingleProjectFile) + "\\" + Path.GetFileNameWithoutExtension(Global.SingleProjectFile) + "(" + n + ").wmv";
            }

            lPath.Text = lPath.Text + " " + m_strWMVFile;

            int nLength = FsApi.GetLength(Global.SingleProjectFile);
            m_bCancel = false;
            int nPos = -2;
            if (FsApi.Fs2WMV(Global.SingleProjectFile, Global.ProjectFolder, m_strWMVFile,
                             Convert.ToInt32(Global.Fsp.RealCursor),
                             Convert.ToInt32(Global.Fsp.CursorYellowBG),
                             Convert.ToInt32(Global.Fsp.CursorClickRedBorder),
                             Global.ProjectFolder + "\\BGM.fsa",
                             Convert.ToInt32(Global.Fsp.SoundVolume),
                             Convert.ToInt32(Global.Fsp.SoundBitrate),
                             Convert.ToInt32(Global.Fsp.SoundRepeat)) != 0)
            {
                nPos = FsApi.Fs2WMVTime();
            }
            // Fs2WMVTime is the position in ms while converting, -1 once done, -2 on failure.
            while (nPos >= 0)
            {
                ProgressBar1.Value = (int)(Math.Min(nPos, nLength) * 100L / nLength);
                txtConvert.Text = m_strConvertWMV + " ... " + (100.0 * nPos / nLength).ToString("00.00") + "%";
                if (m_bCancel)
                {
                    FsApi.StopFs2WMV();
                    txtConvert.Text = m_strConvertWMV + " ... " + m_strCancel;
                }
                Application.DoEvents();
                Thread.Sleep(100);
                nPos = FsApi.Fs2WMVTime();
            }

            cmdCancel.Text = m_strExit;

            if (nPos == -1 && !m_bCancel)
            {
                ProgressBar1.Value = 100;
                txtConvert.Text = m_strConvertWMV + " ... 100.00%";
                MessageBox.Show(this, Lang.GetResource(this.Name, "msgExportWMVSuccess") + Environment.NewLine + m_strWMVFile);
                Close();
                return;
            }

            if (!m_bCancel)
            {
                txtConvert.Text = m_strConvertWMV + " ... " + Lang.GetResource(this.Name, "msgConversionError");
            }
            // A cancelled or failed movie is not left behind.
            Global.FsDeleteFile(m_strWMVFile);
            txtConvert.ForeColor = Color.FromArgb(96, 96, 96);
        }

        /// <summary>
        /// The same button cancels while the export runs and closes once its text is m_strExit.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            if (cmdCancel.Text != m_strExit)
            {
                m_bCancel = true;
                return;
            }

            Close();
        }
    }
}
