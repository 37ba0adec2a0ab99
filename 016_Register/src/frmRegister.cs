/*
 * Registers the product: the user types a four-part serial and an activation code, and the form
 * checks a numeric verification key against them before saving the values through
 * SydeTo.Register.WriteRegINI and closing. The key arrives in one of two ways. btnInternet sends
 * the details as a query string to a server through the hidden web control, and
 * web_DocumentCompleted reads the reply from the loaded page's URL. btnLocal asks for the key in
 * frmRegisterKey2 instead. Both paths run CheckKey first and VerifyKey last.
 */
using SydeTo;
using System;
using System.Text;
using System.Windows.Forms;

namespace Register
{
	public partial class frmRegister : Form
	{
		/// <summary>
		/// Set while an online request is pending, so that the status shown in web1 is hidden once,
		/// on the next page the hidden control loads.
		/// </summary>
		private bool _flag;

		/// <summary>
		/// Text lengths are recorded on KeyDown, before the keystroke lands, so that KeyUp can tell
		/// which keystroke filled a box.
		/// </summary>
		private int _preKey1Len;

		private int _preKey2Len;

		private int _preKey3Len;

		private int _preKey4Len;

		public frmRegister()
		{
			InitializeComponent();
		}

		private void frmRegister_Load(object sender, EventArgs e)
		{
		    _flag = false;
		    SydeTo.Lang.FormCultureLanguage(this);
		    // The page shown in web1 provides the show_status and hide_status scripts that the
		    // online path calls.
		    web1.Navigate(Global.AppPath + @"\register\index.html");
		    // The check code is taken from this machine and cannot be edited; it is sent online
		    // and used in VerifyKey.
		    key5.Enabled = false;
		    key5.Text = SydeTo.Register.GetMachineKey();
		}

		private void btnInternet_Click(object sender, EventArgs e)
		{
		    if (!CheckKey(false))
		    {
		        return;
		    }
		    web1.Document.InvokeScript("show_status");
		    _flag = true;

		    // The activation code may still be empty here, because CheckKey was called without
		    // requiring it.
		    var random = new Random();
		    var computerName = new StringBuilder(1024);
		    FsApi.GetUrlEncodedComputerName(computerName);
		    var url = "?sn1=" + key1.Text +
		              "&sn2=" + key2.Text +
		              "&sn3=" + key3.Text +
		              "&sn4=" + key4.Text +
		              "&checkcode=" + key5.Text +
		              "&rand=" + random.Next(0, 65536) +
		              "&encode=1" +
		              "&activekey=" + txtActiveCode.Text +
		              "&locale=" + Lang.GetResource("frmCommon", "lang", "en") +
		              "&computername=" + computerName +
		              "&mac=" + SydeTo.Register.GetMacAddress();

		    // The reply is handled in web_DocumentCompleted, which runs for each page this hidden
		    // control finishes loading.
		    web.Navigate("http://licensing.example/register_v2.php" + url);
		}

		private void web_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			if (_flag)
			{
				web1.Document.InvokeScript("hide_status");
				_flag = false;
			}
			string url = e.Url.ToString();
			// Any page other than ok_v2.php, including an error page, is reported as a failed
			// connection.
			if (url.IndexOf("ok_v2.php") == -1)
			{
				MessageBox.Show(Lang.GetResource(Name, "msgConnectErr", ""), Global.MsgTitle);
			}
			else
			{
				// The server returns its results as query parameters of the reply URL, and
				// Helper.GetValue reads them.
				int num = Convert.ToInt32(Helper.GetValue(url, "vkey"));
				string value = Helper.GetValue(url, "vmsg");
				string value2 = Helper.GetValue(url, "activekey");
				string value3 = Helper.GetValue(url, "renew_date");
				string value4 = Helper.GetValue(url, "expire_date");
				// A server message is always shown, and a negative vkey that comes with a message
				// ends the handler without verification.
				if (value != "")
				{
					MessageBox.Show(value);
					if (num < 0)
					{
						return;
					}
				}
				if (VerifyKey(num))
				{
					// Unlike btnLocal_Click, this path stores the activation code and the renew
					// and expiry dates sent by the server, not the typed code.
					SydeTo.Register.OffLineVerifyMp4Key(key1.Text, key2.Text, key3.Text, key4.Text, Convert.ToInt32(key5.Text));
					frmRenew.RemoveRenewData();
					SydeTo.Register.WriteRegINI("sn1", key1.Text);
					SydeTo.Register.WriteRegINI("sn2", key2.Text);
					SydeTo.Register.WriteRegINI("sn3", key3.Text);
					SydeTo.Register.WriteRegINI("sn4", key4.Text);
					SydeTo.Register.WriteRegINI("checkcode", key5.Text);
					SydeTo.Register.WriteRegINI("activekey", value2);
					SydeTo.Register.WriteRegINI("renew_date", value3);
					SydeTo.Register.WriteRegINI("expire_date", value4);
					base.Close();
				}
				else
				{
					MessageBox.Show("Invalid verified code.");
				}
			}
		}

