/*
 * Defines pairs of event payload classes and matching raiser classes. Each pair carries one kind
 * of notification: a bool, a string, an index, a button click, a culture, a trace line, an object,
 * or a few numbers and texts. Each CB_ class has one public event, FEventHandler. Its Raise method
 * wraps the arguments in a new EvtArg_ instance and passes it to the virtual OnRaise, which calls
 * the subscribers synchronously on the raising thread. The sender seen by handlers is always the
 * CB_ object itself. Raising with no subscribers does nothing.
 */
using System;
using System.Globalization;
using System.Threading;

namespace Utilities
{
    #region Event-Arg classes and callbacks

// Be aware of the following:
// You need to create an event arg class for each-
// data/event type you intend to cast or raise.


public class EvtArg_Boolean : EventArgs
{
        /// <summary>
        /// Backing field for FState. The parameterless constructor leaves it false.
        /// </summary>
        protected bool _bState;

        public bool FState
        {
           get { return this._bState; }
           set { this._bState = value; }
        }

        public EvtArg_Boolean()    : base()
        {
           _bState = false;
        }

        public EvtArg_Boolean(bool bState)    : base()
        {
           _bState = bState;
        }
}
    /// <summary>
    /// Subscribers attach to FEventHandler. Raise(true) delivers an EvtArg_Boolean with FState true
    /// to each of them in subscription order.
    /// </summary>
    public class CB_BoolState
    {
        public event EventHandler<EvtArg_Boolean> FEventHandler;

        public void Raise(bool bState)
        {
            OnRaise(new EvtArg_Boolean(bState));
        }

        protected virtual void OnRaise(EvtArg_Boolean e)
        {
            // The null-conditional call reads the delegate once, so a last handler unsubscribing
            // between the check and the call cannot cause a NullReferenceException. Derived
            // classes can override OnRaise to change or suppress delivery.
            FEventHandler?.Invoke(this, e);
        }
    }

public class EvtArg_String : EventArgs
{
    protected string _sString;

    public string FString
    {
        get { return this._sString; }
        set { this._sString = value; }
    }

    public EvtArg_String() : base()
    {
        // The parameterless form starts with an empty string rather than null.
        _sString = "";
    }

    public EvtArg_String(string s) : base()
    {
        _sString = s;
    }
}
    public class CB_String
    {
        public event EventHandler<EvtArg_String> FEventHandler;

        public void Raise(string s)
        {
            // The text is passed as given; a null argument reaches handlers as a null FString.
            OnRaise(new EvtArg_String(s));
        }

        protected virtual void OnRaise(EvtArg_String e)
        {
            FEventHandler?.Invoke(this, e);
        }
    }

public class EvtArg_Index : EventArgs
{
        protected int _iIndex;

        public int FIndex
        {
           get { return this._iIndex; }
           set { this._iIndex = value; }
        }

        public EvtArg_Index()    : base()
        {
           // The parameterless form uses -1, so a default-made argument does not point at the
           // first item (0).
           _iIndex = -1;
        }

        public EvtArg_Index(int iVal)    : base()
        {
           _iIndex = iVal;
        }
}
    public class CB_Index
    {
        public event EventHandler<EvtArg_Index> FEventHandler;

        public void Raise(int iVal)
        {
          // A fresh EvtArg_Index is built for every raise, so one handler changing FIndex does not
          // affect later raises.
          OnRaise(new EvtArg_Index(iVal));
        }

        protected virtual void OnRaise(EvtArg_Index e)
        {
            FEventHandler?.Invoke(this, e);
        }
    }

/// <summary>
/// Bundles three values of one click: the text in FBtn, the number in FNo and the extra text in
/// FClickInfo.
/// </summary>
public class EvtArg_BtnClick : EventArgs
{
    protected string _sBtn;
    protected int _iNo;
    protected string _sClickInfo;

