/*
 * Forwards the editor's COM event callbacks to the AxEditor wrapper, where each callback builds an
 * empty EventArgs and calls the parent's matching Raise method with the parent as sender.
 */
namespace AxFSEDITORLib
{


    /// <summary>
    /// With no generated class interface, COM sees this sink only through _IEditorEvents.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxEditorEventMulticaster : FSEDITORLib._IEditorEvents
    {

        private AxEditor parent;

        public AxEditorEventMulticaster(AxEditor parent)
        {
            this.parent = parent;
        }

        public virtual void OnSplitFinished()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnOnSplitFinished(parent, e);
        }

        public virtual void OnAppendFinish()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnOnAppendFinish(parent, e);
        }
    }
}
