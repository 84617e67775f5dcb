namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// A node of a parsed XPointer expression.
	/// </summary>
	internal interface Expression
	{
		/// <summary>Result types.</summary>
		const short TYPE_NODE_SET = 1;
		const short TYPE_BOOLEAN = 2;
		const short TYPE_NUMBER = 3;
		const short TYPE_STRING = 4;

		/// <summary>Expression kinds.</summary>
		const short KIND_PREDICATE = 0;
		const short KIND_OPERATOR = 1;
		const short KIND_LOCATION_STEP = 4;
		/// <summary>A function call, a filter expression or a literal, which may not follow a
		/// slash.</summary>
		const short KIND_PRIMARY = 6;

		short ExpressionKind { get; }

		/// <summary>The type the expression gives: one of the TYPE_ values.</summary>
		short ResultType { get; }

		/// <summary>Evaluates against ec and returns a context holding the result. ec itself is
		/// never changed.</summary>
		ExpressionContext evaluate(ExpressionContext ec);
	}
}
