/*
 * A small tool window holding one TimespanSelector and a set button; its three int properties pass
 * straight through to the selector, and a click raises TimespanChanged with the selector's
 * current, 64 ms-rounded value.
 */
using System;
using System.Windows.Forms;

namespace SydeTo
{
    public partial class frmSetPos : Form
    {
        public event EventHandler<SetPosEventArgs> TimespanChanged;

        public int Timespan
	    { 
		    get { return TimespanSelect.TimespanInMs; }
		    // Throws when outside the selector's current Minimum-Maximum, so set the bounds first.
		    set { TimespanSelect.TimespanInMs = value; }
	    }
	    public int MaxTimespan
	    { 
		    get { return TimespanSelect.Maximum; }
		    set { TimespanSelect.Maximum = value; }
	    }
	    public int MinTimespan
	    { 
		    get { return TimespanSelect.Minimum; }
		    set { TimespanSelect.Minimum = value; }
	    }

        public frmSetPos()
        {
            InitializeComponent();
        }
        private void frmSetPos_Load(object sender, EventArgs e)
        {
            Lang.FormCultureLanguage(this);
        }
        private void cmdSet_Click(object sender, EventArgs e)
        {
            // Only the button click is reported; the selector's ValueChange is not forwarded.
            if (TimespanChanged != null)
            {
                SetPosEventArgs args = new SetPosEventArgs(this.TimespanSelect.TimespanInMs);
                TimespanChanged(this, args);
            }
        }
    }
}
