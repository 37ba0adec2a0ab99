/*
 * Defines event argument classes that carry values between controls and their handlers. Most pass
 * only read-only values set in the constructor. SetVolEventArgs and CheckCanEndZoomEventArgs also
 * expose members a handler can write, which the raising code can read once the event returns.
 */
using System;

namespace SydeTo
{
    public class SetVolEventArgs : EventArgs
    {
        /// <summary>
        /// Vol, ApplyAll and InitVol are fixed at construction. The constructor parameter InitVol
        /// shares the property's name, so this.InitVol is needed to assign the property.
        /// </summary>
        public int Vol { get; private set; }
        public bool ApplyAll { get; private set; }
        public int InitVol { get; private set; }
        /// <summary>
        /// bHandled and bWantCloseForm are public fields that start false. Handlers may set them,
        /// and the code that raised the event can read them afterwards.
        /// </summary>
        public bool bHandled;
        public bool bWantCloseForm;
        public SetVolEventArgs(int nVol, bool bApplyAll, int InitVol)
        {
            this.Vol = nVol;
            this.ApplyAll = bApplyAll;
            this.InitVol = InitVol;
            bHandled = false;
            bWantCloseForm = false;
        }// SetVolEventArgs
    }// class SetVolEventArgs

    public class SetPosEventArgs : EventArgs
    {
        public int SeekPos { get; private set; }
        /// <summary>
        /// The private setter keeps SeekPos fixed once constructed; the same holds for the other
        /// read-only payloads below.
        /// </summary>
        public SetPosEventArgs(int nSeekPos)
        {
            this.SeekPos = nSeekPos;
        }// SetPosEventArgs
    }// class SetPosEventArgs

    public class DeleteZoomPosEventArgs : EventArgs
    {
        public int DeletePos { get; private set; }
        public DeleteZoomPosEventArgs(int nDeletePos)
        {
            this.DeletePos = nDeletePos;
        }// DeleteZoomPosEventArgs
    }// class DeleteZoomPosEventArgs

    public class AdjustZoomDurationEventArgs : EventArgs
    {
        public int AdjustPos { get; private set; }
        public AdjustZoomDurationEventArgs(int nAdjustPos)
        {
            this.AdjustPos = nAdjustPos;
        }// AdjustZoomDurationEventArgs
    }// class AdjustZoomDurationEventArgs

    public class CheckCanEndZoomEventArgs : EventArgs
    {
        /// <summary>
        /// Has a public setter so a handler can change the answer. It starts false, so with no
        /// handler, or none that sets it, the result stays false.
        /// </summary>
        public bool bCan { get; set; }
        public CheckCanEndZoomEventArgs()
        {
            bCan = false;
        }// CheckCanEndZoomEventArgs
    }// class CheckCanEndZoomEventArgs

    public class SwitchQuizPosEventArgs : EventArgs
    {
        public bool bCustom { get; private set; }
        public int nDirection { get; private set; }
        /// <summary>
        /// Both values are stored as given; the constructor checks neither of them.
        /// </summary>
        public SwitchQuizPosEventArgs(bool bCustom, int nDirection)
        {
            this.bCustom = bCustom;
            this.nDirection = nDirection;
        }// SwitchQuizPosEventArgs
    }// class SwitchQuizPosEventArgs

    public class ProgCtrlMouseMoveEventArgs : EventArgs
    {
        public float HoverValue { get; private set; }
        /// <summary>
        /// The hover value is a float, unlike the int payloads of the note events below.
        /// </summary>
        public ProgCtrlMouseMoveEventArgs(float fHoverValue)
        {
            this.HoverValue = fHoverValue;
        }// ProgCtrlMouseMoveEventArgs
    }// class ProgCtrlMouseMoveEventArgs

    public class ProgCtrlModifyMarkInOutEventArgs : EventArgs
    {
        public float Value { get; private set; }
        public bool IsMarkIn { get; private set; }
        /// <summary>
        /// Carries one value, with IsMarkIn telling which of the two marks it belongs to.
        /// </summary>
        public ProgCtrlModifyMarkInOutEventArgs(float fValue, bool bIsMarkIn)
        {
            this.Value = fValue;
            this.IsMarkIn = bIsMarkIn;
        }// ProgCtrlModifyMarkInOutEventArgs
    }// class ProgCtrlModifyMarkInOutEventArgs

    public class ProgCtrlMoveMarkInOutEventArgs : EventArgs
    {
        public float MarkInValue { get; private set; }
        public float MarkOutValue { get; private set; }
        /// <summary>
        /// Carries both mark values together in one event, unlike ProgCtrlModifyMarkInOutEventArgs,
        /// which sends a single value plus a flag.
        /// </summary>
        public ProgCtrlMoveMarkInOutEventArgs(float fMarkInValue, float fMarkOutValue)
        {
            this.MarkInValue = fMarkInValue;
            this.MarkOutValue = fMarkOutValue;
        }// ProgCtrlMoveMarkInOutEventArgs
    }// class ProgCtrlMoveMarkInOutEventArgs

    public class ProgCtrlModifyNoteBeginEndEventArgs : EventArgs
    {
        public int Value { get; private set; }
        public bool IsNoteBegin { get; private set; }
        /// <summary>
        /// One int value, with IsNoteBegin choosing which bound of the note it sets.
        /// </summary>
        public ProgCtrlModifyNoteBeginEndEventArgs(int nValue, bool bIsNoteBegin)
        {
            this.Value = nValue;
            this.IsNoteBegin = bIsNoteBegin;
        }// ProgCtrlModifyNoteBeginEndEventArgs
    }// class ProgCtrlModifyNoteBeginEndEventArgs

    public class ProgCtrlMoveNoteBeginEndEventArgs : EventArgs
    {
        public int NoteBeginValue { get; private set; }
        public int NoteEndValue { get; private set; }
        /// <summary>
        /// The paired counterpart: both note bounds travel together as ints in one event.
        /// </summary>
        public ProgCtrlMoveNoteBeginEndEventArgs(int nNoteBeginValue, int nNoteEndValue)
        {
            this.NoteBeginValue = nNoteBeginValue;
            this.NoteEndValue = nNoteEndValue;
        }// ProgCtrlMoveNoteBeginEndEventArgs
    }// class ProgCtrlMoveNoteBeginEndEventArgs
}