    public string FBtn
    {
           get { return this._sBtn; }
           set { this._sBtn = value; }
        }

    public int FNo
    {
        get { return this._iNo; }
        set { this._iNo = value; }
    }


    public string FClickInfo
    {
        get { return _sClickInfo; }
        set { _sClickInfo = value; }
    }

    public EvtArg_BtnClick(): base()
    {
        _sBtn = "";
        // The parameterless constructor uses -1 for the number and empty strings for both texts.
        _iNo = -1;
        _sClickInfo = "";
    }

    public EvtArg_BtnClick(string sBtn, int iNo, string sInfo): base()
    {
        _sBtn = sBtn;
        _iNo = iNo;
        _sClickInfo = sInfo;
    }
}
    public class CB_BtnClick
    {
        public event EventHandler<EvtArg_BtnClick> FEventHandler;

        public void Raise(string sBtn, int iNo, string sInfo)
        {
            // Arguments are handed over in the order button text, number, info text, matching the
            // three-argument constructor.
            OnRaise(new EvtArg_BtnClick( sBtn,  iNo,  sInfo));
        }

        protected virtual void OnRaise(EvtArg_BtnClick e)
        {
            FEventHandler?.Invoke(this, e);
        }
    }

public class EvtArg_Culture : EventArgs
{
    public CultureInfo FCultureInfo
    { get; set; }

    public EvtArg_Culture() : base()
    {
        // The parameterless form captures the calling thread's current culture at construction
        // time, not when a handler reads it.
        FCultureInfo = Thread.CurrentThread.CurrentCulture;
    }

    public EvtArg_Culture(CultureInfo ci) : base()
    {
        FCultureInfo = ci;
    }
}
    public class CB_UpdateCulture
    {
        public event EventHandler<EvtArg_Culture> FEventHandler;

        public void Raise(CultureInfo ci)
        {
            // Raise always uses the constructor that takes a culture, so a null ci reaches
            // handlers as null and is not replaced by the thread culture.
            OnRaise(new EvtArg_Culture(ci));
        }

        protected virtual void OnRaise(EvtArg_Culture e)
        {
            FEventHandler?.Invoke(this, e);
        }
    }

public class EvtArg_Trace : EventArgs
{
    public string FMsg
    { get; set; }

    public bool FClearTrace
    { get; set; }

    public bool FShowDT
    { get; set; }

    /// <summary>
    /// Defaults are: empty message, trace kept, and FShowDT true.
    /// </summary>
    public EvtArg_Trace() : base()
    {
            FMsg = "";
            FClearTrace = false;
            FShowDT = true;
    }

    /// <summary>
    /// bClearTrace and bShowDT are optional here, but CB_Trace.Raise requires both to be passed.
    /// </summary>
    public EvtArg_Trace(string sMsg, bool bClearTrace = false, bool bShowDT = true) : base()
    {
            FMsg = sMsg;
            FClearTrace = bClearTrace;
            FShowDT = bShowDT;
    }
}
    public class CB_Trace
    {
        public event EventHandler<EvtArg_Trace> FEventHandler;

        public void Raise(string sMsg, bool bClearTrace, bool bShowDT)
        {
            OnRaise(new EvtArg_Trace(sMsg, bClearTrace, bShowDT));
        }

        protected virtual void OnRaise(EvtArg_Trace e)
        {
            FEventHandler?.Invoke(this, e);
        }
    }

public class EvtArg_Object : EventArgs
{
    /// <summary>
    /// Holds any payload. Handlers must cast FObject to the type they expect.
    /// </summary>
    protected object _pObj;

    public object FObject
    {
           get { return _pObj; }
           set { _pObj = value; }
        }

    public EvtArg_Object()    : base()
    {
           _pObj = null;
    }

    public EvtArg_Object(object p)    : base()
    {
           _pObj = p;
    }
}
    public class CB_Object
    {
        public event EventHandler<EvtArg_Object> FEventHandler;

