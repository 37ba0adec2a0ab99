using System;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SydeTo
{
    public partial class frmNewProject : System.Windows.Forms.Form
    {
        /// <summary>
        /// Captions for the open and new buttons, drawn by hand in their Paint handlers; they stay
        /// empty until Load reads them from the language resources.
        /// </summary>
        string m_strOpenProj = "";
        string m_strNewProj = "";

        /// <summary>
        /// One tooltip text per listed project, made of the path and its date, added in
        /// tmrLayout_Tick.
        /// </summary>
        List<string> m_ToolTipList = new List<string>();
        /// <summary>
        /// Row labels and icons in display order, so index i in both lists and in
        /// Project.m_projList is the same recent project; the order of the Adds in Load matters.
        /// </summary>
        List<Label> m_ProjCtrlList = new List<Label>();
        List<PictureBox> m_ProjImgList = new List<PictureBox>();

        /// <summary>
        /// Row under the hover overlay, or -1 when the hovered control matched no row; lBtn_MouseUp
        /// reads it.
        /// </summary>
        int m_nHoverIndex = -1;

        public frmNewProject()
        {
            InitializeComponent();
        }

        private void frmNewProject_Load(object sender, EventArgs e)
        {
            // When the icon bitmap's width differs from its box width, e.g. after DPI scaling
            // enlarged the box, the three button images are resampled to the 16x16 designer box
            // size so they match the row icons.
            if (imgProject1.BackgroundImage.Width != imgProject1.Width)
            {
                imgBtn.Image = new Bitmap(imgBtn.Image, imgProject1.Size);
                imgOpenBtn.Image = new Bitmap(imgOpenBtn.Image, imgProject1.Size);
                imgNewBtn.Image = new Bitmap(imgNewBtn.Image, imgProject1.Size);
            }

            m_ProjCtrlList.Add(lProject1);
            m_ProjCtrlList.Add(lProject2);
            m_ProjCtrlList.Add(lProject3);
            m_ProjCtrlList.Add(lProject4);
            m_ProjCtrlList.Add(lProject5);
            m_ProjCtrlList.Add(lProject6);

            m_ProjImgList.Add(imgProject1);
            m_ProjImgList.Add(imgProject2);
            m_ProjImgList.Add(imgProject3);
            m_ProjImgList.Add(imgProject4);
            m_ProjImgList.Add(imgProject5);
            m_ProjImgList.Add(imgProject6);

            // Fills the shared path and date lists whose entries are later read together by index.
            FsRegistry.UGetAllProjSetting(Project.m_projList, Project.m_dtList);

            if(Global.MyAppData == "" && Global.Caller != "fseditor")
            {
                // A StartHook result of 0 shows the re-entry message and closes the form before
                // the token is written or tmrLayout is started.
                if(Global.StartHook(Handle) == 0)
                {
                    MessageBox.Show(Lang.GetResource("frmCommon", "reEntryWin", ""));
                    this.Close();
                    return;
                }
                else
                {
                    Global.StopHook(Handle);
                }

                // The token reads "initializing" with the current tick count; tmrTouch rewrites
                // touchtime while the form is open, and FormClosed clears both only if project
                // still reads "initializing".
                FsRegistry.SaveSetting("tokens\\SydeTo", "project", "initializing");
                FsRegistry.SaveSetting("tokens\\SydeTo", "touchtime", Environment.TickCount.ToString());
                tmrTouch.Enabled = true;
            }

            Lang.FormCultureLanguage(this);
            // For this caller New is disabled, and imgNewBtn_Paint then draws its caption in gray.
            if (Global.Caller == "fseditor")
            {
                imgNewBtn.Enabled = false;
            }

            m_strOpenProj = Lang.GetResource(this.Name, "lOpenProj", "");
            m_strNewProj = Lang.GetResource(this.Name, "lNewProj", "");
            lManualLocal.Text = Lang.GetResource(this.Name, "quickStart", "");
            lManualOnline.Text = Lang.GetResource(this.Name, "onlineTutor", "");
            lRegister.Text = Lang.GetResource("frmMainBar", "mnuRegister", "");
            // Runs after lRegister.Text is set; tmrLayout then fills the rows 50 ms later, once
            // the form is up.
            CheckRegister();
            tmrLayout.Enabled = true;
        }

        void CheckRegister()
        {
            // Exactly 9999 hides the register link and icon and moves the online-manual pair
            // right, DPI-scaled, into the freed space; any other value changes nothing, so a
            // second call never shows the link again.
            int nExpireDay = Register.CheckExpireDate();

            if (nExpireDay == 9999)
            {
                lRegister.Visible = false;
                imgRegister.Visible = false;
                lManualOnline.Left = Global.ScaleX_ByDpi(229);
                imgManualOnline.Left = Global.ScaleX_ByDpi(204);
            }
        }

        private void frmNewProject_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Any value other than "initializing" is left untouched.
            if (FsRegistry.GetSetting("tokens\\SydeTo", "project", "") == "initializing")
            {
                FsRegistry.SaveSetting("tokens\\SydeTo", "project", "");
                FsRegistry.SaveSetting("tokens\\SydeTo", "touchtime", "0");
            }
        }

        /// <summary>
        /// The pointer reaching the form background means it left every row, so the hover overlay
        /// is hidden.
        /// </summary>
        private void frmNewProject_MouseEnter(object sender, EventArgs e)
        {
            if(imgBtn.Visible == true)
            {
                imgBtn.Visible = false;
            }
        }

        private void imgOpenBtn_Paint(object sender, PaintEventArgs e)
        {
            // The hidden placeholder label's form position is turned into button coordinates:
            // (86,90) minus (20,80) gives (66,10).
            e.Graphics.DrawString(m_strOpenProj, Font, Brushes.Black, new Point(lOpenProjectFake.Location.X - imgOpenBtn.Location.X, lOpenProjectFake.Location.Y - imgOpenBtn.Location.Y));
        }

        private void imgNewBtn_Paint(object sender, PaintEventArgs e)
        {
            // Same conversion as the open button: (256,90) minus (200,80) gives (56,10).
            Point p = lNewProjectFake.Location;
            Point o = imgNewBtn.Location;

            p.Offset(-o.X, -imgNewBtn.Location.Y);
            if (imgNewBtn.Enabled == true)
            {
                e.Graphics.DrawString(m_strNewProj, Font, Brushes.Black, p);
            }
            else
            {
                e.Graphics.DrawString(m_strNewProj, Font, Brushes.Gray, p);
            }
        }

        /// <summary>
        /// Shared by both large buttons to swap in the hover background; MouseLeave restores the
        /// normal one.
        /// </summary>
        private void imgBtn_MouseEnter(object sender, EventArgs e)
        {
            PictureBox b = (PictureBox)sender;
            b.BackgroundImage = SydeTo.Properties.Resources.BtnHover;
        }

        private void imgBtn_MouseLeave(object sender, EventArgs e)
        {
            PictureBox b = (PictureBox)sender;
            b.BackgroundImage = SydeTo.Properties.Resources.BtnNormal;
        }

        private void imgNewBtn_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }
            // The form closes only when NewProject reports success; otherwise it stays open for
            // another choice.
            if (Project.NewProject() == true)
            {
                this.Close();
            }
        }

        private void imgOpenBtn_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }
            OpenFileDialog ofd = new OpenFileDialog();
            // The dialog opens in the folder of the first, most recent, project; with an empty
            // list the dialog's default folder is used.
            if (Project.m_projList.Count > 0)
            {
                ofd.InitialDirectory = Path.GetDirectoryName(Project.m_projList[0]);
            }
            ofd.FileName = "";
            ofd.Filter = "DalvoTro Project (*.ecm;*.fsp)|*.ecm;*.fsp";
            ofd.Title = Lang.GetResource("frmNewProject", "lOpenTitle", "Open DalvoTro Project");
            if (ofd.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            openProj(ofd.FileName);
        }

        private void lManual_MouseEnter(object sender, EventArgs e)
        {
            Label l = (Label)sender;
            l.ForeColor = Color.Blue;
            // Shared by the three link labels; each enter or leave builds a new Font from the
            // label's current one.
            l.Font = new Font(l.Font, FontStyle.Underline);
        }

        private void lManual_MouseLeave(object sender, EventArgs e)
        {
            Label l = (Label)sender;
            l.ForeColor = SystemColors.ControlText;
            l.Font = new Font(l.Font, FontStyle.Regular);
        }

        private void lManualLocal_Click(object sender, EventArgs e)
        {
            // The language code picks the local help folder; any unknown code falls back to the
            // English help.
            string lang = Lang.GetResource("frmCommon", "lang", "");
            switch (lang)
            {
                case "cht":
                    System.Diagnostics.Process.Start(Global.AppPath + "\\res\\help_cht\\help\\index.html");
                    break;
                case "en":
                    System.Diagnostics.Process.Start(Global.AppPath + "\\res\\help_en\\help\\index.html");
                    break;
                case "chs":
                    System.Diagnostics.Process.Start(Global.AppPath + "\\res\\help_chs\\help\\index.html");
                    break;
                default:
                    System.Diagnostics.Process.Start(Global.AppPath + "\\res\\help_en\\help\\index.html");
                    break;
            }
        }

        private void lManualOnline_Click(object sender, EventArgs e)
        {
            // Same selection for the online tutorial; "chs" opens the same page as "cht".
            string lang = Lang.GetResource("frmCommon", "lang", "");
            switch (lang)
            {
                case "cht":
                    System.Diagnostics.Process.Start("http://tw.vendor.example/km/20");
                    break;
                case "en":
                    System.Diagnostics.Process.Start("http://www.vendor.example/km/1002");
                    break;
                case "chs":
                    System.Diagnostics.Process.Start("http://tw.vendor.example/km/20");
                    break;
                default:
                    System.Diagnostics.Process.Start("http://www.vendor.example/km/1002");
                    break;
            }
        }

        private void lRegister_Click(object sender, EventArgs e)
        {
            // The form stays hidden while the registration program runs and is waited for, then
            // CheckRegister re-evaluates so a finished registration hides the link.
            Hide();
            Global.ShExecAndWait(Global.AppPath + "\\register.exe", "register", true);
            Show();
            CheckRegister();
        }

        private void Project_MouseMove(object sender, MouseEventArgs e)
        {
            Control c = (Control)sender;

            // Centers the 29-pixel overlay on the hovered control: a label at top 154, height 16
            // gives (16-29)/2 = -6 (truncated) + 154 = 148; its icon at 153 gives 147, plus 1 =
            // 148, so label and icon share one position.
            int y = (c.Height - imgBtn.Height) / 2 + c.Top;

            if (c is PictureBox)
                y += 1;

            // Repositions only when the overlay moved or was hidden, so repeated MouseMove events
            // do no work; BringToFront lifts it above the row controls.
            if (imgBtn.Top != y || imgBtn.Visible == false)
            {
                imgBtn.Visible = true;
                imgBtn.Top = y;
                imgBtn.BringToFront();

                m_nHoverIndex = -1;
                // A row matches when its top is within 1 pixel, so an icon one pixel above its
                // label maps to the same index; the overlay copies that row's text.
                for (int i = 0; i < m_ProjCtrlList.Count; i++)
                {
                    if (Math.Abs(c.Top - m_ProjCtrlList[i].Top) < 2)
                    {
                        lBtn.Text = m_ProjCtrlList[i].Text;
                        m_nHoverIndex = i;

                        break;
                    }
                }
            }
        }

        private void lBtn_MouseUp(object sender, MouseEventArgs e)
        {
            if(e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }
            // Rejects -1 and any row index beyond the recent-project list.
            if (0 <= m_nHoverIndex && m_nHoverIndex < Project.m_projList.Count)
            {
                openProj(Project.m_projList[m_nHoverIndex]);
            }
        }

        private void tmrLayout_Tick(object sender, EventArgs e)
        {
            // Disabled first so the layout runs once.
            tmrLayout.Enabled = false;
            for (int i = 0; i < m_ProjCtrlList.Count; i++)
            {
                if (i < Project.m_projList.Count)
                {
                    string strProj = Project.m_projList[i];
                    string strProjOri = strProj;
                    // The row of the current project is disabled and marked with a localized
                    // suffix.
                    if (strProjOri == Global.SingleProjectFile)
                    {
                        m_ProjCtrlList[i].Enabled = false;
                        m_ProjImgList[i].Enabled = false;
                        strProjOri += "   " + Lang.GetResource(this.Name, "currentProj", "(Current Project)");
                    }

                    m_ToolTipList.Add(strProjOri + "  (" + Project.m_dtList[i] + ")");

                    // The "&" makes the row number a mnemonic, e.g. " &1.  C:\p.ecm"; contractStr
                    // gets the row width and lTestLen to shorten the text.
                    string strText = " &" + (i + 1).ToString() + ".  " + strProjOri;

                    strText = Global.contractStr(strText, m_ProjCtrlList[i].Width, lTestLen);

                    m_ProjCtrlList[i].Text = strText;
                }
                else
                {
                    m_ProjCtrlList[i].Visible = false;
                    m_ProjImgList[i].Visible = false;
                }
            }
            // With no recent projects the first row stays visible but disabled, showing a
            // placeholder instead of an empty list.
            if (Project.m_projList.Count == 0)
            {
                m_ProjCtrlList[0].Visible = true;
                m_ProjImgList[0].Visible = true;
                m_ProjCtrlList[0].Enabled = false;
                m_ProjImgList[0].Enabled = false;
                m_ProjCtrlList[0].Text = " &1.  " + Lang.GetResource(this.Name, "EmptyProjList", "(No project currently)");
            }

            SendKeys.Send("%");
            SendKeys.Send("%");

            // The overlay is hidden after layout so no row appears hovered at start.
            imgBtn.Visible = false;
        }

        private void openProj(string newProj, bool bExecFsp = false)
        {
            // Both location checks return silently without opening anything.
            if (Global.IsOnOneDriveOrNetWork(newProj))
            {
                return;
            }

            if (Global.Caller == "fseditor" && Global.CheckDriveType_DalvadexSpecialForMacVer(newProj) == false)
            {
                return;
            }

            if (Global.Caller == "fseditor")
            {
                // The fseditor caller refuses a file that the SydeTo or PowerPoint token names
                // while that app is still touching.
                if (FsRegistry.GetSetting("tokens\\SydeTo", "project", "") == newProj && Global.IsAppTouching("SydeTo"))
                {
                    MessageBox.Show(Lang.GetResource("frmPPT", "msgProjectIsOpen", ""), Global.MsgTitle);
                    return;
                }
                if (FsRegistry.GetSetting("tokens\\PowerPoint", "project", "") == newProj && Global.IsAppTouching("PowerPoint"))
                {
                    MessageBox.Show(Lang.GetResource("frmPPT", "msgRecordingCannotOpenFile", ""), Global.MsgTitle);
                    return;
                }
            }

            // Disabled while OpenProject runs to block further clicks. On failure, bExecFsp true
            // closes the form anyway, while the default false re-enables it for another pick.
            Enabled = false;
            bool r = Project.OpenProject(newProj);
            if (r == true)
            {
                // Mono closes no disabled form.
                Enabled = true;
                Close();
            }
            else
            {
                if (bExecFsp == true)
                {
                    this.Close();
                }
                else
                {
                    Enabled = true;
                }
            }
        }

        private void tmrTouch_Tick(object sender, EventArgs e)
        {
            // Runs at the Timer's default interval, since the designer sets none, keeping
            // touchtime current while the token is held.
            FsRegistry.SaveSetting("tokens\\SydeTo", "touchtime", Environment.TickCount.ToString());
        }
    }
}
