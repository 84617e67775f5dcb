namespace Pelvitia.XML.XPointer.Processor
{
	/// <summary>
	/// The kinds of XPointerException: the first constructor argument.
	/// </summary>
	public sealed class ErrorCode
	{
		/// <summary>An internal error, or a node the XPointer model does not know.</summary>
		public const short FATAL_ERR = 0;
		/// <summary>The pointer is not well-formed.</summary>
		public const short SYNTAX_ERR = 1;
		/// <summary>The pointer is well-formed but cannot be evaluated.</summary>
		public const short SEMANTIC_ERR = 2;

		private ErrorCode()
		{
		}
	}
}
