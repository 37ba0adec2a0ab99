/*
 * A WinForms user control for entering a duration in separate boxes for hours, minutes, seconds
 * and tenths, read and written as milliseconds. Values go in through TimespanInMs, which splits
 * them into box text. They come out through GetTimespanInMs, which sums the boxes and rounds up to
 * a multiple of 64 ms. Each edit passes HandleTextChanged, which restores the last accepted text
 * when the total leaves [Minimum, Maximum) or the box leaves its own range, and raises ValueChange
 * otherwise. HandleEnter records the focused box, its range and its text, which arrow keys and the
 * spinner then adjust; m_bSkipTextChanged lets a programmatic write skip one validation pass.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SydeTo
{
    public partial class TimespanSelector : UserControl
    {
	    const int MIN_TIMESPAN = 0;
	    /// <summary>
	    /// 99:59:59.9 in milliseconds (99*3600000 + 59*60000 + 59900), the largest value the
	    /// two-digit hour box can show.
	    /// </summary>
	    const int MAX_TIMESPAN = 359999900;

        private int m_nMinimum;
        private int m_nMaximum;
        private int m_nChangeUnit;
        /// <summary>
        /// Set just before a text assignment that should not be validated; HandleTextChanged clears
        /// it on its next call, so it covers exactly one TextChanged event.
        /// </summary>
        private bool m_bSkipTextChanged;
        /// <summary>
        /// Box last entered; arrow keys and the spinner act on this box within the range held in
        /// the next two fields.
        /// </summary>
        private TextBox m_tboxFocused;
        private int m_nFocusBoxMinNum;
        private int m_nFocusBoxMaxNum;
        /// <summary>
        /// Last accepted text, restored when an edit fails validation; one string serves all boxes
        /// and is reloaded on each Enter.
        /// </summary>
        private string m_strPreTimeText;
        /// <summary>
        /// Set only by SetSecondsForm; then seconds may run to 99 while hours and minutes stay
        /// zero.
        /// </summary>
        private bool m_bSecondsForm;

        public event EventHandler ValueChange;

        public override bool Focused
        {
            get
            {
                // Reports focus when any of the four entry boxes has it, not only when the control
                // itself does.
                if (TextBoxHours.Focused || TextBoxMinutes.Focused || TextBoxSeconds.Focused || TextBoxDecimal.Focused)
                    return true;
                return base.Focused;
            }
        }

        public int Minimum
        {
            get { return m_nMinimum; }
            set 
            {
                // Each bound is checked only against 0..MAX_TIMESPAN, not against the other bound.
                if (value > MAX_TIMESPAN|| value < 0)
                    throw new ArgumentOutOfRangeException("Minimum", "Minimum out of range (" + MIN_TIMESPAN + " - " + MAX_TIMESPAN + ")");
                m_nMinimum = value;
            }
        }
        public int Maximum
        {
            get { return m_nMaximum; }
            set 
            {
			    if (value > MAX_TIMESPAN || value < 0)
				    throw new ArgumentOutOfRangeException("Maximum", "Maximum out of range (" + MIN_TIMESPAN + " - " + MAX_TIMESPAN + ")");
			    m_nMaximum = value;            
            }
        }
	    public int ChangeUnit
        {
            get { return m_nChangeUnit; }
            set{ m_nChangeUnit = value; }
	    }
	    public int TimespanInMs
        {
            get { return GetTimespanInMs(); }
            set 
            {
			    // Inclusive check here, whereas HandleTextChanged rejects a total equal to
			    // Maximum. Reading back rounds: setting 1234 shows 00:00:01.2, and the getter
			    // returns 1200 rounded up to 1216.
			    if ( value > m_nMaximum || value < m_nMinimum)
				    throw new ArgumentOutOfRangeException("TimespanInMs", "TimespanInMs out of range (" + m_nMinimum + " - " + m_nMaximum + ")");
			    // Written with validation suppressed, so setting this property raises no
			    // ValueChange.
			    SetTimespanText(value);            
            }
	    }
        public TimespanSelector()
        {
            InitializeComponent();

            m_nMinimum = MIN_TIMESPAN;
            m_nMaximum = MAX_TIMESPAN;
            m_bSkipTextChanged = false;

            // Until a box is entered, arrow keys and the spinner act on the seconds box with range
            // 0-59.
            m_strPreTimeText = TextBoxSeconds.Text;
            m_tboxFocused = TextBoxSeconds;
            m_nChangeUnit = 1;
            m_nFocusBoxMinNum = 0;
            m_nFocusBoxMaxNum = 59;
            NumUpDown.Width = 18;
        }

        /// <summary>
        /// Left-pads with zeros up to nFillCount and never truncates: "5" with 2 gives "05", ""
        /// gives "00", "123" stays.
        /// </summary>
        private static string FillNumberString(string strNumber, int nFillCount)
        {
            string strBuffer = strNumber;
            for (int j = strBuffer.Length; j < nFillCount; j++)
                strBuffer = "0" + strBuffer;
            return strBuffer;
        }
        private int GetTimespanInMs()
        {
            // Padding first lets an empty box parse as 0. Example: 00:00:01.0 gives 1000, and 1000
            // % 64 = 40, so 1024 is returned.
            int nTimespan = Convert.ToInt32(FillNumberString(TextBoxHours.Text, 2)) * 3600 * 1000 +
                Convert.ToInt32(FillNumberString(TextBoxMinutes.Text, 2)) * 60 * 1000 +
                Convert.ToInt32(FillNumberString(TextBoxSeconds.Text, 2)) * 1000 +
                Convert.ToInt32(FillNumberString(TextBoxDecimal.Text, 1)) * 100;

            // add an offset align with 64 ms
            if (nTimespan % 64 != 0)
                nTimespan += 64 - (nTimespan % 64);
            return nTimespan;
        }
	    private void SetTimespanText(int value)
        {
		    // In seconds form the whole value goes into seconds, so 75300 gives 75 s and tenth 3;
		    // otherwise 3725300 gives 01:02:05.3. Milliseconds below 100 are dropped.
		    int time_int = m_bSecondsForm ? 0 : value / 3600000;
		    int time_mod = value % 3600000;

		    int minute_int= m_bSecondsForm ? 0 : time_mod / 60000;
		    int minute_mode = time_mod % 60000;

		    int second_int = 0;
		    if (m_bSecondsForm)
                second_int = value / 1000;
		    else 
                second_int = minute_mode / 1000;
		    
		    int second_mod = value % 1000;

		    int decimal_int = second_mod / 100;

            // Set again before each box because HandleTextChanged clears it after one event.
            m_bSkipTextChanged = true;
            TextBoxHours.Text = FillNumberString(Convert.ToString(time_int), this.TextBoxHours.MaxLength); 
            
            m_bSkipTextChanged = true;
            TextBoxMinutes.Text = FillNumberString(Convert.ToString(minute_int), this.TextBoxMinutes.MaxLength);

            m_bSkipTextChanged = true;
            TextBoxSeconds.Text = FillNumberString(Convert.ToString(second_int), this.TextBoxSeconds.MaxLength);

            m_bSkipTextChanged = true;            
            TextBoxDecimal.Text = FillNumberString(Convert.ToString(decimal_int), this.TextBoxDecimal.MaxLength);
            // Cleared here because an assignment that leaves the text unchanged raises no
            // TextChanged and would otherwise leave the flag set for the next real edit.
            m_bSkipTextChanged = false;            
        }
        private void ChangeFocusBoxText(int nChange)
        {
            if (m_tboxFocused == null)
                return;

            // Adds nChange with no range check; the resulting TextChanged rejects an out-of-range
            // value and restores the previous text.
            int nTextBoxFocusedNumber = (m_tboxFocused.Text == "")? 0 : Convert.ToInt32(m_tboxFocused.Text);
            nTextBoxFocusedNumber += nChange;
            m_tboxFocused.Text = FillNumberString(Convert.ToString(nTextBoxFocusedNumber), m_tboxFocused.MaxLength);
        }
        private void GetTimeBoxRange(TextBox tbox, ref int nTimeBoxMinNum, ref int nTimeBoxMaxNum)
        {
            // The range is chosen by control Name; a name matching no case leaves both refs
            // unchanged.
            switch (tbox.Name)
            {
                case "TextBoxHours":
                    {
                        nTimeBoxMinNum = 0;
                        nTimeBoxMaxNum = 99;
                        break;
                    }
                case "TextBoxMinutes":
                    {
                        nTimeBoxMinNum = 0;
                        nTimeBoxMaxNum = 59;
                        break;
                    }
                case "TextBoxSeconds":
                    {
                        nTimeBoxMinNum = 0;
                        nTimeBoxMaxNum = m_bSecondsForm ? 99 : 59;
                        break;
                    }
	            case "TextBoxDecimal":
                    {
                        nTimeBoxMinNum = 0;
                        nTimeBoxMaxNum = 9;
		                break;
                    }
            }
        }

        /// <summary>
        /// Up and Down step the focused box by ChangeUnit only when the result stays in its range,
        /// and are consumed either way. The step still passes HandleTextChanged, which can revert
        /// it when the total leaves the bounds. Delete sets the skip flag so its change is neither
        /// validated nor reported.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            int nTextBoxFocusedNumber = (m_tboxFocused.Text == "") ? 0 : Convert.ToInt32(m_tboxFocused.Text);
            int nUpperLimit = 0;
            switch (keyData)
            {
                case Keys.Up:
                    nUpperLimit = nTextBoxFocusedNumber + m_nChangeUnit;
                    if (nUpperLimit >= m_nFocusBoxMinNum && nUpperLimit <= m_nFocusBoxMaxNum)
                    {
                        m_tboxFocused.Text = FillNumberString(Convert.ToString(nUpperLimit), m_tboxFocused.MaxLength);
                    }
                    return true;

                case Keys.Down:
                    nUpperLimit = nTextBoxFocusedNumber - m_nChangeUnit;
                    if (nUpperLimit >= m_nFocusBoxMinNum && nUpperLimit <= m_nFocusBoxMaxNum)
                    {
                        m_tboxFocused.Text = FillNumberString(Convert.ToString(nUpperLimit), m_tboxFocused.MaxLength);
                    }
                    return true;
                case Keys.Delete:
                    m_bSkipTextChanged = true;
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        private void HandleKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            System.Windows.Forms.TextBox tbox = (System.Windows.Forms.TextBox)sender;
            int nInt = 0;
            string strBuffer = Convert.ToString(e.KeyChar);
            // A key marked handled does not reach the box; this happens when it does not parse as
            // an integer or is neither a digit nor a control character.
            if (int.TryParse(strBuffer, out nInt) == false)
            {
                e.Handled = true;
            }
            // just for safe
            if(Char.IsDigit(e.KeyChar) == false && Char.IsControl(e.KeyChar) == false)
            {
                e.Handled = true;
            }
            // Backspace sets the skip flag so the next TextChanged is neither validated nor
            // reported.
            if (e.KeyChar == (Char)Keys.Back)
            {
                m_bSkipTextChanged = true;
            }
        }
        private void HandleEnter(object sender, System.EventArgs e)
        {
            System.Windows.Forms.TextBox tbox = (System.Windows.Forms.TextBox)sender;
            // Stores the state that ProcessCmdKey, ChangeFocusBoxText and HandleTextChanged rely
            // on: the box's text for rollback, the box itself and its range.
            m_strPreTimeText = tbox.Text;
            m_tboxFocused = tbox;
            GetTimeBoxRange(tbox, ref m_nFocusBoxMinNum, ref m_nFocusBoxMaxNum);
        }
        private void HandleLeave(object sender, System.EventArgs e)
        {
            System.Windows.Forms.TextBox tbox = (System.Windows.Forms.TextBox)sender;

            // Pads a short entry back to full width, "5" to "05"; the reassignment goes through
            // HandleTextChanged like any edit.
            string strBuff = FillNumberString(tbox.Text, tbox.MaxLength);
            if (tbox.Text != strBuff)
                tbox.Text = strBuff;
        }        
        private void HandleTextChanged(object sender, EventArgs e)
        {
            // Consumes a pending skip and returns without validating.
            if (m_bSkipTextChanged)
            {
                m_bSkipTextChanged = false;
                return;
            }
            TextBox objTBox = (System.Windows.Forms.TextBox)sender;

            int nTimespan = GetTimespanInMs();
            // The total is checked after 64 ms rounding and must stay below Maximum: with Maximum
            // 1000, entering 1.0 s (1024) is reverted. The revert sets the skip flag so restoring
            // the old text is not checked again.
            if (nTimespan >= m_nMaximum || nTimespan < m_nMinimum)
            {
                m_bSkipTextChanged = true;
                objTBox.Text = m_strPreTimeText;
                return;
            }
            int nPrivateTimeBoxMaxNum = 0;
            int nPrivateTimeBoxMinNum = 0;

            GetTimeBoxRange(objTBox, ref nPrivateTimeBoxMinNum, ref nPrivateTimeBoxMaxNum);
            int nTextNumber = (objTBox.Text == "") ? 0 : Convert.ToInt32(objTBox.Text);
            // Each box is also held to its own range, such as 0-59 for minutes.
            if (nTextNumber < nPrivateTimeBoxMinNum || nTextNumber > nPrivateTimeBoxMaxNum)
            {
                m_bSkipTextChanged = true;
                objTBox.Text = m_strPreTimeText;
                return;
            }
            // Accepted: the text becomes the rollback text, the caret moves to the end, and
            // ValueChange is raised.
            m_strPreTimeText = objTBox.Text;
            objTBox.SelectionStart = objTBox.Text.Length;
            objTBox.Refresh();
            if (ValueChange != null)
                ValueChange(this, new EventArgs());
        }
        private void NumUpDown_ValueChanged(object sender, EventArgs e)
        {
            // The spinner is held at 5 as a neutral point: a value above or below 5 becomes one
            // ChangeUnit step on the focused box, and resetting to 5 raises this event again,
            // which returns here.
            if (NumUpDown.Value == 5)
                return;

            int nVal = (NumUpDown.Value > 5) ? m_nChangeUnit : -m_nChangeUnit;
            NumUpDown.Value = 5;
            ChangeFocusBoxText(nVal);
        }


        protected override void OnResize(EventArgs e)
        {
            // Pins the size to the DPI-scaled layout of the current form, overriding any size set
            // from outside.
            if (m_bSecondsForm)
            {
                this.Width = ScaleX_ByDpi(56);
                this.Height = ScaleY_ByDpi(22);                
            }
            else
            {
                this.Width = ScaleX_ByDpi(96);
                this.Height = ScaleY_ByDpi(22);
            }
        }
        public void SetSecondsForm()
        {
            m_bSecondsForm = true;
            this.Width = ScaleX_ByDpi(56);
            this.Height = ScaleY_ByDpi(22);

            // Shifts every child except the panel 40 scaled pixels left, which moves the hour and
            // minute boxes out of view; they are also disabled below so they take no input.
            foreach (Control obj in this.Controls)
            {
                if (obj != this.PanelTimeText)
                    obj.Location = new System.Drawing.Point(obj.Location.X - ScaleX_ByDpi(40), obj.Location.Y);
            }
            this.LblSeparator1.Visible = false;
            this.LblSeparator2.Visible = false;
            this.TextBoxHours.Enabled = false;
            this.TextBoxMinutes.Enabled = false;
        }
        static float fDpiX = 0;
        static float fDpiY = 0;
        private static void UpdateDpiValue()
        {
            // Reads the screen DPI once; zero marks the cache as unread, and a reading of zero
            // falls back to 96.
            if (fDpiX == 0)
            {
                Graphics graphics = Graphics.FromHwnd(IntPtr.Zero);
                fDpiX = graphics.DpiX;
                fDpiY = graphics.DpiY;
                graphics.Dispose();
                if (fDpiX == 0)
                {
                    fDpiX = 96;
                    fDpiY = 96;
                }
            }
        }
        public static int ScaleX_ByDpi(int nX)
        {
            UpdateDpiValue();
            // Rounds up: 96 at 120 dpi gives 120, 56 at 144 dpi gives 84, and any value at 96 dpi
            // is unchanged.
            return (int)Math.Ceiling(nX * fDpiX / 96);
        }
        public static int ScaleY_ByDpi(int nY)
        {
            UpdateDpiValue();
            return (int)Math.Ceiling(nY * fDpiY / 96);
        }
    }
}
