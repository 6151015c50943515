/*
 * Holds one log entry: its type, its text, and either the given method or, when none is given, a
 * caller chain taken from the stack at construction. GetCallingMethodInfo formats whichever of
 * these exists for the log line.
 */
using System.Diagnostics;
using System.Reflection;

namespace Utilities
{
    public class LogParams
    {
        private string _sMsg = "";
        private MethodBase _mb;
        private string _sCallingMethod = "";
        private eLogType _logType;

        public eLogType FLogType
        {
            get
            {
                return _logType;
            }
        }

        public string FMsg
        {
            get
            {
                return _sMsg;
            }
        }

        public MethodBase FMethod
        {
            get
            {
                return _mb;
            }
        }

        internal LogParams()
        {
            _logType = eLogType.Error;
            _sMsg = "";
            _mb = null;
        }

        internal LogParams(eLogType type, string sMsg, MethodBase mb)
        {
            _logType = type;
            _sMsg = sMsg;
            _mb = mb;

            if (_mb == null)
            {
                StackTrace st = new StackTrace();
                _sCallingMethod = GetMethodFromStackTrace(st);
            }
        }

        public string GetCallingMethodInfo()
        {
            // The stack chain takes precedence over _mb. An entry created without a method gives
            // text such as "{Ns.Type, Run => }", with a trailing arrow.
            if (_sCallingMethod != "")
            {
                return "{" + _sCallingMethod + "}";
            }

            if (_mb != null)
            {
                return "{" + _mb.ReflectedType.FullName + ", " + _mb.Name + "}";
            }

            return "{}";
        }

        internal static string GetMethodFromStackTrace(StackTrace st)
        {
            string ret = "";
            int frameCount = st.FrameCount;
            // Frames are capped at 7, and the loop runs from the outermost kept frame down to
            // index 2. When called from the constructor, this skips frame 0 (the constructor) and
            // frame 1 (its direct caller). Ten frames give frames 6 to 2, five entries; two or
            // fewer frames give "".
            if (frameCount > 6)
            {
                frameCount = 7;
            }

            for (int i = frameCount - 1; i > 1; i--)
            {
                ret = ret + st.GetFrame(i).GetMethod().ReflectedType.FullName + ", " + st.GetFrame(i).GetMethod().Name + " => ";
            }

            return ret;
        }
    }
}
