/*
 * Starts the program by enabling visual styles and checking for a live network. It opens the
 * unregister form only when CheckExpireDate returns 9999, and otherwise shows a localized message
 * and exits.
 */
using System;
using System.Windows.Forms;

namespace UnRegister
{
    static class Program
    {
        /// <summary>
        /// 應用程式的主要進入點。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);  

            //Check Network    
            int IsConnected = 0;

            // IsConnected stays 0 unless the call sets it through the ref argument, so zero means
            // no network.
            SydeTo.WinApi.IsNetworkAlive(ref IsConnected);

            if (IsConnected == 0)
            {
                MessageBox.Show(SydeTo.Lang.GetResource("frmUnregister", "msgConnectToNetwork"));
                return;
            }

            if (SydeTo.Register.CheckExpireDate() == 9999)
            {
                Application.Run(new frmUnRegister());
                
            }
            else
            {
                MessageBox.Show(SydeTo.Lang.GetResource("frmUnregister", "msgNotRegister"));
            }                     
            
        }

    }

}