		private void btnLocal_Click(object sender, EventArgs e)
		{
			if (!CheckKey(bCheckActiveCode: true))
			{
				return;
			}
			frmRegisterKey2 frmRegisterKey = new frmRegisterKey2();
			frmRegisterKey.ShowDialog();
			// m_nVkey stays 0 when the dialog is cancelled, so 0 means no key was entered; a typed
			// 0 is treated the same way.
			int num = frmRegisterKey.m_nVkey;
			if (num != 0)
			{
				if (VerifyKey(num))
				{
					SydeTo.Register.OffLineVerifyMp4Key(key1.Text, key2.Text, key3.Text, key4.Text, Convert.ToInt32(key5.Text));
					frmRenew.RemoveRenewData();
					SydeTo.Register.WriteRegINI("sn1", key1.Text);
					SydeTo.Register.WriteRegINI("sn2", key2.Text);
					SydeTo.Register.WriteRegINI("sn3", key3.Text);
					SydeTo.Register.WriteRegINI("sn4", key4.Text);
					SydeTo.Register.WriteRegINI("checkcode", key5.Text);
					SydeTo.Register.WriteRegINI("activekey", txtActiveCode.Text);
					MessageBox.Show(Lang.GetResource(Name, "msgOK2", ""));
					base.Close();
				}
				else
				{
					MessageBox.Show(Lang.GetResource(Name, "msgInvalidVerifyKey", ""));
				}
			}
		}

		/// <summary>
		/// Returns false at the first failing field, shows a localized message with %s replaced by
		/// that box's number (1 to 4), and moves focus there. Because MaxLength is 4, a trimmed
		/// length of 4 means four non-blank characters.
		/// </summary>
		private bool CheckKey(bool bCheckActiveCode)
		{
		    if (key1.Text.Trim().Length != 4)
		    {
		        MessageBox.Show(Lang.GetResource(Name, "msgKeyin", "").Replace("%s", "1"));
		        key1.Focus();
		        return false;
		    }
		    if (key2.Text.Trim().Length != 4)
		    {
		        MessageBox.Show(Lang.GetResource(Name, "msgKeyin", "").Replace("%s", "2"));
		        key2.Focus();
		        return false;
		    }
		    if (key3.Text.Trim().Length != 4)
		    {
		        MessageBox.Show(Lang.GetResource(Name, "msgKeyin", "").Replace("%s", "3"));
		        key3.Focus();
		        return false;
		    }
		    if (key4.Text.Trim().Length != 4)
		    {
		        MessageBox.Show(Lang.GetResource(Name, "msgKeyin", "").Replace("%s", "4"));
		        key4.Focus();
		        return false;
		    }
		    if (bCheckActiveCode && txtActiveCode.Text.Trim() == "")
		    {
		        MessageBox.Show(Lang.GetResource(Name, "msgNeedActiveCode", ""));
		        txtActiveCode.Focus();
		        return false;
		    }
		    return true;
		}

		/// <summary>
		/// Parses the four serial parts as hexadecimal and the check and activation codes as
		/// decimal. It compares nVKey with the absolute value of key1 + 3·key2 + 5·key3 + 7·key4 −
		/// check + activation. For 0001, 0002, 0003, 0004, check 60 and activation 5:
		/// 1+6+15+28−60+5 = −5, so the expected key is 5. On a match, RegisterLocal runs before the
		/// caller writes the values.
		/// </summary>
		private bool VerifyKey(int nVKey)
		{
		    var num = Convert.ToInt32(key1.Text, 16) +
		              Convert.ToInt32(key2.Text, 16) * 3 +
		              Convert.ToInt32(key3.Text, 16) * 5 +
		              Convert.ToInt32(key4.Text, 16) * 7 -
		              Convert.ToInt32(key5.Text) +
		              Convert.ToInt32(txtActiveCode.Text);

		    if (num < 0)
		    {
		        num = -num;
		    }
		    if (nVKey == num)
		    {
		        SydeTo.Register.RegisterLocal();
		        return true;
		    }
		    return false;
		}

		private void key1_KeyDown(object sender, KeyEventArgs e)
		{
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

		/// <summary>
		/// Focus moves only on the keystroke that takes a box from 3 to 4 characters, so editing a
		/// box that is already full does not jump ahead.
		/// </summary>
		private void key1_KeyUp(object sender, KeyEventArgs e)
		{
			if (_preKey1Len == 3 && key1.Text.Length == 4)
			{
				key2.Focus();
			}
		}

		private void key2_KeyUp(object sender, KeyEventArgs e)
		{
			if (_preKey2Len == 3 && key2.Text.Length == 4)
			{
				key3.Focus();
			}
		}

		private void key3_KeyUp(object sender, KeyEventArgs e)
		{
			if (_preKey3Len == 3 && key3.Text.Length == 4)
			{
				key4.Focus();
			}
		}

		private void key4_KeyUp(object sender, KeyEventArgs e)
		{
			if (_preKey4Len == 3 && key4.Text.Length == 4)
			{
				// The last serial box passes focus to the activation code.
				txtActiveCode.Focus();
			}
		}

		/// <summary>
		/// Attached only to txtActiveCode. Digits and control keys such as Backspace pass through,
		/// and every other character is dropped.
		/// </summary>
		private void key_KeyPress(object sender, KeyPressEventArgs e)
		{
		    if ('0' <= e.KeyChar && e.KeyChar <= '9' || char.IsControl(e.KeyChar))
		    {
		        e.Handled = false;
		        return;
		    }
		    e.Handled = true;
		}
	}
}
