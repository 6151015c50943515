/*
 * Relays log messages as events: Raise wraps a text or a LogParams in EvtArg_CB_Logging and
 * invokes FEventHandler, to which BaseLogger subscribes. With no subscriber, Raise does nothing.
 */
using System;

namespace Utilities
{
    public class EvtArg_CB_Logging : EventArgs
    {
        public LogParams FParams { get; set; }

        public EvtArg_CB_Logging(string sMsg)
        {
            // A plain text always becomes an Error entry.
            FParams = new LogParams(eLogType.Error, sMsg, null);
        }

        public EvtArg_CB_Logging(LogParams para)
        {
            // Copies the entry. If para.FMethod is null, the copy takes a fresh stack trace, so
            // the caller chain is recorded from this constructor.
            FParams = new LogParams(para.FLogType, para.FMsg, para.FMethod);

        }


    }

    public class CB_Logging
    {
        public event EventHandler<EvtArg_CB_Logging> FEventHandler;

        protected virtual void OnRaise(EvtArg_CB_Logging e)
        {
            FEventHandler?.Invoke(this, e);
        }


        public void Raise(string sMsg)
        {
            OnRaise(new EvtArg_CB_Logging(sMsg));
        }

        public void Raise(LogParams para)
        {
            OnRaise(new EvtArg_CB_Logging(para));
        }

    }
}
