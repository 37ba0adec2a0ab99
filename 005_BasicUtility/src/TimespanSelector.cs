/*
 * Provides a duration editor that shows hours:minutes:seconds.tenths in four text boxes, or a
 * seconds-only form after SetSecondsForm. TimespanInMs writes a millisecond value into the boxes
 * and reads it back, rounded up to a multiple of 64. HandleKeyPress lets only digits and Backspace
 * reach the boxes. HandleTextChanged checks each edit against Minimum/Maximum and the box's own
 * range, reverts rejected text to m_strPreTimeText, and raises ValueChange. HandleEnter records
 * which box is focused and its range, which the arrow keys and the spin button then act on.
 * m_bSkipTextChanged is a one-shot flag that lets programmatic text changes bypass that
 * validation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BasicUtility
{
    public class TimespanSelector : UserControl
    {
        private const int MIN_TIMESPAN = 0;
        /// <summary>
        /// 99 h 59 m 59.9 s: 99*3600000 + 59*60000 + 59900 = 359999900 ms.
        /// </summary>
        private const int MAX_TIMESPAN = (359999900);

        private int m_nMinimum;
        private int m_nMaximum;
        private int m_nChangeUnit;
        /// <summary>
        /// Consumed by the next HandleTextChanged call, which clears it and returns without
        /// validating or raising ValueChange.
        /// </summary>
        private bool m_bSkipTextChanged;
        /// <summary>
        /// Box that the arrow keys and spin button change; set on Enter and starting at the seconds
        /// box.
        /// </summary>
        private TextBox m_tboxFocused;
        private int m_nFocusBoxMinNum;
        private int m_nFocusBoxMaxNum;
        /// <summary>
        /// Last accepted text of the focused box, restored when an edit is rejected.
        /// </summary>
        private string m_strPreTimeText;
        private EventHandler ValueChangeEvent;
        private bool m_bSecondsForm;

        public event EventHandler ValueChange
        {
            add
            {
                ValueChangeEvent = (EventHandler)Delegate.Combine(ValueChangeEvent, value);
            }
            remove
            {
                ValueChangeEvent = (EventHandler)Delegate.Remove(ValueChangeEvent, value);
            }
        }
        public override bool Focused
        {
            get
            {
                if (TextBoxHours.Focused || TextBoxMinutes.Focused || TextBoxSeconds.Focused ||
                    TextBoxDecimal.Focused)
                {
                    return true;
                }
                return base.Focused;
            }
        }
        /// <summary>
        /// Minimum and Maximum are checked only against 0..MAX_TIMESPAN, not against each other.
        /// </summary>
        public int Minimum
        {
            get
            {
                return m_nMinimum;
            }
            set
            {
                if (value > MAX_TIMESPAN || value < MIN_TIMESPAN)
                {
                    throw new ArgumentOutOfRangeException("Minimum", "Minimum out of range (" + MIN_TIMESPAN.ToString() +
                                                                     " - " + MAX_TIMESPAN.ToString() + ")");
                }
                m_nMinimum = value;
            }
        }
        public int Maximum
        {
            get
            {
                return m_nMaximum;
            }
            set 
            {
                if (value > MAX_TIMESPAN || value < MIN_TIMESPAN)
                {
                    throw new ArgumentOutOfRangeException("Maximum", "Maximum out of range (" + MIN_TIMESPAN.ToString() +
                                                                     " - " + MAX_TIMESPAN.ToString() + ")");
                }
                m_nMaximum = value;
            }
        }
        public int ChangeUnit
        {
            get
            {
                return m_nChangeUnit;
            }
            set 
            {
                m_nChangeUnit = value;
            }
        }
        /// <summary>
        /// The setter routes through SetTimespanText, whose skip flags keep HandleTextChanged from
        /// raising ValueChange.
        /// </summary>
        public int TimespanInMs
        {
            get
            {
                return GetTimespanInMs();
            }
            set
            {
                if (value > m_nMaximum && value < m_nMinimum)
                {
                    throw new ArgumentOutOfRangeException("TimespanInMs", "TimespanInMs out of range (" + m_nMinimum.ToString() +
                                                                          " - " + m_nMaximum.ToString() + ")");
                }
                SetTimespanText(value);
            }
        }

        public TimespanSelector()
        {
            InitializeComponent();
            m_nMinimum = MIN_TIMESPAN;
            m_nMaximum = MAX_TIMESPAN;
            m_bSkipTextChanged = false;
            m_strPreTimeText = this.TextBoxSeconds.Text;
            m_tboxFocused = this.TextBoxSeconds;
            m_nChangeUnit = 1;
            m_nFocusBoxMinNum = MIN_TIMESPAN;
            m_nFocusBoxMaxNum = 59;
            NumUpDown.Width = 18;
        }
        /// <summary>
        /// Left-pads with zeros and leaves longer strings as they are: ("7", 2) gives "07", and
        /// ("", 2) gives "00", so an empty box parses as 0.
        /// </summary>
        private static string FillNumberString(string strNumber, int nFillCount)
        {
            string strRetNumber = strNumber;
            for (int i = strRetNumber.Length; i < nFillCount; i++)
            {
                strRetNumber = "0" + strRetNumber;
            }
            return strRetNumber;
        }
        /// <summary>
        /// Example: 01:02:03.4 gives 3723400 ms; 3723400 % 64 = 8, so it rounds up to 3723456. The
        /// result can therefore exceed the typed value by up to 63 ms. Boxes holding the dashes
        /// from SetDisableText make Convert.ToInt32 throw.
        /// </summary>
        private int GetTimespanInMs()
        {
            int nMillisecond = Convert.ToInt32(FillNumberString(this.TextBoxHours.Text, 2)) * 3600 * 1000 +
                               Convert.ToInt32(FillNumberString(this.TextBoxMinutes.Text, 2)) * 60 * 1000 +
                               Convert.ToInt32(FillNumberString(this.TextBoxSeconds.Text, this.TextBoxSeconds.MaxLength)) * 1000 +
                               Convert.ToInt32(FillNumberString(this.TextBoxDecimal.Text, 1)) * 100;

            if (nMillisecond % 64 != 0)
            {
                nMillisecond = nMillisecond + 64 - nMillisecond % 64;
            }
            return nMillisecond;
        }
        private void SetTimespanText(int value)
        {
            // In seconds form, all whole seconds go to the seconds box: 125300 ms gives seconds
            // 125 and tenths 3. Otherwise 3723400 splits into 1, 2, 3 and 4.
            int nHour = m_bSecondsForm ? 0 : value / (3600 * 1000);
            int nMinute = m_bSecondsForm ? 0 : value % (3600 * 1000) / (60 * 1000);
            int nSecond = m_bSecondsForm ? value / 1000 : value % (60 * 1000) / 1000;
            int nDecimal = value % 1000 / 100;

            // The flag is re-armed before each box because each TextChanged consumes it. The final
            // reset is needed because an assignment that leaves the text unchanged raises no
            // TextChanged and would otherwise leave the flag armed.
            m_bSkipTextChanged = true;
            this.TextBoxHours.Text = FillNumberString(nHour.ToString(), this.TextBoxHours.MaxLength);
            m_bSkipTextChanged = true;
            this.TextBoxMinutes.Text = FillNumberString(nMinute.ToString(), this.TextBoxMinutes.MaxLength);
            m_bSkipTextChanged = true;
            this.TextBoxSeconds.Text = m_bSecondsForm ? nSecond.ToString() : FillNumberString(nSecond.ToString(), this.TextBoxSeconds.MaxLength);
            m_bSkipTextChanged = true;
            this.TextBoxDecimal.Text = FillNumberString(nDecimal.ToString(), this.TextBoxDecimal.MaxLength);
            m_bSkipTextChanged = false;
        }
        /// <summary>
        /// Used by the spin button. It applies no range check of its own; HandleTextChanged reverts
        /// the result if it falls outside the box or overall range.
        /// </summary>
        private void ChangeFocusBoxText(int nChange)
        {
            if (m_tboxFocused == null)
            {
                return;
            }

            int nNumber = m_tboxFocused.Text == "" ? 0 : Convert.ToInt32(m_tboxFocused.Text);
            nNumber += nChange;
            if (m_tboxFocused == TextBoxSeconds && m_bSecondsForm)
            {
                m_tboxFocused.Text = nNumber.ToString();
            }
            else
            {
                m_tboxFocused.Text = FillNumberString(nNumber.ToString(), m_tboxFocused.MaxLength);
            }
        }
        /// <summary>
        /// Unknown box names leave the ref values as they were.
        /// </summary>
        private void GetTimeBoxRange(TextBox tbox, ref int nTimeBoxMinNum, ref int nTimeBoxMaxNum)
        {
            switch (tbox.Name)
            {
                case "TextBoxHours":
                    nTimeBoxMinNum = 0;
                    nTimeBoxMaxNum = 99;
                    break;

                case "TextBoxMinutes":
                    nTimeBoxMinNum = 0;
                    nTimeBoxMaxNum = 59;
                    break;

                case "TextBoxSeconds":
                    nTimeBoxMinNum = 0;
                    nTimeBoxMaxNum = m_bSecondsForm ? 9999 : 59;
                    break;

                case "TextBoxDecimal":
                    nTimeBoxMinNum = 0;
                    nTimeBoxMaxNum = 9;
                    break;
            }

        }

        #region Override
        /// <summary>
        /// Up/Down change the focused box by ChangeUnit only while the result stays inside that
        /// box's range: minutes "58" goes to "59", but "59" plus 1 is ignored. Both keys are
        /// consumed by returning true. Delete arms the skip flag, so the resulting text change is
        /// not validated.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            int nNumber = m_tboxFocused.Text == "" ? 0 : Convert.ToInt32(m_tboxFocused.Text);
            int nTimeBoxNum = 0;

            switch (keyData)
            {
                case Keys.Up:
                    nTimeBoxNum = nNumber + m_nChangeUnit;
                    if (nTimeBoxNum >= m_nFocusBoxMinNum && nTimeBoxNum <= m_nFocusBoxMaxNum)
                    {
                        if (m_tboxFocused == TextBoxSeconds && m_bSecondsForm)
                        {
                            m_tboxFocused.Text = nTimeBoxNum.ToString();
                        }
                        else
                        {
                            m_tboxFocused.Text = FillNumberString(nTimeBoxNum.ToString(), m_tboxFocused.MaxLength);
                        }
                    }
                    return true;
                case Keys.Down:
                    nTimeBoxNum = nNumber - m_nChangeUnit;
                    if (nTimeBoxNum >= m_nFocusBoxMinNum && nTimeBoxNum <= m_nFocusBoxMaxNum)
                    {
                        if (m_tboxFocused == TextBoxSeconds && m_bSecondsForm)
                        {
                            m_tboxFocused.Text = nTimeBoxNum.ToString();
                        }
                        else
                        {
                            m_tboxFocused.Text = FillNumberString(nTimeBoxNum.ToString(), m_tboxFocused.MaxLength);
                        }
                    }
                    return true;
                case Keys.Delete:
                    m_bSkipTextChanged = true;
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion
        private void HandleKeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox tboxInput = (TextBox)sender;
            int nNumber = 0;
            string chInput = Convert.ToString(e.KeyChar);

            // Every non-digit sets Handled, including control characters, so only digits and
            // Backspace reach the box.
            if (!int.TryParse(chInput, out nNumber))
            {
                e.Handled = true;
            }
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
            if (e.KeyChar == (char)Keys.Back)
            {
                // Skipping validation for Backspace lets a box be shortened, even to empty,
                // without being reverted.
                m_bSkipTextChanged = true;
                e.Handled = false;
            }
        }
        private void HandleEnter(object sender, EventArgs e)
        {
            TextBox tboxInput = (TextBox)sender;
            m_strPreTimeText = tboxInput.Text;
            m_tboxFocused = tboxInput;
            GetTimeBoxRange(tboxInput, ref m_nFocusBoxMinNum, ref m_nFocusBoxMaxNum);
        }
        /// <summary>
        /// Normalizes the text on exit: "5" becomes "05" in padded boxes, while the seconds-only
        /// box turns "007" into "7" and empty into "0". These assignments pass through
        /// HandleTextChanged.
        /// </summary>
        private void HandleLeave(object sender, EventArgs e)
        {
            TextBox tboxInput = (TextBox)sender;
            if (tboxInput == TextBoxSeconds && m_bSecondsForm)
            {
                int nNumber = tboxInput.Text == "" ? 0 : Convert.ToInt32(tboxInput.Text);
                if (tboxInput.Text != nNumber.ToString())
                {
                    tboxInput.Text = nNumber.ToString();
                }
            }
            else
            {
                string strNumber = FillNumberString(tboxInput.Text, tboxInput.MaxLength);
                if (tboxInput.Text != strNumber)
                {
                    tboxInput.Text = strNumber;
                }
            }
        }
        private void HandleTextChanged(object sender, EventArgs e)
        {
            if (m_bSkipTextChanged)
            {
                m_bSkipTextChanged = false;
                return;
            }

            TextBox tboxInput = (TextBox)sender;
            // The whole duration is checked first, using the rounded value from every box, and
            // then the edited box's own range. Each revert arms the skip flag so the restore does
            // not re-enter validation.
            int nTempTimespan = GetTimespanInMs();
            if (nTempTimespan > m_nMaximum || nTempTimespan < m_nMinimum)
            {
                m_bSkipTextChanged = true;
                tboxInput.Text = m_strPreTimeText;
                return;
            }

            int nNumber = 0;
            int nTimeBoxMinNum = 0;
            int nTimeBoxMaxNum = 0;
            GetTimeBoxRange(tboxInput, ref nTimeBoxMinNum, ref nTimeBoxMaxNum);
            nNumber = tboxInput.Text == "" ? 0 : Convert.ToInt32(tboxInput.Text);

            if (nNumber < nTimeBoxMinNum || nNumber > nTimeBoxMaxNum)
            {
                m_bSkipTextChanged = true;
                tboxInput.Text = m_strPreTimeText;
                return;
            }

            m_strPreTimeText = tboxInput.Text;
            // Keeps the caret at the end of short boxes after an accepted edit.
            if (tboxInput.MaxLength <= 2)
            {
                tboxInput.SelectionStart = tboxInput.Text.Length;
                tboxInput.Refresh();
            }

            // create an event value
            if (ValueChangeEvent != null)
            {
                ValueChangeEvent(this, new EventArgs());
            }
        }
        /// <summary>
        /// The spinner is held at 5 as a midpoint, so a click moves it to 6 (up) or 4 (down).
        /// Resetting it to 5 re-enters this handler, which then returns at the first check.
        /// </summary>
        private void NumUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (NumUpDown.Value == 5)
            {
                return;
            }

            int nChangeUnit = (NumUpDown.Value > 5) ? m_nChangeUnit : -m_nChangeUnit;
            NumUpDown.Value = 5;
            ChangeFocusBoxText(nChangeUnit);
        }
        /// <summary>
        /// Pins the control to a DPI-scaled size whatever size is requested: 68×22 in seconds form,
        /// 96×22 otherwise.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (m_bSecondsForm)
            {
                this.Width = FSUtility.ScaleX_ByDpi(68);
                this.Height = FSUtility.ScaleY_ByDpi(22);
            }
            else
            {
                this.Width = FSUtility.ScaleX_ByDpi(96);
                this.Height = FSUtility.ScaleY_ByDpi(22);
            }
        }
        /// <summary>
        /// Shifts every control except the backdrop panel 28 scaled pixels left and hides hours,
        /// minutes and the colons. MaxLength 4 gives the seconds box its 0..9999 range. Each call
        /// shifts the controls again.
        /// </summary>
        public void SetSecondsForm()
        {
            m_bSecondsForm = true;
            this.Width = FSUtility.ScaleX_ByDpi(68);
            this.Height = FSUtility.ScaleY_ByDpi(22);
            foreach (Control ctrlItem in this.Controls)
            {
                if (ctrlItem == PanelTimeText)
                {
                    continue;
                }
                ctrlItem.Location = new Point(ctrlItem.Location.X - FSUtility.ScaleX_ByDpi(28), ctrlItem.Location.Y);
            }
            PanelTimeText.Width = NumUpDown.Left - PanelTimeText.Left;
            LblSeparator1.Visible = false;
            LblSeparator2.Visible = false;
            TextBoxHours.Enabled = false;
            TextBoxHours.Visible = false;
            TextBoxMinutes.Enabled = false;
            TextBoxMinutes.Visible = false;
            TextBoxSeconds.Location = new Point(TextBoxSeconds.Location.X - FSUtility.ScaleX_ByDpi(12), TextBoxSeconds.Location.Y);
            TextBoxSeconds.Width += FSUtility.ScaleX_ByDpi(12);
            TextBoxSeconds.MaxLength = 4;
            TextBoxSeconds.Text = "0";
        }
        /// <summary>
        /// Shows dashes while bypassing validation, then restores the caller's flag state.
        /// TimespanInMs must be set before it is read again, because the dashes do not parse as
        /// numbers.
        /// </summary>
        public void SetDisableText()
        {
            bool btemp = m_bSkipTextChanged;
            m_bSkipTextChanged = true;
            this.TextBoxHours.Text = "--";
            m_bSkipTextChanged = true;
            this.TextBoxMinutes.Text = "--";
            m_bSkipTextChanged = true;
            this.TextBoxSeconds.Text = m_bSecondsForm ? "----" : "--";
            m_bSkipTextChanged = true;
            this.TextBoxDecimal.Text = "-";
            m_bSkipTextChanged = btemp;
        }
        #region Region 程式碼
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// All four boxes share the same TextChanged, Enter, KeyPress and Leave handlers. NumUpDown
        /// starts at 5, the midpoint that NumUpDown_ValueChanged returns it to.
        /// </summary>
        private void InitializeComponent()
        {
            this.LblDecimal = new System.Windows.Forms.Label();
            this.LblSeparator2 = new System.Windows.Forms.Label();
            this.LblSeparator1 = new System.Windows.Forms.Label();
            this.TextBoxMinutes = new System.Windows.Forms.TextBox();
            this.TextBoxSeconds = new System.Windows.Forms.TextBox();
            this.TextBoxHours = new System.Windows.Forms.TextBox();
            this.NumUpDown = new System.Windows.Forms.NumericUpDown();
            this.TextBoxDecimal = new System.Windows.Forms.TextBox();
            this.PanelTimeText = new Panel();
            ((System.ComponentModel.ISupportInitialize)(this.NumUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // LblDecimal
            // 
            this.LblDecimal.AutoSize = true;
            this.LblDecimal.BackColor = System.Drawing.Color.White;
            this.LblDecimal.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.LblDecimal.Location = new System.Drawing.Point(58, 3);
            this.LblDecimal.Margin = new System.Windows.Forms.Padding(0);
            this.LblDecimal.Name = "LblDecimal";
            this.LblDecimal.Size = new System.Drawing.Size(9, 12);
            this.LblDecimal.TabIndex = 19;
            this.LblDecimal.Text = ".";
            // 
            // LblSeparator2
            // 
            this.LblSeparator2.AutoSize = true;
            this.LblSeparator2.BackColor = System.Drawing.Color.White;
            this.LblSeparator2.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.LblSeparator2.Location = new System.Drawing.Point(38, 3);
            this.LblSeparator2.Name = "LblSeparator2";
            this.LblSeparator2.Size = new System.Drawing.Size(9, 12);
            this.LblSeparator2.TabIndex = 18;
            this.LblSeparator2.Text = ":";
            // 
            // LblSeparator1
            // 
            this.LblSeparator1.AutoSize = true;
            this.LblSeparator1.BackColor = System.Drawing.Color.White;
            this.LblSeparator1.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.LblSeparator1.Location = new System.Drawing.Point(18, 3);
            this.LblSeparator1.Name = "LblSeparator1";
            this.LblSeparator1.Size = new System.Drawing.Size(9, 12);
            this.LblSeparator1.TabIndex = 17;
            this.LblSeparator1.Text = ":";
            // 
            // TextBoxMinutes
            // 
            this.TextBoxMinutes.BackColor = System.Drawing.Color.White;
            this.TextBoxMinutes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxMinutes.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.TextBoxMinutes.Location = new System.Drawing.Point(27, 4);
            this.TextBoxMinutes.Margin = new System.Windows.Forms.Padding(0);
            this.TextBoxMinutes.MaxLength = 2;
            this.TextBoxMinutes.Name = "TextBoxMinutes";
            this.TextBoxMinutes.Size = new System.Drawing.Size(12, 15);
            this.TextBoxMinutes.TabIndex = 2;
            this.TextBoxMinutes.Text = "00";
            this.TextBoxMinutes.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TextBoxMinutes.TextChanged += new System.EventHandler(this.HandleTextChanged);
            this.TextBoxMinutes.Enter += new System.EventHandler(this.HandleEnter);
            this.TextBoxMinutes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HandleKeyPress);
            this.TextBoxMinutes.Leave += new System.EventHandler(this.HandleLeave);
            // 
            // TextBoxSeconds
            // 
            this.TextBoxSeconds.BackColor = System.Drawing.Color.White;
            this.TextBoxSeconds.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxSeconds.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.TextBoxSeconds.Location = new System.Drawing.Point(47, 4);
            this.TextBoxSeconds.Margin = new System.Windows.Forms.Padding(0);
            this.TextBoxSeconds.MaxLength = 2;
            this.TextBoxSeconds.Name = "TextBoxSeconds";
            this.TextBoxSeconds.Size = new System.Drawing.Size(12, 15);
            this.TextBoxSeconds.TabIndex = 3;
            this.TextBoxSeconds.Text = "00";
            this.TextBoxSeconds.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxSeconds.TextChanged += new System.EventHandler(this.HandleTextChanged);
            this.TextBoxSeconds.Enter += new System.EventHandler(this.HandleEnter);
            this.TextBoxSeconds.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HandleKeyPress);
            this.TextBoxSeconds.Leave += new System.EventHandler(this.HandleLeave);
            // 
            // TextBoxHours
            // 
            this.TextBoxHours.BackColor = System.Drawing.Color.White;
            this.TextBoxHours.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxHours.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.TextBoxHours.Location = new System.Drawing.Point(7, 4);
            this.TextBoxHours.Margin = new System.Windows.Forms.Padding(0);
            this.TextBoxHours.MaxLength = 2;
            this.TextBoxHours.Name = "TextBoxHours";
            this.TextBoxHours.Size = new System.Drawing.Size(12, 15);
            this.TextBoxHours.TabIndex = 1;
            this.TextBoxHours.Text = "00";
            this.TextBoxHours.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TextBoxHours.TextChanged += new System.EventHandler(this.HandleTextChanged);
            this.TextBoxHours.Enter += new System.EventHandler(this.HandleEnter);
            this.TextBoxHours.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HandleKeyPress);
            this.TextBoxHours.Leave += new System.EventHandler(this.HandleLeave);
            // 
            // NumUpDown
            // 
            this.NumUpDown.DecimalPlaces = 2;
            this.NumUpDown.Location = new System.Drawing.Point(78, 0);
            this.NumUpDown.Margin = new System.Windows.Forms.Padding(0);
            this.NumUpDown.Name = "NumUpDown";
            this.NumUpDown.Size = new System.Drawing.Size(18, 22);
            this.NumUpDown.TabIndex = 5;
            this.NumUpDown.TabStop = false;
            this.NumUpDown.Value = new decimal(new int[] {5,
            0,
            0,
            0});
            this.NumUpDown.ValueChanged += new System.EventHandler(this.NumUpDown_ValueChanged);
            // 
            // TextBoxDecimal
            // 
            this.TextBoxDecimal.BackColor = System.Drawing.Color.White;
            this.TextBoxDecimal.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxDecimal.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.TextBoxDecimal.Location = new System.Drawing.Point(64, 4);
            this.TextBoxDecimal.Margin = new System.Windows.Forms.Padding(0);
            this.TextBoxDecimal.MaxLength = 1;
            this.TextBoxDecimal.Name = "TextBoxDecimal";
            this.TextBoxDecimal.Size = new System.Drawing.Size(12, 15);
            this.TextBoxDecimal.TabIndex = 4;
            this.TextBoxDecimal.Text = "0";
            this.TextBoxDecimal.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TextBoxDecimal.TextChanged += new System.EventHandler(this.HandleTextChanged);
            this.TextBoxDecimal.Enter += new System.EventHandler(this.HandleEnter);
            this.TextBoxDecimal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HandleKeyPress);
            this.TextBoxDecimal.Leave += new System.EventHandler(this.HandleLeave);
            // 
            // PanelTimeText
            // 
            this.PanelTimeText.BackColor = System.Drawing.Color.White;
            this.PanelTimeText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PanelTimeText.Location = new System.Drawing.Point(2, 1);
            this.PanelTimeText.Margin = new System.Windows.Forms.Padding(0);
            this.PanelTimeText.Name = "PanelTimeText";
            this.PanelTimeText.Size = new System.Drawing.Size(76, 22);
            this.PanelTimeText.TabIndex = 12;
            // 
            // TimespanSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LblSeparator2);
            this.Controls.Add(this.LblSeparator1);
            this.Controls.Add(this.TextBoxMinutes);
            this.Controls.Add(this.TextBoxSeconds);
            this.Controls.Add(this.TextBoxHours);
            this.Controls.Add(this.NumUpDown);
            this.Controls.Add(this.LblDecimal);
            this.Controls.Add(this.TextBoxDecimal);
            this.Controls.Add(this.PanelTimeText);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "TimespanSelector";
            this.Size = new System.Drawing.Size(96, 22);
            ((System.ComponentModel.ISupportInitialize)(this.NumUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label LblDecimal;
        private System.Windows.Forms.Label LblSeparator2;
        private System.Windows.Forms.Label LblSeparator1;
        private System.Windows.Forms.TextBox TextBoxMinutes;
        private System.Windows.Forms.TextBox TextBoxSeconds;
        private System.Windows.Forms.TextBox TextBoxHours;
        private System.Windows.Forms.NumericUpDown NumUpDown;
        private System.Windows.Forms.TextBox TextBoxDecimal;
        /// <summary>
        /// White bordered backdrop behind the boxes; SetSecondsForm resizes it up to the spinner
        /// instead of moving it.
        /// </summary>
        private System.Windows.Forms.Panel PanelTimeText;
        #endregion

    }
}
