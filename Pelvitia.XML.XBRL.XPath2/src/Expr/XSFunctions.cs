using System;
using Pelvitia.XML.XBRL.Xsc;


namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	//++++++++++++++++++++++++++++++++++++++++++++++++++
	/// <summary>
	/// XSコンストラクタ関数の实装
	/// </summary>
	public class XSFunctions: ExtensionContextBase
	{
		/// <summary>
		/// Only the corpus and the schema index are kept; the constructor does all of its work
		/// during construction.
		/// </summary>
		private SchemaCorpus m_corpus;
		private int m_schema;    

		public XSFunctions( SchemaCorpus corpus )
		{
			m_corpus = corpus;
			m_schema = corpus.getSchema(0);

			int ns = m_corpus.getNamespaceOfSchema( m_schema, "http://www.w3.org/2001/XMLSchema" );
			for ( int i=0, n=m_corpus.getTypeCountOfNamespace(ns); i<n; i++ )
			{
				int type = m_corpus.getTypeOfNamespace( ns, i );
				// Only types of node type 257 whose serial is not 46 qualify; further filtering by
				// name and variety happens below. The numbers are used as the corpus gives them.
				if ( m_corpus.getNodeType(type) == 257
					&& m_corpus.getSerialOfType(type) != 46 )
				{
					String name = m_corpus.getNameOfType(type);
					// NOTATION is excluded by name even when it passes the variety test, so
					// xs:NOTATION never gets a constructor function.
					if ( !"NOTATION".Equals(name)
						&& m_corpus.getVarietyOfSimpleType(type) == 2 )
					{
						addFunction( new AtomicValueConstructorFunction(name, "http://www.w3.org/2001/XMLSchema", m_nameTable.EmptyExprNamespacePrefixMap, m_corpus, type) );
					}
				}
			}

			// Techonically xs:untypedAtomic could be constructed by xs:untypedAtomic and node tests, but 
			// becasue xs:untypesAtomic cannot be used in type expressions, isn't an atomic type in DataModel
			// its constructor isn't retrieved from node tests
			addFunction( new AtomicValueConstructorFunction("untypedAtomic", "http://www.w3.org/2001/XMLSchema", m_nameTable.EmptyExprNamespacePrefixMap, m_corpus, -1) );
		}
	}
}
