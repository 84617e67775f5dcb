/*
 * Implements idref. Every string in the first argument is split into tokens by Tokenizer.
 * ValueIdRefIterator then walks the subtree of the node from the second argument, or of the
 * context item when it is left out, collecting the nodes whose IDREFS values contain any of those
 * tokens. The whole walk runs in the ValueIdRefIterator constructor, so next only steps through
 * results that are already chained together.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;
using Tokenizer = Pelvitia.XML.XBRL.Support.Tokenizer;
namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	internal class IdRefFunction : XPathFunction
	{
		private static string[] m_callSpec = {
												 "xs:string*",
												 "node()"
											 };

		internal IdRefFunction(
			ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) :
			base("idref", baseNamespacePrefixMap, m_callSpec, 1, 2, corpus)
		{
		}

		protected internal override ConvertibleExpr makeCallExpr(
			ConvertibleExpr[] args, Item item)
		{
			return new IdRefFunctionExpr(args[0].makeItemIteratorExpr(),
				(args.Length > 1) ? args[1].makeItemIteratorExpr() : null);
		}

		private class IdRefFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise1;
			private readonly ItemIteratorExpr ise2;

			internal IdRefFunctionExpr(ItemIteratorExpr ise1, ItemIteratorExpr ise2)
			{
				this.ise1 = ise1;
				this.ise2 = ise2;
			}

			public override ItemIterator eval(Item item, ExprContext context)
			{
				ItemIterator ite1 = ise1.eval(item, context);
				ItemIterator ite2 = (ise2 != null) ?
					ise2.eval(item, context) :
					new NodeIterator(item.toItemIterator(), context);
				// Only the first node of the second argument is searched.
				Node theNode = (Node)ite2.next();

				ArrayList ids = new ArrayList();
				AtomicStringValue asv;
				while ((asv = (AtomicStringValue) ite1.next()) != null)
				{
					for (Tokenizer tknz = new Tokenizer(asv.StringValue);
						 tknz.HasMoreTokens(); )
					{
						ids.Add(tknz.NextToken());
					}
				}
				return new ValueIdRefIterator(theNode, ids);
			}
		}

		public class ValueIdRefIterator : ItemIterator
		{
			private ItemIterator iter;

			public ValueIdRefIterator(Node node, ArrayList ids)
			{
				iter = getNodesWithIdRefInSubtree(node, ids);
			}

			public virtual Item next()
			{
				return iter.next();
			}

			/// <summary>
			/// Each attribute is added at most once, however many of its tokens match. Attributes
			/// come before the node itself and before any descendants. Example: with ids a and b,
			/// an IDREFS attribute holding "b c" matches on b and is added once.
			/// </summary>
			private static ItemIterator getNodesWithIdRefInSubtree(
				Node node, ArrayList ids)
			{
				ItemIterator theIterator = null;
				SafeItemIterator sii = node.Attributes;
				Node attrNode;
				while ((attrNode = (Node)sii.next()) != null)
				{
					if (attrNode.IsIdRefs())
					{
						bool matched = false;
						for (IEnumerator e = new Tokenizer(attrNode.StringValue);
							e.MoveNext(); )
						{
							string s = (string)e.Current;
							for (int i = 0; i < ids.Count; i++)
							{
								if (s.Equals(ids[i]))
								{
									theIterator = new ConcatenatedItemIterator(
										theIterator, attrNode.toItemIterator());
									matched = true;
									break;
								}
							}
							if (matched)
								break;
						}
					}
				} 
				// When the node itself is of IDREFS type, its children are never visited, whether
				// or not a token matches. A match adds the node and returns at once.
				if (node.IsIdRefs())
				{
					for (IEnumerator e = new Tokenizer(node.StringValue);
						e.MoveNext(); )
					{
						string s = (string)e.Current;
						for (int i = 0; i < ids.Count; i++)
						{
							if (s.Equals(ids[i]))
							{
								theIterator = new ConcatenatedItemIterator(
									theIterator, node.toItemIterator());
								return theIterator;
							}
						}
					}
				}
				else
				{
					sii = node.Children;
					while ((attrNode = (Node)sii.next()) != null)
					{
						// Only children whose Type is 0 are searched recursively.
						if (attrNode.Type == 0)
						{
							ItemIterator cii =
								getNodesWithIdRefInSubtree(attrNode, ids);
							if (cii != null)
							{
								theIterator =
									new ConcatenatedItemIterator(theIterator, cii);
							}
						}
					} 
				}
				// With no match anywhere, the empty iterator is returned rather than null.
				if (theIterator == null)
					return NullItemIterator.Instance;
				return theIterator;
			}
		}
	}
}
