/*
 * Implements the + operator for two atomic operands. The sum is computed only when both are
 * scalars and at least one is a quantity. Any other combination, or an add that fails with
 * XPTY0004, is reported through the context as an invalid combination of operands, and the method
 * then returns an empty iterator.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	class AddOperator:ArithmeticOperator
	{
		public AddOperator():base("+")
		{
		}

		internal override ItemIterator calc(AtomicValue v1, AtomicValue v2, ExprContext context)
		{  
			Exception ex = null;
			if(v1.IsScalar() && v2.IsScalar()) {
				AtomicScalar s1 = (AtomicScalar)v1, s2 = (AtomicScalar)v2;
				try {
					// 先に計算結果に継承される拡張属性を持っている方（定義域あり数量：AtomicQuantity）を
					// targetにして計算すれば、継承処理がそのメソッド内で行われる
					if(s2.IsQuantity()) {   // s2 が定義域あり数量の場合
						return s1.add((AtomicQuantity)s2).toItemIterator();
					} 
					if(s1.IsQuantity()) {   // s1 が定義域あり数量の場合
						return s2.add((AtomicQuantity)s1).toItemIterator();
					}
				} catch (XPathException e) {	// 足したときエラーが発生した
					// Only an XPTY0004 failure is kept and passed to the report below; any other
					// error propagates.
					if(XPathErrors.QNAME_XPTY0004.Equals(e.QNameValue) ) {
						ex = e;
					} else {
						throw e;
					}
				}
			}
			// 型が数値でなかったら exceptionを投げる
			XPathExprException xe = new XPathExprException(XPathExprException.INVALID_COMBINATION_OF_OPERANDS, new String[]{m_mnemonic}, new ArrayItemIterator(new Item[]{v1, v2}), ex);
			xe.report(context);
			return NullItemIterator.Instance;
		}
	}
}
