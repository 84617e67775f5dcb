/*
 * Traces a method call: the private constructors log an entry line whose entry text comes from
 * CommonUtil.MethodName(). The factories return null while tracing is off, so a caller can wrap
 * code in a using statement, which skips Dispose when the value is null.
 */
namespace valvovel.aldetix.auth
{
    internal class TracerM : Tracer
    {
        private TracerM(string text, string inText, string outText)
            : base(text, inText, outText)
        {
            if (!IsActive) return;
            WriteEntry(CommonUtil.MethodName());
        }

        private TracerM(string text)
            : this(text, string.Empty, string.Empty)
        {
        }

        private TracerM()
            : this(string.Empty, string.Empty, string.Empty)
        {
        }

        public static TracerM GetInstance()
        {
            return IsActive ? new TracerM() : null;
        }

        public static TracerM GetInstance(string text)
        {
            return IsActive ? new TracerM(text) : null;
        }

        public static TracerM GetInstance(string text, string inText, string outText)
        {
            return IsActive ? new TracerM(text, inText, outText) : null;
        }
    }
}
