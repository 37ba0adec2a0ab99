/*
 * Derives from AxHost to reach its protected picture conversion, and exposes that conversion as a
 * static helper that turns an Image into an IPictureDisp.
 */
using System.Windows.Forms;
using System.Drawing;


namespace SydeToPPT
{
    class MatarotHost :AxHost
    {
        public MatarotHost() : base("02FD5840-C1A3-448E-8310-98611DF58281")
        {
            MessageBox.Show("base");
        }

        public static stdole.IPictureDisp ImageToIPicture(Image image)
        {
            return (stdole.IPictureDisp)AxHost.GetIPictureDispFromPicture(image);
        }
    }
}
