// Stand-in: System.Windows.Forms.AxHost for the wrapper in this namespace (Mono's AxHost cannot make
// the control's window). C# finds this class before System.Windows.Forms.AxHost; ActiveXHost.AxHostBase
// does the hosting.
namespace AxPLAYERLib
{
    public class AxHost : ActiveXHost.AxHostBase
    {
        public AxHost(string clsid)
            : base(clsid)
        {
        }
    }
}
