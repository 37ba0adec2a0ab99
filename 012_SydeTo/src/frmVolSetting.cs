/*
 * Shows a volume-setup dialog before recording. On load the form disables itself and starts a 50
 * ms one-shot timer, so it can paint before SetDevice blocks. SetDevice resets and checks the
 * audio device, loads the current volume scale into the track bar and, below WinVersion 60, shows
 * up to two mixer input names as checkboxes. A second timer then polls the input level into the
 * VolumeBar until closing stops it and closes the device. CheckAndShowEx decides from registry
 * settings, the project file and the device list whether to show the dialog at all. Rec returns OK
 * and saves whether to skip this step next time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using System.Management;


namespace SydeTo
{
    public partial class frmVolSetting : Form
    {

        public frmVolSetting()
        {
            InitializeComponent();
            Lang.FormCultureLanguage(this);
            checkBox1.Visible = false;
            checkBox2.Visible = false;
            _volBar = new VolumeBar(panelVolume);
            lCheckDevice.Visible = false;
            // Centers the label, which the designer places at x=267; with a width of 195 in a
            // 274-wide client that gives (274-195)/2 = 39.
            lCheckDevice.Left = (ClientSize.Width - lCheckDevice.Width) / 2;
            // Cancel is the default result, so Cancel or the close box both return Cancel; only
            // cmdRec sets OK.
            DialogResult = DialogResult.Cancel;
        }

        private void frmVolSetting_Load(object sender, EventArgs e)
        {
            // Norton Antivirus (which is default in Taiwan) will freezes
            // FsApi.CheckAVDevice (known problem)
            this.Enabled = false;
            // SetDevice runs from the timer, after the form has loaded, while the disabled form
            // keeps input out.
            tmrInitDevice.Enabled = true;
        }

        private void tmrInitDevice_Tick(object sender, EventArgs e)
        {
            // Stopping the timer first makes this tick run once.
            tmrInitDevice.Enabled = false;
            lCheckDevice.Visible = true;
            // Refresh paints the label at once, because SetDevice blocks the UI thread.
            lCheckDevice.Refresh();
            SetDevice();
            lCheckDevice.Visible = false;
            lCheckDevice.Refresh();
            // The form is re-enabled whatever SetDevice returns.
            this.Enabled = true;
        }

        private void frmVolSetting_FormClosing(object sender, FormClosingEventArgs e)
        {

            tmrGetVol.Enabled = false;
            Thread.Sleep(100); // wait for tmrGetVol to finish GetAudioVolume

            FsApi.CloseAVDevice();
            Thread.Sleep(50);

        }

        private void tmrGetVol_Tick(object sender, EventArgs e)
        {
            // Runs at the WinForms timer's default 100 ms, since the designer sets no Interval for
            // tmrGetVol.
            int nVol = FsApi.GetAudioVolume();
            _volBar.SetVolume(nVol);
        }

        private void trackBarVolume_Scroll(object sender, EventArgs e)
        {
            // The track bar keeps its default range of 0 to 10, and its value is passed on
            // unchanged.
            FsApi.SetVolumeScale(trackBarVolume.Value);
        }

        private void checkBox1_Click(object sender, EventArgs e)
        {
            if (checkBox1.Checked)
            {
                // Index 0 is the mixer line named by names[0]; the second argument is 1 for on and
                // 0 for off.
                FsApi.MixerSet(0, 1);
            }
            else
            {
                FsApi.MixerSet(0, 0);
            }
        }

        private void checkBox2_Click(object sender, EventArgs e)
        {
            if (checkBox2.Checked)
            {
                FsApi.MixerSet(1, 1);
            }
            else
            {
                FsApi.MixerSet(1, 0);
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void cmdRec_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            if (chkPrompt.Checked == true)
            {
                // "0" makes CheckAndShowEx skip this dialog, which it shows only when the setting
                // is "1".
                FsRegistry.SaveSetting("configure", "chkSetVolBefRec", "0");
            }
            else
            {
                FsRegistry.SaveSetting("configure", "chkSetVolBefRec", "1");
            }
            Close();
        }

        private bool SetDevice()
        {
            try
            {
                trackBarVolume.Enabled = true;
                tmrGetVol.Enabled = false;
                if (FsApi.fsResetAVDevice() == 0)
                {
                    MessageBox.Show("ResetAVDevice Error!");
                    return false;
                }

                if (Global.SetDeviceFromReg(true) < 0)
                {
                    MessageBox.Show(Lang.GetResource("frmConfig", "msgNoAudio", ""), Global.MsgTitle);
                    return false;
                }

                // Filling with spaces means a '\0' found later can only have been written by
                // CheckAVDevice.
                char[] pStrAudioName = new char[1024];
                for (int i = 0; i < pStrAudioName.Length; i++)
                    pStrAudioName[i] = ' ';

                int ret = FsApi.CheckAVDevice(IntPtr.Zero, 160, 120, pStrAudioName);
                if (ret == -1)
                {
                    MessageBox.Show(Lang.GetResource("frmConfig", "msgNoAudio", ""), Global.MsgTitle);
                    return false;
                }

                if (Global.WinVersion >= 60)
                {
                    char[] pName = new char[1024];
                    for (int i = 0; i < pName.Length; i++)
                        pName[i] = ' ';

                    FsApi.fsGetAudioDevice(pName);
                    FsApi.CreateAudioMixer(pName);
                }
                

                // No terminator means no device names came back; the error is shown but true is
                // returned and polling is not started.
                bool bFinded = false;
                for (int i = 0; i < pStrAudioName.Length; i++)
                {
                    if (pStrAudioName[i] == '\0')
                    {
                        bFinded = true;
                        break;
                    }
                }

                if (!bFinded)
                {
                    lVolume.Text = Lang.GetResource("frmConfig", "msgGetVolumeError", "");
                    lVolume.ForeColor = Color.Red;
                    lVolume.Left = panelVolume.Left;
                    trackBarVolume.Enabled = false;
                    trackBarVolume.Value = 0;
                    return true;
                }

                // A negative scale shows the same error, but unlike the case above, level polling
                // still starts.
                int volume = FsApi.GetVolumeScale();
                if (volume < 0)
                {
                    lVolume.Text = Lang.GetResource("frmConfig", "msgGetVolumeError", "");
                    lVolume.ForeColor = Color.Red;
                    lVolume.Left = panelVolume.Left;
                    trackBarVolume.Enabled = false;
                    trackBarVolume.Value = 0;
                    tmrGetVol.Enabled = true;
                    return true;
                }

                // Clamped to 10 because assigning a value above the track bar's Maximum throws
                // ArgumentOutOfRangeException.
                volume = Math.Min(volume, 10);
                trackBarVolume.Value = volume;
                tmrGetVol.Enabled = true;
                
                //Vista 不用取得 Mic Device Name
                if (Global.WinVersion < 60)
                {
                    // The '\0' found earlier ends the names; for example "Mic;Line In" splits into
                    // two checkbox labels.
                    string sAudioName = new string(pStrAudioName);
                    sAudioName = sAudioName.Substring(0, sAudioName.IndexOf('\0'));
                    string[] names = sAudioName.Split(';');
                   
                    if (names.Length > 0 && names[0].Length > 0)
                    {
                        checkBox1.Text = names[0];
                        checkBox1.Checked = (FsApi.MixerGet(0) == 0 ? false : true);
                        checkBox1.Visible = true;
                    }

                    if (names.Length > 1 && names[1].Length > 0)
                    {
                        checkBox2.Text = names[1];
                        checkBox2.Checked = (FsApi.MixerGet(1) == 0 ? false : true);
                        checkBox2.Visible = true;
                    }
                }
                return true;

            }
            catch (Exception ex)
            {
                // Any exception is reported with the title SetDevice and gives false.
                MessageBox.Show(ex.Message, "SetDevice");
                return false;
            }
        }


        /// <summary>
        /// Returns OK without a dialog when the setting is not "1", when the project file exists
        /// and IsEmptyProject returns 0, in silent mode, or when the audio device list cannot be
        /// read; otherwise it returns the modal dialog's result.
        /// </summary>
        public static DialogResult CheckAndShowEx()
        {
            if (FsRegistry.GetSetting("configure", "chkSetVolBefRec", "1") == "1")
            {
                if (!File.Exists(Global.SingleProjectFile) || FsApi.IsEmptyProject(Global.SingleProjectFile) != 0)
                {
                    if (FsRegistry.GetSetting("configure", "chkSilentMode", "0") == "1")
                    {
                        return DialogResult.OK; 
                    }

                    AVDevice[] avDevice = null;
                    bool bRet = Global.GetDeviceAry(ref avDevice, "audio");
                    if (!bRet) 
                    {
                        return DialogResult.OK;
                    }

                    frmVolSetting frm = new frmVolSetting();
                    DialogResult ret = frm.ShowDialog();
                    return ret;
                }
            }
            return DialogResult.OK;
        }

    }
}
