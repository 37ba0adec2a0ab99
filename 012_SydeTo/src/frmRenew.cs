/*
 * Checks the stored renewal and expiry dates and, once either has passed, calls
 * FsApi.CheckRenewDate with a query built from the stored serial, key and check code. The hidden
 * frmRenew window supplies the handle for that call and closes itself on load when no renewal is
 * due. The renewal result comes back to this same form as UWM_RENEW_FINISH, whose WParam tells
 * GetRenewData whether the network answered; it then either stores the new dates or unregisters
 * and wipes the renewal data. frmMask is a separate borderless, half-transparent, topmost black
 * form.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Globalization;

namespace SydeTo
{
    public partial class frmRenew : Form
    {
        /// <summary>
        /// Private window message number; WndProc treats it as the end of the renewal request.
        /// </summary>
        public const int UWM_RENEW_FINISH = 0x0478;

        public frmRenew()
        {
            InitializeComponent();
        }

        private void frmRenew_Load(object sender, EventArgs e)
        {
            // Passes this form's handle to the renewal call, and WndProc on this same form handles
            // UWM_RENEW_FINISH, so the form must stay open while a renewal is pending.
            if (!CheckForRenewDate(this.Handle))
            {
                // it's no need to show this form
                // 不要讓他的視窗顯示出來才對
                Close();
            }
        }

        // if needed to display renew window, return true, else return false.
        public static bool CheckForRenewDate(IntPtr hWnd)
        {
            string sDate = Register.ReadRegINI("renew_date");
            string sDate2 = Register.ReadRegINI("expire_date");
            // With neither date stored there is nothing to renew.
            if (sDate == "" && sDate2 == "") return false;
            // Only continues when Register.CheckExpireDate returns exactly 9999; any other value
            // means no renewal window.
            if (Register.CheckExpireDate() != 9999) return false;

            // Defaults to tomorrow so that a missing date never counts as passed; TryParseExact
            // overwrites the out value on failure, hence the reset.
            DateTime expireday = DateTime.Now.AddDays(1);
            if (sDate2 != "")
            {
                if (!DateTime.TryParseExact(sDate2, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out expireday))
                    expireday = DateTime.Now.AddDays(1);
            }

            DateTime d1 = DateTime.Now.AddDays(1);
            if (sDate != "")
            {
                if (!DateTime.TryParseExact(sDate, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out d1))
                    d1 = DateTime.Now.AddDays(1);
            }
            // Parsed dates fall at midnight, so a stored day counts as passed from 00:00 of that
            // same day, not from the day after.
            if (DateTime.Now > d1 || DateTime.Now > expireday)
            {
                // renew date has been passed
                FsApi.CheckRenewDate(hWnd, "register.vendor.example",
                                    "/renew_v2.php?locale=" + Lang.GetResource("frmCommon", "lang", "en") +
                                    "&sn1=" + Register.ReadRegINI("sn1") +
                                    "&sn2=" + Register.ReadRegINI("sn2") +
                                    "&sn3=" + Register.ReadRegINI("sn3") +
                                    "&sn4=" + Register.ReadRegINI("sn4") +
                                    "&activekey=" + Register.ReadRegINI("activekey") +
                                    "&checkcode=" + Register.ReadRegINI("checkcode"));
                // True keeps the hidden form alive to receive the finish message.
                return true;
            }
            
            // 不要讓他的視窗顯示出來才對
            return false;
        }

        /// <summary>
        /// Always returns true, so the offline branch of GetRenewData stops at the check that calls
        /// it.
        /// </summary>
        public static bool DalvadexAndSamAndCustomerWant_65862()
        {
            return true;
        }

        /// <summary>
        /// bNetworkAlive is true when the finish message carried a nonzero WParam.
        /// </summary>
        public static void GetRenewData(bool bNetworkAlive)
        {
            if (bNetworkAlive)
            {
                StringBuilder sDate = new StringBuilder(100);
                StringBuilder sMsg = new StringBuilder(1000);
                StringBuilder expireDate = new StringBuilder(100);
                Int32 re;
                FsApi.GetRenewDateResult(sDate, sMsg, out re, expireDate);

                // Any server text is shown first, on success and on failure alike.
                if (sMsg.ToString() != "")
                {
                    MessageBox.Show(sMsg.ToString());
                }

                // A negative result removes the key and local registration and clears all renewal
                // data, and returns before any date is written.
                if (re < 0)
                {
                    Register.DeleteMp4Key();
                    Register.UnRegisterLocal();
                    RemoveRenewData();
                    return;
                }
                // On success the new dates are stored and open_date and both block dates are
                // cleared, so any offline counting starts fresh.
                Register.WriteRegINI("renew_date", sDate.ToString());
                Register.WriteRegINI("open_date", "");
                Register.WriteRegINI("expire_date", expireDate.ToString());
                Register.WriteRegINI("dalvadex_stunned_block_date1", "");
                Register.WriteRegINI("dalvadex_stunned_block_date2", "");
                return;
            }

            // 2012年提出不要讓使用者停擺10天
            if (DalvadexAndSamAndCustomerWant_65862())
            {
                return;
            }

            string open_date = Register.ReadRegINI("open_date");
            if (open_date == "")
            {
                // 2012/05 臨時修正，日期一律往後退
                if (DalvadexWontStunned())
                {
                    return;
                }

                // The first offline start records today as the day counting begins.
                open_date = DateTime.Now.ToString("yyyy-MM-dd");
                Register.WriteRegINI("open_date", open_date);
            }

            DateTime d1;
            if (DateTime.TryParseExact(open_date, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out d1))
            {
                // More than ten days since open_date removes the registration; from day D, this
                // happens at any moment after midnight of D+10.
                if (DateTime.Now - d1 > new TimeSpan(10, 0, 0, 0))
                {
                    // renew date has been passed
                    Register.DeleteMp4Key();
                    Register.UnRegisterLocal();

                    RemoveRenewData();
                    return;
                }

                // show message
                frmMsgBox.ShowEx(Lang.GetResource("frmCommon", "msgNeedInternetRenew", "").Replace("%s", d1.AddDays(10).ToString("yyyy-MM-dd")), "", false, true, null);
            }
        }

        /// <summary>
        /// Returns false only once block_date2 is set and differs from today. Example: first call
        /// on day A writes date1=A and returns true; later calls on A return true; the first call
        /// on day B writes date2=B and returns true; calls on B return true; any call on day C
        /// returns false.
        /// </summary>
        public static bool DalvadexWontStunned()
        {
            // 要求提供一個機制，讓可以連續10天使用，且10天內不會有人發現到此機制。

            // Date2 代表 離開日期
            // Date1 代表 進入日期

            string NowDate = System.DateTime.Now.ToString("yyyy-MM-dd");
            string Date2 = Register.ReadRegINI("dalvadex_stunned_block_date2");
            if (Date2 != "")
            {
                if (NowDate == Date2) return true;
                return false;
            }

            string Date1 = Register.ReadRegINI("dalvadex_stunned_block_date1");
            if (Date1 != "")
            {
                if (NowDate == Date1) return true;
                else
                {
                    Register.WriteRegINI("dalvadex_stunned_block_date2", NowDate);
                    return true;
                }
            }

            Register.WriteRegINI("dalvadex_stunned_block_date1", NowDate);
            return true;
        }

        /// <summary>
        /// Blanks the serial parts, keys and every stored date except expire_date.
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

        /// <summary>
        /// The finish message runs GetRenewData and then closes the form; every other message goes
        /// to the base handler.
        /// </summary>
        protected override void WndProc(ref Message m)
        {  // message processing.
            if (m.Msg == UWM_RENEW_FINISH)
            {
                GetRenewData(m.WParam != IntPtr.Zero);
                Close();
            } 
            else base.WndProc(ref m);
        }
    }

    // this form needed for mask
    public partial class frmMask : Form
    {
        public frmMask()
        {
            InitializeComponent();

            // Simulate witrasnparency  
            // WS_EX_LAYERED = 0x00080000  
            // LWA_ALPHA = 2
            WinApi.SetWindowLong(this.Handle, WinApi.GWL_EXSTYLE,
                WinApi.GetWindowLong(this.Handle, WinApi.GWL_EXSTYLE) | 0x00080000);
            // An alpha of 150 out of 255 leaves the form about 59% opaque.
            WinApi.SetLayeredWindowAttributes(this.Handle, 0, 150, 2u);
        }

        private void frmMask_VisibleChanged(object sender, EventArgs e)
        {
            // -1 is HWND_TOPMOST; NOSIZE and NOMOVE make the call change only the z-order, and it
            // runs again on each visibility change.
            IntPtr HWND_TOPMOST = new IntPtr(-1);
            WinApi.SetWindowPos(this.Handle, HWND_TOPMOST, 0, 0, 0, 0, WinApi.SWP_NOSIZE | WinApi.SWP_NOMOVE);
        }
    }
}