        public void Raise(object p)
        {
            OnRaise(new EvtArg_Object(p));
        }

        protected virtual void OnRaise(EvtArg_Object e)
        {
            FEventHandler?.Invoke(this, e);
        }
    }

    /// <summary>
    /// Carries no data. The event itself is the whole message.
    /// </summary>
    public class EvtArg_SimpleProcedure : EventArgs
    {
        public EvtArg_SimpleProcedure () : base()
        {
        }
    }
    public class CB_SimpleProcedure
    {
        public event EventHandler<EvtArg_SimpleProcedure> FEventHandler;

        public void Raise()
        {
            // A new, empty argument is created for each call.
            OnRaise(new EvtArg_SimpleProcedure());
        }

        protected virtual void OnRaise(EvtArg_SimpleProcedure e)
        {
            FEventHandler?.Invoke(this, e);
        }
    }

    /// <summary>
    /// The handler's sender is the CB_NotifyEvent instance, so the object that caused the
    /// notification travels separately in FSender.
    /// </summary>
    public class EvtArg_NotifyEvent : EventArgs
    {
        protected object _p;

        public object FSender
        {
            get { return this._p; }
            set { this._p = value; }
        }

        public EvtArg_NotifyEvent(object sender) : base()
        {
            FSender = sender;
        }
    }
    public class CB_NotifyEvent
    {
        public event EventHandler<EvtArg_NotifyEvent> FEventHandler;

        public void Raise(object sender)
        {
            OnRaise(new EvtArg_NotifyEvent(sender));
        }

        protected virtual void OnRaise(EvtArg_NotifyEvent e)
        {
            FEventHandler?.Invoke(this, e);
        }
    }

    public class EvtArg_NotifyString : EventArgs
    {
        /// <summary>
        /// The state is a byte, so it ranges from 0 to 255.
        /// </summary>
        protected byte _iState;
        protected string _sTxt;

        public byte FState
        {
            get { return this._iState; }
            set { this._iState = value; }
        }

        public string FTxt
        {
            get { return this._sTxt; }
            set { this._sTxt = value; }
        }

        public EvtArg_NotifyString(byte iState, string s) : base()
        {
            _iState = iState;
            _sTxt = s;
        }
    }
    public class CB_NotifyString
    {
        public event EventHandler<EvtArg_NotifyString> FEventHandler;

        public void Raise(byte iState, string s)
        {
            OnRaise(new EvtArg_NotifyString(iState, s));
        }

        protected virtual void OnRaise(EvtArg_NotifyString e)
        {
            FEventHandler?.Invoke(this, e);
        }
    }

    public class EvtArg_NotifyAnsiString : EventArgs
    {
        protected string _sTxt;

        public string FTxt
        {
            get { return this._sTxt; }
            set { this._sTxt = value; }
        }

        /// <summary>
        /// This constructor sets the value through the FTxt property, which writes the same backing
        /// field.
        /// </summary>
        public EvtArg_NotifyAnsiString(string s) : base()
        {
            FTxt = s;
        }
    }
    public class CB_NotifyAnsiString
    {
        public event EventHandler<EvtArg_NotifyAnsiString> FEventHandler;

        public void Raise(string s)
        {
            OnRaise(new EvtArg_NotifyAnsiString(s));
        }

        protected virtual void OnRaise(EvtArg_NotifyAnsiString e)
        {
            FEventHandler?.Invoke(this, e);
        }
    }

/// <summary>
/// Pairs a text with the callback that should receive it. The setters are internal, so outside this
/// assembly both values are fixed after construction. The object does not raise anything itself; a
/// holder calls FCallBack.Raise(FText).
/// </summary>
public class TMyAnsiStringCallBackObject
{
    public string FText { get; internal set; }
    public CB_NotifyAnsiString FCallBack { get; internal set; }

