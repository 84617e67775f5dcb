/*
 * Traces a scope with an empty entry text: each public constructor logs a "+" line built only from
 * the given texts, and Dispose logs the matching "-" line.
 */
namespace valvovel.aldetix.auth
{
    internal class TracerS : Tracer
    {
        public TracerS(string text, string inText, string outText)
            : base(text, inText, outText)
        {
            if (!IsActive) return;
            WriteEntry(string.Empty);
        }

        public TracerS(string text)
            : this(text, string.Empty, string.Empty)
        {
        }

        public TracerS()
            : this(string.Empty, string.Empty, string.Empty)
        {
        }
    }
}
