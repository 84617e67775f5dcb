/*
 * Writes paired entry and exit lines at trace level to a Common.Logging logger, indented by
 * nesting depth. A subclass constructor calls WriteEntry, which logs a "+" line and deepens the
 * indent. Dispose calls WriteExit, which restores the depth and logs a matching "-" line. The
 * depth counter is per thread, but the indent switch is shared by all threads, and every write is
 * skipped while trace level is off.
 */
using System;
using System.Text;
using Common.Logging;
using valvovel.aldetix.auth;

namespace valvovel.aldetix.auth
{
    internal abstract class Tracer : IDisposable
    {
        private static readonly ILog _log = LogManager.GetCurrentClassLogger();
        private static readonly int _IndexTextLength = 1000;
        private static readonly string _IndexText;
        private static readonly string _EntryPrefix = "+";
        private static readonly string _ExitPrefix = "-";
        private static readonly int _IndentFactor = 3;
        private static bool _IndentEnabled;
        /// <summary>
        /// Each thread keeps its own counter, so tracers nested on different threads do not shift
        /// each other's indentation.
        /// </summary>
        [ThreadStatic]
        private static int _Indent = 0;

        static Tracer()
        {
            StringBuilder sb = new StringBuilder(_IndexTextLength);
            sb.Append(' ', _IndexTextLength);
            _IndexText = sb.ToString();
        }

        public Tracer(string text, string inText, string outText)
        {
            // While tracing is off these fields stay null; every method that reads them also
            // returns early when inactive.
            if (!IsActive) return;
            _Text = text ?? string.Empty;
            _InText = inText ?? string.Empty;
            _OutText = outText ?? string.Empty;
        }

        public Tracer(string text)
            : this(text, string.Empty, string.Empty)
        {
        }

        public Tracer()
            : this(string.Empty, string.Empty, string.Empty)
        {
        }

        public ILog Logger { get { return _log; } }

        public static bool IsActive { get { return _log.IsTraceEnabled; } }

        public static bool IsIndentEnabled { get { return _IndentEnabled; } set { _IndentEnabled = value; } }

        /// <summary>
        /// The depth still counts while indentation is disabled; only the reported level drops to
        /// zero.
        /// </summary>
        public static int IndentLevel { get { return IsIndentEnabled ? _Indent : 0; } }

        public static int IndentFactor { get { return _IndentFactor; } }

        public static string IndentText
        {
            get
            {
                // Level 2 gives 6 spaces; level 400 would give 1200 and is capped to the 1000
                // prepared spaces.
                int indentTextLength = IndentLevel * _IndentFactor;
                if (indentTextLength > _IndexTextLength)
                {
                    indentTextLength = _IndexTextLength;
                }
                return _IndexText.Substring(0, indentTextLength);
            }
        }

        public virtual void Dispose()
        {
            if (!IsActive) return;
            WriteExit();
        }

        protected void WriteEntry(string text)
        {
            _EntryText = text;
            if (!IsActive) return;
            // With entry "Run", text "a" and inText "(x)" this logs "+Run. a(x)"; an empty entry
            // text drops the ". " separator.
            Write(string.Format(_EntryPrefix + "{0}{1}{2}{3}", _EntryText, string.IsNullOrEmpty(_EntryText) ? string.Empty : ". ", _Text, _InText));
            _Indent++;
        }

        protected void WriteExit()
        {
            if (!IsActive) return;
            // Decrementing before writing puts the exit line at the same indent as its entry line,
            // which was written before the increment.
            _Indent--;
            Write(string.Format(_ExitPrefix + "{0}{1}{2}{3}", _EntryText, string.IsNullOrEmpty(_EntryText) ? string.Empty : ". ", _Text, _OutText));
        }

        public void Write(string text)
        {
            if (!IsActive) return;
            _log.Trace(IndentText + text);
        }

        private string _Text;
        private string _InText;
        private string _OutText;
        private string _EntryText;
    }
}
