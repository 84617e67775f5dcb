/*
 * Base for sequence type tests, holding a cardinality code and a per-item matches method that
 * subclasses implement. The sequence form drains a CheckedItemIterator over the input, so the
 * check is applied to every item, and it turns an XPTY0004 failure into false.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	
	abstract class SequenceType
	{
		internal virtual short Cardinality
		{
			get
			{
				return m_cardinality;
			}
			
			set
			{
				m_cardinality = value;
			}
			
		}
		/// <summary>
		/// Cardinality codes run from 0 to 4; the parameterless constructor picks CARDINALITY_ONE.
		/// </summary>
		protected internal const short CARDINALITY_ZERO = (short) (0);
		protected internal const short CARDINALITY_ONE = (short) (1);
		protected internal const short CARDINALITY_ZERO_OR_ONE = (short) (2);
		protected internal const short CARDINALITY_ZERO_OR_MORE = (short) (3);
		protected internal const short CARDINALITY_ONE_OR_MORE = (short) (4);
		private short m_cardinality;
		
		protected internal SequenceType(short cardinality)
		{
			this.m_cardinality = cardinality;
		}
		
		protected internal SequenceType():this(CARDINALITY_ONE)
		{
		}
		
		internal abstract ItemIterator matches(Item item, ExprContext context);
		
		public bool matches(ItemIterator iter, ExprContext context)
		{
			try
			{
				this._matches(iter, context);
			}
			catch (XPathExprException ex)
			{
				// Any other XPathExprException is rethrown rather than treated as a mismatch.
				if (XPathErrors.QNAME_XPTY0004.Equals(ex.QNameValue))
					return false;
				else
					throw ex;
			}
			return true;
		}
		
		internal void _matches(ItemIterator iter, ExprContext context)
		{
			CheckedItemIterator cIter = new CheckedItemIterator(iter, this, context, true);
			while (cIter.next() != null)
				;
		}
		
		/// <summary>
		/// Atomizes the node through its typed value, runs each typed item through matches and
		/// concatenates the results in order; a node with no typed items gives an empty iterator.
		/// </summary>
		protected ItemIterator atomizeNode(Node node, ExprContext context)
		{
			SafeItemIterator typedItems = XPathDataModelHelper.typedValueOf(node, context);
			ItemIterator matchedItems = NullItemIterator.Instance;
			Item item;
			while ((item = typedItems.next()) != null)
			{
				matchedItems = new ConcatenatedItemIterator(matchedItems, matches(item, context));
			}
			return matchedItems;
		}
	}
}
