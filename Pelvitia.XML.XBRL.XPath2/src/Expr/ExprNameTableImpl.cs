/*
 * Specialises the generic name table so that every namespace prefix map it creates is an
 * ExprNamespacePrefixMapImpl. The base class's bind and unbind helpers call the two
 * createNamespacePrefixMap overrides and then intern the result, so the nested class can cast
 * those results to ExprNamespacePrefixMap. An empty map is built and registered at construction,
 * so later requests for an equal empty map resolve to that one instance.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	
	using NameTableImpl = Pelvitia.XML.XBRL.XPath2.Util.NameTableImpl;
    using NamespacePrefixMapImpl = Pelvitia.XML.XBRL.XPath2.Util.NamespacePrefixMapImpl;
	
	/// <summary>	Implementation of <code>ExprNameTable</code></summary>
    internal class ExprNameTableImpl:NameTableImpl, ExprNameTable, NameFactory
	{
		public virtual ExprNamespacePrefixMap EmptyExprNamespacePrefixMap
		{
			get
			{
				return emptyMap;
			}
			
		}
		
		readonly ExprNamespacePrefixMapImpl emptyMap;
		
		/// <summary>
		/// The base constructor and the base field initializer for prefixMaps have already run by
		/// the time this body executes, so the table is ready for the registration below.
		/// </summary>
		public ExprNameTableImpl()
		{
			emptyMap = new ExprNamespacePrefixMapImpl(this);
			// The map is stored as its own key, so intern() later returns this instance for any
			// map with no bindings and no defaults.
			prefixMaps[emptyMap] = emptyMap;
		}


		override protected internal NamespacePrefixMapImpl createNamespacePrefixMap()
		{
			return new ExprNamespacePrefixMapImpl(this);
		}

		override protected internal NamespacePrefixMapImpl createNamespacePrefixMap(System.String[] bindings, System.String elementDefaultNS, System.String functionDefaultNS)
		{
			return new ExprNamespacePrefixMapImpl(this, bindings, elementDefaultNS, functionDefaultNS);
		}
		
		
		/// <summary>
		/// Typed wrapper over the base map: each method delegates to the matching underscore helper
		/// and casts its result, which holds for maps created by ExprNameTableImpl.
		/// </summary>
		sealed private class ExprNamespacePrefixMapImpl:NamespacePrefixMapImpl, ExprNamespacePrefixMap
		{
            public ExprNameTable NameTable
            {
                get
                {
                    // Both constructors only accept an ExprNameTableImpl, which implements
                    // ExprNameTable, so this cast holds.
                    return (ExprNameTable)m_nameTable;
                }
            }
			internal ExprNamespacePrefixMapImpl(ExprNameTableImpl nameTable):base(nameTable)
			{
			}
			
			internal ExprNamespacePrefixMapImpl(ExprNameTableImpl nameTable, System.String[] bindings, System.String elementDefaultNS, System.String functionDefaultNS):base(nameTable, bindings, elementDefaultNS, functionDefaultNS)
			{
			}

			public ExprNamespacePrefixMap unbind(string prefix)
			{
				return (ExprNamespacePrefixMap) _unbind(prefix);
			}

			public ExprNamespacePrefixMap bind(string prefix, string namespace_Renamed)
			{
				return (ExprNamespacePrefixMap) _bind(prefix, namespace_Renamed);
			}

			public ExprNamespacePrefixMap bindDefault(string namespace_Renamed)
			{
				return (ExprNamespacePrefixMap) _bindElementDefault(namespace_Renamed);
			}

			public ExprNamespacePrefixMap unbindDefault()
			{
				return (ExprNamespacePrefixMap) _unbindElementDefault();
			}

			public ExprNamespacePrefixMap bindFunctionDefault(string namespace_Renamed)
			{
				return (ExprNamespacePrefixMap) _bindFunctionDefault(namespace_Renamed);
			}

			public ExprNamespacePrefixMap unbindFunctionDefault()
			{
				return (ExprNamespacePrefixMap) _unbindFunctionDefault();
			}
		}		// ExprNamespacePrefixMapImpl
	} // class ExprNameTableImpl
}		// namespace
