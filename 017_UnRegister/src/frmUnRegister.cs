/*
 * Dialog that builds a serial number from four text boxes and sends it, with the stored active key
 * and the locale, to a web page loaded in a browser placed outside the 306-pixel-wide client area.
 * Each box records its text length on KeyDown and moves focus on at KeyUp. When a page finishes
 * loading, its URL is read for a status code and a message. A non-negative code clears the local
 * registration and closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SydeTo;

namespace UnRegister
{

    public class frmUnRegister : System.Windows.Forms.Form
    {
        #region " Windows Form Designer support part "

        System.ComponentModel.IContainer components;

        //Key Event
        int _preKey1Len  ;        
        /// <summary>
        /// Each holds its box's text length from KeyDown, compared at KeyUp to detect the fourth
        /// character.
        /// </summary>
        int _preKey2Len ;
        int _preKey3Len ;
        int _preKey4Len ;        

        #region " Windows Form "
        public frmUnRegister()
        {
            //This call is required by the Windows Form Designer.
            //此為Windows Form設計工具所必須 
            InitializeComponent();
        }

        //Form overrides Dispose to clean up the component list.
        //Form覆寫Dispose以清除原件清單
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region "Windows Form 設計工具"

        System.Windows.Forms.Label lSN;
        System.Windows.Forms.TextBox key4;
        System.Windows.Forms.Label Label4;
        System.Windows.Forms.TextBox key3;
        System.Windows.Forms.Label Label3;
        System.Windows.Forms.TextBox key2;
        System.Windows.Forms.Label Label2;
        System.Windows.Forms.TextBox key1;
        System.Windows.Forms.Button cmdOK;
        System.Windows.Forms.Button cmdCancel;
        System.Windows.Forms.WebBrowser RegisterBrowser;

        //NOTE: The following procedure is required by the Windows Form Designer
        //NOTE: 以下程序為Windows Form設計工具所必須
        //It can be modified using the Windows Form Designer.  
        //使用Windows Form設計工具修改
        //Do not modiy it using the code editor.
        //請勿使用程式碼修改
        private void InitializeComponent()
        {
            this.lSN = new System.Windows.Forms.Label();
            this.key4 = new System.Windows.Forms.TextBox();
            this.Label4 = new System.Windows.Forms.Label();
            this.key3 = new System.Windows.Forms.TextBox();
            this.Label3 = new System.Windows.Forms.Label();
            this.key2 = new System.Windows.Forms.TextBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.key1 = new System.Windows.Forms.TextBox();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.RegisterBrowser = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // lSN
            // 
            this.lSN.ForeColor = System.Drawing.Color.Teal;
            this.lSN.Location = new System.Drawing.Point(0, 10);
            this.lSN.Name = "lSN";
            this.lSN.Size = new System.Drawing.Size(81, 17);
            this.lSN.TabIndex = 0;
            this.lSN.Text = "SydeTo SN:";
            this.lSN.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // key4
            // 
            this.key4.Location = new System.Drawing.Point(255, 7);
            this.key4.MaxLength = 4;
            this.key4.Name = "key4";
            this.key4.Size = new System.Drawing.Size(41, 22);
            this.key4.TabIndex = 14;
            this.key4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.key4_KeyDown);
            this.key4.KeyUp += new System.Windows.Forms.KeyEventHandler(this.key4_KeyUp);
            // 
            // Label4
            // 
            this.Label4.AutoSize = true;
            this.Label4.Location = new System.Drawing.Point(245, 10);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(9, 12);
            this.Label4.TabIndex = 13;
            this.Label4.Text = "-";
            // 
            // key3
            // 
            this.key3.Location = new System.Drawing.Point(199, 7);
            this.key3.MaxLength = 4;
            this.key3.Name = "key3";
            this.key3.Size = new System.Drawing.Size(41, 22);
            this.key3.TabIndex = 12;
            this.key3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.key3_KeyDown);
            this.key3.KeyUp += new System.Windows.Forms.KeyEventHandler(this.key3_KeyUp);
            // 
            // Label3
            // 
            this.Label3.AutoSize = true;
            this.Label3.Location = new System.Drawing.Point(189, 10);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(9, 12);
            this.Label3.TabIndex = 11;
            this.Label3.Text = "-";
            // 
            // key2
            // 
            this.key2.Location = new System.Drawing.Point(143, 7);
            this.key2.MaxLength = 4;
            this.key2.Name = "key2";
            this.key2.Size = new System.Drawing.Size(41, 22);
            this.key2.TabIndex = 10;
            this.key2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.key2_KeyDown);
            this.key2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.key2_KeyUp);
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.Location = new System.Drawing.Point(133, 10);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(9, 12);
            this.Label2.TabIndex = 9;
            this.Label2.Text = "-";
            // 
            // key1
            // 
            this.key1.Location = new System.Drawing.Point(87, 7);
            this.key1.MaxLength = 4;
            this.key1.Name = "key1";
            this.key1.Size = new System.Drawing.Size(41, 22);
            this.key1.TabIndex = 8;
            this.key1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.key1_KeyDown);
            this.key1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.key1_KeyUp);
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(176, 40);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(57, 25);
            this.cmdOK.TabIndex = 15;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(240, 40);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(57, 25);
            this.cmdCancel.TabIndex = 16;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // RegisterBrowser
            // 
            this.RegisterBrowser.Location = new System.Drawing.Point(400, 0);
            this.RegisterBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.RegisterBrowser.Name = "RegisterBrowser";
            this.RegisterBrowser.Size = new System.Drawing.Size(250, 250);
            this.RegisterBrowser.TabIndex = 17;
            this.RegisterBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.RegisterBrowser_DocumentCompleted);
            // 
            // frmUnRegister
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(306, 75);
            this.Controls.Add(this.RegisterBrowser);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.key4);
            this.Controls.Add(this.Label4);
            this.Controls.Add(this.key3);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.key2);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.key1);
            this.Controls.Add(this.lSN);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUnRegister";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Unregister SydeTo";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmUnRegister_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion

        #region " Form "

        private void frmUnRegister_Load(object sender, System.EventArgs e)
        {     
            // Overrides the title and label text set in InitializeComponent, so these values are
            // what the user sees.
            Text = "Unregister DalvoTro";

            lSN.Text = "DalvoTro SN:";        
        }

        private void cmdOK_Click(object sender, System.EventArgs e)
        {                       
            // Parts are trimmed and joined with hyphens even when empty; "1234", " 5678", "9" and
            // "" give "1234-5678-9-".
            string sn = key1.Text.Trim() + "-" + key2.Text.Trim() + "-" + key3.Text.Trim() + "-" + key4.Text.Trim();
            
            // Navigation only starts the request; the outcome is handled in
            // RegisterBrowser_DocumentCompleted when the page loads.
            RegisterBrowser.Navigate("http://register.example/unregister_v2.php?sn=" + sn + "&activekey=" + Register.ReadRegINI("activekey") + "&locale=" + Lang.GetResource("frmCommon", "lang", "en"));                                
            
        }

        private void key1_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyDown fires before the keystroke changes the text, so this is the length before
            // the key.
            _preKey1Len = key1.Text.Length;
        }

        private void key2_KeyDown(object sender, KeyEventArgs e)
        {
            _preKey2Len = key2.Text.Length;
        }

        private void key3_KeyDown(object sender, KeyEventArgs e)
        {
            _preKey3Len = key3.Text.Length;
        }

        private void key4_KeyDown(object sender, KeyEventArgs e)
        {
            _preKey4Len = key4.Text.Length;
        }

        private void key1_KeyUp(object sender, KeyEventArgs e)
        {
            // Focus jumps only on the keystroke that takes the box from 3 to 4 characters, so
            // typing in a box that is already full does not move focus.
            if ((_preKey1Len == 3 & key1.Text.Length == 4))
            {
                key2.Focus();
            }  
        }

        private void key2_KeyUp(object sender, KeyEventArgs e)
        {
            if ((_preKey2Len == 3 & key2.Text.Length == 4))
            {
                key3.Focus();
            }  
        }

        private void key3_KeyUp(object sender, KeyEventArgs e)
        {
            if ((_preKey3Len == 3 & key3.Text.Length == 4))
            {
                key4.Focus();
            }  
        }

        private void key4_KeyUp(object sender, KeyEventArgs e)
        {
            if ((_preKey4Len == 3 & key4.Text.Length == 4))
            {
                // The last box moves focus to OK, which is also the AcceptButton, so Enter
                // submits.
                cmdOK.Focus();
            }   
        }

        private void key_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (('0' <= e.KeyChar & e.KeyChar <= '9') | Char.IsControl(e.KeyChar))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }            
        }
        #endregion

        #region " WebBrowser "

        private void RegisterBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {            
            string strURL;            
            int vkey;
            string vmsg;
            
            strURL = e.Url.ToString();

            // Any loaded page whose URL lacks ok_v2.php is reported as a connection error.
            if ((strURL.IndexOf("ok_v2.php") == -1))
            {
                MessageBox.Show(this, Lang.GetResource("frmRegister", "msgConnectErr"), Global.MsgTitle);

                return;
            }

            vkey = Convert.ToInt32(SydeTo.Helper.GetValue(strURL, "vkey"));

            vmsg = SydeTo.Helper.GetValue(strURL, "vmsg");

            if (vmsg != "")
            {
                MessageBox.Show(this, vmsg);
            }
                       
            // A negative vkey stops after showing any message and leaves the local registration in
            // place; zero or above goes on to unregister.
            if (vkey < 0)
            {
                return;
            }

            Register.UnRegisterLocal();

            // The extra key is deleted only when CheckRegMp4 reports it present.
            if (Register.CheckRegMp4())
            {
                Register.DeleteMp4Key();
            }   

            this.Close();
        }
        #endregion

        #region " Cancel "

        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            // cmdCancel is the form's CancelButton, so Escape also runs this handler.
            this.Close();
        }
        #endregion
    }

}
