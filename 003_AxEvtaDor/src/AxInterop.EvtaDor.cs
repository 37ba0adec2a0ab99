using System.Runtime.InteropServices;

namespace AxEvtaDor
{
    /// <summary>
    /// ClassInterfaceType.None stops COM from getting a generated class interface, so callers reach
    /// these methods only through the implemented event interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class Axscip2EventMulticaster : EvtaDor._Iscip2Events
    {
        /// <summary>
        /// Every handler forwards to this object and also passes it as the event sender.
        /// </summary>
        private Axscip2 parent;

        public Axscip2EventMulticaster(Axscip2 parent)
        {
            this.parent = parent;
        }

        public virtual void OnPutFileFinished()
        {
            // The incoming call has no parameters, so an empty EventArgs is all there is to pass
            // on.
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnOnPutFileFinished(parent, e);
        }

        public virtual void OnGetFolderFinished()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnOnGetFolderFinished(parent, e);
        }

        public virtual void OnGetVersionFinished()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnOnGetVersionFinished(parent, e);
        }

        public virtual void OnPostFinished()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnOnPostFinished(parent, e);
        }
    }
}
