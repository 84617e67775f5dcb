using System;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	/// <summary>
	/// Base of the functions of a function library. A call is checked before the subclass builds
	/// its expression: the argument count must lie between MinArity and MaxArity, and each
	/// argument is converted and checked against its sequence type in the call spec (the last
	/// entry serves the further arguments of a variadic function). The call spec strings are
	/// parsed once, on the first call, with the function's prefix map.
	/// </summary>
	public abstract class FunctionBase : Function
	{
		protected internal readonly Name m_name;
		protected internal readonly ExprNamespacePrefixMap m_namespacePrefixMap;
		protected internal readonly SchemaCorpus m_corpus;
		private readonly string[] m_callSpec;
		private readonly int m_minArity;
		private readonly int m_maxArity;
		private SequenceType[] m_argTypes;

		protected internal FunctionBase(string name, string namespaceName, string[] callSpec,
			ExprNamespacePrefixMap namespacePrefixMap, int minArity, int maxArity, SchemaCorpus corpus)
		{
			m_namespacePrefixMap = namespacePrefixMap;
			m_name = namespacePrefixMap.NameTable.createName(name, namespaceName);
			m_callSpec = callSpec;
			m_minArity = minArity;
			m_maxArity = maxArity;
			m_corpus = corpus != null ? corpus : VanillaSchema.SchemaCorpus;
		}

		public virtual Name Name
		{
			get
			{
				return m_name;
			}
		}

		public virtual int MinArity
		{
			get
			{
				return m_minArity;
			}
		}

		public virtual int MaxArity
		{
			get
			{
				return m_maxArity;
			}
		}

		public virtual ConvertibleExpr makeCheckedCallExpr(ConvertibleExpr[] args, Item item, ExprContext context)
		{
			if (args.Length < m_minArity)
				throw new XPathExprException(XPathExprException.FUNCTION_CALL_WITH_TOO_FEW_ARGUMENTS,
					new string[] { m_name.LocalPart, m_name.Namespace }, new AtomicQNameValue(m_name).toItemIterator(), null);
			if (m_maxArity != Function_Fields.UNBOUNDED && args.Length > m_maxArity)
				throw new XPathExprException(XPathExprException.FUNCTION_CALL_WITH_TOO_MANY_ARGUMENTS,
					new string[] { m_name.LocalPart, m_name.Namespace }, new AtomicQNameValue(m_name).toItemIterator(), null);
			SequenceType[] types = ArgTypes;
			if (types.Length == 0)
				return makeCallExpr(args, item);
			ConvertibleExpr[] checkedArgs = new ConvertibleExpr[args.Length];
			for (int i = 0; i < args.Length; i++)
			{
				checkedArgs[i] = new CheckedArgExpr(args[i].makeItemIteratorExpr(), types[Math.Min(i, types.Length - 1)]);
			}
			return makeCallExpr(checkedArgs, item);
		}

		/// <summary>
		/// Builds the expression of a call whose arguments have been checked.
		/// </summary>
		protected internal abstract ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item);

		private SequenceType[] ArgTypes
		{
			get
			{
				if (m_argTypes == null)
				{
					SequenceType[] types = new SequenceType[m_callSpec.Length];
					for (int i = 0; i < types.Length; i++)
					{
						types[i] = ExprParser.parseSequenceType(m_callSpec[i], m_namespacePrefixMap, m_corpus);
					}
					m_argTypes = types;
				}
				return m_argTypes;
			}
		}

		/// <summary>
		/// An argument read through its sequence type: a mismatch is thrown as a type error
		/// (XPTY0004) while the argument is read.
		/// </summary>
		private sealed class CheckedArgExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr m_expr;
			private readonly SequenceType m_type;

			internal CheckedArgExpr(ItemIteratorExpr expr, SequenceType type)
			{
				m_expr = expr;
				m_type = type;
			}

			public override ItemIterator eval(Item item, ExprContext context)
			{
				return new CheckedItemIterator(m_expr.eval(item, context), m_type, context, true);
			}
		}
	}
}
