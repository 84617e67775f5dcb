/*
 * Atomizes and type-checks one or two operand sequences, then passes single atomic values to the
 * subclass's value-level calc. Only the first item of each sequence is read. An empty operand
 * gives an empty result instead of an error. A value whose Type is -1 is cast to double first. A
 * failed cast is reported to the context, and the result is empty.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr 
{
	/// <summary>
	/// The abstract base class of the arithmatical operators.
	/// </summary>
	internal abstract	class	ArithmeticOperator {
		/// <summary>
		/// A mnemonic of this operator.
		/// </summary>
		protected internal string	m_mnemonic;

		/// <summary>
		/// When true, only the first operand is atomized, checked and cast.
		/// </summary>
		private	bool	m_isUnary;

		protected	internal	ArithmeticOperator(string mnemonic) : this(mnemonic, false) {}
		protected	internal	ArithmeticOperator(string mnemonic, bool isUnary) {
			this.m_mnemonic = mnemonic;
			this.m_isUnary = isUnary;
		}

		internal ItemIterator calc(ItemIterator iter1, ItemIterator iter2, ExprContext context) {
			iter1 = new AtomizedItemIterator(iter1, context);
			if (! this.m_isUnary)
				iter2 = new AtomizedItemIterator(iter2, context);

			// Both operands are checked against the same sequence type.
			SequenceType	sType = new ItemSequenceType(2);

			iter1 = new CheckedItemIterator(iter1, sType, context, false);
			if (! this.m_isUnary)
				iter2 = new CheckedItemIterator(iter2, sType, context, false);

			AtomicValue	operand1;
			// An empty first operand returns an empty result without calling the subclass.
			if ((operand1 = (AtomicValue)iter1.next()) == null)
				return NullItemIterator.Instance;

			AtomicValue	operand2;
			if ((operand2 = (AtomicValue)iter2.next()) == null && ! this.m_isUnary)
				return NullItemIterator.Instance;

			try {
				if (operand1.Type == -1)
					operand1 = operand1.cast(Pelvitia.XML.XBRL.Xsc.VanillaSchema.DOUBLE_TYPE,
						Pelvitia.XML.XBRL.Xsc.VanillaSchema.SchemaCorpus);
			}
			catch (XPathException ex) {
				// The failing operand's string value is put into the error, which is reported to
				// the context rather than thrown.
				XPathExprException	exprEx = new XPathExprException(XPathExprException.CAST_ERROR, 
					new string[]{operand1.StringValue}, 
					ex.QNameValue, operand1.toItemIterator(), ex);
				exprEx.report(context);
				return NullItemIterator.Instance;
			}

			if (! this.m_isUnary) {
				try {
					if (operand2.Type == -1)
						operand2 = operand2.cast(Pelvitia.XML.XBRL.Xsc.VanillaSchema.DOUBLE_TYPE,
							Pelvitia.XML.XBRL.Xsc.VanillaSchema.SchemaCorpus);
				}
				catch (XPathException ex) {
					XPathExprException	exprEx = new XPathExprException(XPathExprException.CAST_ERROR, 
						new string[]{operand2.StringValue}, 
						ex.QNameValue, operand2.toItemIterator(), ex);
					exprEx.report(context);
					return NullItemIterator.Instance;
				}
			}

			return this.calc(operand1, operand2, context);
		}

		/// <summary>
		/// Each operator implements this with operands already atomized and cast, and for unary
		/// operators v2 may be null.
		/// </summary>
		internal	abstract	ItemIterator	calc(AtomicValue v1, AtomicValue v2, ExprContext context);
	}
}
