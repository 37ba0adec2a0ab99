/*
 * Checks the license renewal and expiry dates stored through Register and, when either has passed,
 * starts a renewal request through FsApi, then applies its result. The form is a borderless
 * zero-size window: its Load handler passes its own handle to CheckForRenewDate and closes at once
 * when no request is started. Otherwise the form stays open until WndProc receives
 * UWM_RENEW_FINISH. WndProc then hands the WParam network flag to GetRenewData and closes the
 * form. GetRenewData either stores the new dates or, on a negative result code, unregisters and
 * clears the stored data through RemoveRenewData.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Globalization;

namespace SydeTo
{
    public class frmRenew : Form
    {
        /// <summary>
        /// Window message the form waits for after starting a renewal check; WndProc handles it.
        /// </summary>
        public const int UWM_RENEW_FINISH = 1144; 

        private System.ComponentModel.IContainer components;

        public frmRenew()
        {
            InitializeComponent();
        }

        private void frmRenew_Load(object sender, EventArgs e)
        {
            if (!CheckForRenewDate(this.Handle))
            {
                Close();
            }
        }

        /// <summary>
        /// Returns true only when it starts a renewal request; both dates empty, or CheckExpireDate
        /// returning anything but 9999, stops it early with false.
        /// </summary>
        public static bool CheckForRenewDate(IntPtr hWnd)
        {
	        string str_renew;
            string str_expire;
	
	        str_renew = Register.ReadRegINI("renew_date");
	        str_expire = Register.ReadRegINI("expire_date"); 

            if (str_renew == "" && str_expire == "")
            {
                return false;
            }                           

            if (Register.CheckExpireDate() != 9999)
            {
                return false;
            }

            DateTime dt_expire, dt_renew;
            // Missing or unparsable dates default to tomorrow, so they never count as passed.
            dt_expire = DateTime.Now.AddDays(1);
            if (str_expire != "")
            {
                if (!DateTime.TryParseExact(
                    str_expire, "yyyy-MM-dd",
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.None, out dt_expire))
                {
                    dt_expire = DateTime.Now.AddDays(1);
                }
            }

            dt_renew = DateTime.Now.AddDays(1);
            if (str_renew != "")
            {
                if (!DateTime.TryParseExact(
                    str_renew, "yyyy-MM-dd",
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.None, out dt_renew))
                {
                    dt_renew = DateTime.Now.AddDays(1);
                }
            }            

            // A yyyy-MM-dd date parses to midnight, so on the renew or expire day itself Now is
            // already past it and the request is sent.
            if (DateTime.Now > dt_renew ||
                DateTime.Now > dt_expire)
            {
                // The query carries the locale and the stored serial parts, activation key and
                // check code; hWnd is this form's handle when called from Load.
                FsApi.CheckRenewDate(hWnd, 
                        "register.licensing.example",
				        "/renew_v2.php?" +				
				        "locale=" + Lang.GetResource("frmCommon", "lang", "en") +
				        "&sn1=" + Register.ReadRegINI("sn1") +
				        "&sn2=" + Register.ReadRegINI("sn2") +
				        "&sn3=" + Register.ReadRegINI("sn3") +
				        "&sn4=" + Register.ReadRegINI("sn4") +
				        "&activekey=" + Register.ReadRegINI("activekey") +
				        "&checkcode=" + Register.ReadRegINI("checkcode"));
                return true;
            }		

            return false;
        }

        public static bool DalvadexAndSamAndCustomerWant_65862()
        {
            return true;
        }

        /// <summary>
        /// bNetworkAlive comes from the finish message's WParam; when it is true the result is read
        /// into buffers of 100, 1000 and 100 characters.
        /// </summary>
        public static void GetRenewData(bool  bNetworkAlive)
        {
            StringBuilder rdate;
            StringBuilder msg;
            StringBuilder edate;
            int ret;


            if (bNetworkAlive)
            {
                rdate = new StringBuilder(100);
                msg = new StringBuilder(1000);
                edate = new StringBuilder(100);
                ret = 0;
                FsApi.GetRenewDateResult(rdate, msg, out ret, edate);

                // Any message text from the result is shown before the return code is acted on.
                if(msg.ToString() != "")
                {
                    MessageBox.Show(msg.ToString());
                }


                // A negative code removes the local registration and the stored renewal data; zero
                // or more stores the new renew and expire dates and clears the open date and both
                // block marks.
                if (ret < 0)
                {
                    Register.DeleteMp4Key();
                    Register.UnRegisterLocal();
                    RemoveRenewData();
                }
                else
                {
                    Register.WriteRegINI("renew_date", rdate.ToString());
                    Register.WriteRegINI("open_date", "");
                    Register.WriteRegINI("expire_date", edate.ToString());
                    Register.WriteRegINI("dalvadex_stunned_block_date1", "");
                    Register.WriteRegINI("dalvadex_stunned_block_date2", "");
                }
            }
            else
            {
                if (DalvadexAndSamAndCustomerWant_65862())
                {
                    return;
                }

                string open_date;
                DateTime dt_open_date;

                open_date = Register.ReadRegINI("open_date");
                if (open_date == "")
                {

                    if (DalvadexWontStunned())
                    {
                        return;
                    }

                    open_date = DateTime.Now.ToString("yyyy-MM-dd");
                    Register.WriteRegINI("open_date", open_date);
                }

                if (DateTime.TryParseExact(
                    open_date, "yyyy-MM-dd",
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.None, out dt_open_date))
                {
                    if (DateTime.Now-dt_open_date > new TimeSpan(10,0,0,0))
                    {
                        Register.DeleteMp4Key();
                        Register.UnRegisterLocal();
                        RemoveRenewData();
                    }
                    else
                    {
                        frmMsgBox.ShowEx(Lang.GetResource("frmCommon",
                            "msgNeedInternetRenew", "").Replace("%s",
                              (dt_open_date.AddDays(10)).ToString("yyyy-MM-dd")),
                            "", false, true, null);
                    }
                }
            }
        }

        /// <summary>
        /// Tracks up to two marked days. With no marks it stores today as mark 1 and returns true.
        /// On a later day with only mark 1 set, it stores today as mark 2 and returns true. Once
        /// mark 2 exists, it returns true only on that day. E.g. mark 1 on day A and mark 2 written
        /// on day B give true on B and false from day C on.
        /// </summary>
        public static bool DalvadexWontStunned()
        {
            string today;
            string dalvadexStunMark1;
            string dalvadexStunMark2;


            today = DateTime.Now.ToString("yyyy-MM-dd");
            dalvadexStunMark2 = Register.ReadRegINI("dalvadex_stunned_block_date2");
            if (dalvadexStunMark2 != "")
            {
                if (today == dalvadexStunMark2)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }


            dalvadexStunMark1 = Register.ReadRegINI("dalvadex_stunned_block_date1");
            if (dalvadexStunMark1 != "")
            {
                if (today == dalvadexStunMark1)
                {
                    return true;
                }
                else
                {
                    Register.WriteRegINI("dalvadex_stunned_block_date2", today);
                    return true;
                }
            }
            
            Register.WriteRegINI("dalvadex_stunned_block_date1", today);
            return true; 
        }

        /// <summary>
        /// Blanks the serial parts, check code, activation key, renew and open dates, and both
        /// block marks in the registry INI.
        /// </summary>
        public static void RemoveRenewData()
        {
            Register.WriteRegINI("sn1", "");
            Register.WriteRegINI("sn2", "");
            Register.WriteRegINI("sn3", "");
            Register.WriteRegINI("sn4", "");
            Register.WriteRegINI("checkcode", "");
            Register.WriteRegINI("activekey", "");
            Register.WriteRegINI("renew_date", "");
            Register.WriteRegINI("open_date", "");
            Register.WriteRegINI("dalvadex_stunned_block_date1", "");
            Register.WriteRegINI("dalvadex_stunned_block_date2", "");
        }

        protected override void WndProc(ref Message m)
        {
            // The finish message is handled here and not passed to the base; its WParam is nonzero
            // when the network was reachable, and the form closes afterwards.
            if (m.Msg == UWM_RENEW_FINISH)
            {
                GetRenewData(m.WParam != IntPtr.Zero);
                Close();
                return;
            }
            
            base.WndProc(ref m);
        }

        #region Windows Form Designer generated 
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Zero client size and no border keep the form out of sight while it waits for the finish
        /// message.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // frmRenew
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(0, 0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmRenew";
            this.ShowInTaskbar = false;
            this.Text = "frmRenew";
            this.Load += new System.EventHandler(this.frmRenew_Load);
            this.ResumeLayout(false);
        }
        #endregion

    }
}