    public TMyAnsiStringCallBackObject(string s, CB_NotifyAnsiString pCB)
    {
        FText = s;
        FCallBack = pCB;
    }
}


    public class EvtArg_NotifyIntegerString : EventArgs
    {
        protected string _sTxt;
        protected int _iVal;

        public string FTxt
        {
            get { return this._sTxt; }
            set { this._sTxt = value; }
        }

        public int FVal
        {
            get { return this._iVal; }
            set { this._iVal = value; }
        }

        /// <summary>
        /// The parameter order is number first, then text, matching CB_NotifyIntegerString.Raise.
        /// </summary>
        public EvtArg_NotifyIntegerString(int i, string s) : base()
        {
            FTxt = s;
            FVal = i;
        }
    }
    public class CB_NotifyIntegerString
    {
        public event EventHandler<EvtArg_NotifyIntegerString> FEventHandler;

        public void Raise(int i, string s)
        {
            OnRaise(new EvtArg_NotifyIntegerString(i, s));
        }

        protected virtual void OnRaise(EvtArg_NotifyIntegerString e)
        {
            FEventHandler?.Invoke(this, e);
        }
    }
        public class EvtArg_NotifyInteger : EventArgs
        {
            protected int _iVal;

            public int FVal
            {
                get { return this._iVal; }
                set { this._iVal = value; }
            }

            public EvtArg_NotifyInteger(int i) : base()
            {
                FVal = i;
            }
        }
        public class CB_NotifyInteger
        {
            public event EventHandler<EvtArg_NotifyInteger> FEventHandler;

            public void Raise(int i)
            {
                OnRaise(new EvtArg_NotifyInteger(i));
            }

            protected virtual void OnRaise(EvtArg_NotifyInteger e)
            {
                FEventHandler?.Invoke(this, e);
            }
        }

    public class EvtArg_NotifyIntInt : EventArgs
    {
        protected int _iVal1;
        protected int _iVal2;

        public int FVal1
        {
            get { return this._iVal1; }
            set { this._iVal1 = value; }
        }

        public int FVal2
        {
            get { return this._iVal2; }
            set { this._iVal2 = value; }
        }

        /// <summary>
        /// FVal1 takes the first argument and FVal2 the second, in the order given to Raise.
        /// </summary>
        public EvtArg_NotifyIntInt(int i1, int i2) : base()
        {
            FVal1 = i1;
            FVal2 = i2;
        }
    }
    public class CB_NotifyIntInt
    {
        public event EventHandler<EvtArg_NotifyIntInt> FEventHandler;

        public void Raise(int i1, int i2)
        {
            OnRaise(new EvtArg_NotifyIntInt(i1, i2));
        }

        protected virtual void OnRaise(EvtArg_NotifyIntInt e)
        {
            FEventHandler?.Invoke(this, e);
        }
    }

    public class EvtArg_TwoTexts : EventArgs
    {
        protected string _sTxt1;
        protected string _sTxt2;

        public string FTxt1
        {
            get { return this._sTxt1; }
            set { this._sTxt1 = value; }
        }

        public string FTxt2
        {
            get { return this._sTxt2; }
            set { this._sTxt2 = value; }
        }

        /// <summary>
        /// FTxt1 and FTxt2 keep the order of the constructor arguments, and either may be null.
        /// </summary>
        public EvtArg_TwoTexts(string sTxt1, string sTxt2) : base()
        {
            _sTxt1 = sTxt1;
            _sTxt2 = sTxt2;
        }
    }
    public class CB_TwoTexts
    {
        public event EventHandler<EvtArg_TwoTexts> FEventHandler;

        public void Raise(string sTxt1, string sTxt2)
        {
            OnRaise(new EvtArg_TwoTexts(sTxt1, sTxt2));
        }

        protected virtual void OnRaise(EvtArg_TwoTexts e)
        {
            FEventHandler?.Invoke(this, e);
        }
    }
#endregion
}
