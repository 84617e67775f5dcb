/*
 * Models an item element and stores the values reported for it, indexed first by context and then
 * by pseudo XPath string. addValue runs every check (abstract flag, context present in the owning
 * document, context against item type, stock/flow against the period, XPath shape, value text)
 * before it touches the maps, so a rejected value leaves the store unchanged. removeValue and
 * clearInstance refuse to drop values that footnote link data still refers to, and removeValue
 * prunes empty lists and maps. setType and the Abstract setter are checked against the values
 * already stored, so they read the same maps.
 */
using System;
using System.Collections;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.core;
using com.pelvitia.xml.xbrl.datamodel.impl.instance;
using com.pelvitia.xml.xbrl.datamodel.instance;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.processor.validator;
using com.pelvitia.xml.xbrl.util;

namespace com.pelvitia.xml.xbrl.datamodel.impl.core  {

	[Serializable]
	public sealed class ItemImpl:XBRLElementImpl, Item, ValueValidator {
		override public XBRLElementType ElementType {
			get {
				return XBRLElementType.ELEMENT_TYPE_ITEM; 
			}
			
		}

		private string balance;
		private string stockFlow;
		/// <summary>
		/// Context -&gt; (pseudo XPath string -&gt; ArrayList of Value). addValue creates inner
		/// maps only while adding, and removeValue removes emptied ones, so a context key normally
		/// means at least one stored value.
		/// </summary>
		private Hashtable valueMap;
		
		private const string STOCK_FLOW_STOCK = "stock";
		private const string STOCK_FLOW_FLOW = "flow";
		/// <summary>
		/// Allowed Balance strings, used as a set; lookups are case-sensitive, so "credit" passes
		/// and "Credit" is rejected.
		/// </summary>
		private static Hashtable balanceSet;
		/// <summary>
		/// Item type local names treated as numeric; validateContext and validateValue consult
		/// these only when the type namespace is the xbrli instance namespace.
		/// </summary>
		private static Hashtable numericContextTypeSet;
		/// <summary>
		/// Item type local names treated as non-numeric; a type in neither set skips both the
		/// context check and the value text check.
		/// </summary>
		private static Hashtable nonNumericContextTypeSet;
		
		static ItemImpl() {
			balanceSet = new Hashtable();
			balanceSet["credit"] = "credit";
			balanceSet["debit"] = "debit";
			numericContextTypeSet = new Hashtable();
			numericContextTypeSet["monetaryItemType"] = "monetaryItemType";
			numericContextTypeSet["sharesItemType"] = "sharesItemType";
			numericContextTypeSet["decimalItemType"] = "decimalItemType";
			nonNumericContextTypeSet = new Hashtable();
			nonNumericContextTypeSet["stringItemType"] = "stringItemType";
			nonNumericContextTypeSet["uriItemType"] = "uriItemType";
			nonNumericContextTypeSet["dateTimeItemType"] = "dateTimeItemType";
		}

		/// <summary>
		/// valueMap must exist before setType runs, because the override walks Contexts; here the
		/// map is empty, so only the base validation of the two nulls runs.
		/// </summary>
		public ItemImpl(TaxonomyInformation taxInfo)
			: base(taxInfo) {
			valueMap = new Hashtable();
			balance = null;
			stockFlow = null;
			setType(null, null);
		}
		
		public string Balance {
			get { return balance; }
			
			// null clears the balance; any other string must be a key of balanceSet or the old
			// balance is kept and an exception is thrown.
			set {
				if (value != null && !balanceSet.ContainsKey(value)) {
					string[] paramArray = new string[]{value};
					object[] cause = new object[]{this, value};
					throw new XBRLDataException(4109, paramArray, cause);
				}
				balance = value;
			}
		}
		/// <summary>
		/// Not validated here; addValue only acts on "stock" and "flow", and any other string skips
		/// the period check.
		/// </summary>
		public string StockFlow {
			get { return stockFlow; }
			
			set { stockFlow = value; }
		}
		public override bool Abstract {
			get { return base.Abstract; }
			
			// Turning the flag on is refused while any context still holds values, which mirrors
			// addValue's refusal to add to an abstract item; turning it off is always allowed.
			set {
				if (value && Contexts.MoveNext()) {
					string[] paramArray = new string[]{Name};
					object[] cause = new object[]{this};
					throw new XBRLDataException(4112, paramArray, cause);
				}
				base.Abstract = value;
			}
		}
		/// <summary>
		/// Enumerates valueMap keys directly, so adding or removing values while iterating
		/// invalidates the enumerator.
		/// </summary>
		public IEnumerator Contexts {
			get { return valueMap.Keys.GetEnumerator(); }
		}

		/// <exception cref="XBRLDataException">
		/// If the value type is unknown.
		/// </exception>
		public Value createValue(XBRLValueType type) {
			// The new value is not stored; the caller must still pass it to addValue with a
			// context and XPath.
			ValueImpl value;
			switch (type) {
				
				case XBRLValueType.VALUE_TYPE_NON_NUMERIC:
					value = new NonNumericValueImpl();
					break;
				
				case XBRLValueType.VALUE_TYPE_NUMERIC:
					value = new NumericValueImpl();
					break;
				
				default:
					value = null;
					break;
				
			}
			// Only the numeric and non-numeric kinds yield an object; any other enum value ends in
			// the exception below.
			if (value != null) {
				return value;
			}
			else {
				string[] paramArray = new string[]{type.ToString()};
				throw new XBRLDataException(16641, paramArray, null);
			}
		}
		
		/// <summary>
		/// All-or-nothing: every stored value is checked for footnotes first, and one referenced
		/// value aborts before anything is cleared; with no footnote link data the store is cleared
		/// without checks.
		/// </summary>
		public void  clearInstance() {
			XBRLDocument doc = OwnerTaxonomyInformation.OwnerDocument;
			FootnoteLinkData fnldata = doc.FootnoteLinkData;
			if (fnldata != null) {
				IEnumerator contxts = this.Contexts;
				while (contxts.MoveNext()) {
					Context contx = (Context) contxts.Current;
					IEnumerator paths = getXPaths(contx);
					while (paths.MoveNext()) {
						string path = (string) paths.Current;
						IEnumerator vals = getValues(contx, path);
						while (vals.MoveNext()) {
							Value val = (Value) vals.Current;
							if (fnldata.getFootnotes(val).MoveNext()) {
								object[] paramArray = new object[]{fnldata, val};
								throw new XBRLDataException(20486, null, paramArray);
							}
						}
					}
				}
			}
			// Drops every context, XPath and value at once, without the per-value unregistering
			// that removeValue does.
			valueMap.Clear();
		}

		/// <seealso cref="XBRLElementImpl.setType(String, String)">
		/// </seealso>
		/// <exception cref="XBRLDataException">
		/// </exception>
		public override void  setType(string namespaceURI, string localName) {
			// Every stored context and value is checked against the new type first; if any fails,
			// the exception leaves the old type in place.
			IEnumerator contxts = this.Contexts;
			while (contxts.MoveNext()) {
				Context contx = (Context) contxts.Current;
				validateContext(contx, namespaceURI, localName);
				IEnumerator paths = getXPaths(contx);
				while (paths.MoveNext()) {
					string path = (string) paths.Current;
					IEnumerator vals = getValues(contx, path);
					while (vals.MoveNext()) {
						Value val = (Value) vals.Current;
						validateValue(val.Specified, namespaceURI, localName);
					}
				}
			}
			// Committed only after all stored data passed, e.g. switching a string item holding
			// numeric-context values to "stringItemType" throws before this line.
			base.setType(namespaceURI, localName);
		}

		/// <summary> Returns the XPath strings that have values with the specified context.
		/// 
		/// </summary>
		/// <param name="context">The context.
		/// 
		/// </param>
		/// <returns> the enumeration of XPath strings entered for the specified context
		/// </returns>
		/// <seealso cref="Value">
		/// </seealso>
		public IEnumerator getXPaths(Context context) {
			// A context with no stored values yields an empty enumeration rather than null.
			Hashtable xpathMap = (Hashtable) valueMap[context];
			if (xpathMap == null) {
				return new EmptyEnumeration();
			}
			else {
				return xpathMap.Keys.GetEnumerator();
			}
		}

		/// <summary> Returns an enumeration(<CODE>Value</CODE> objects) of the values defined
		/// in this item.
		/// If the item does not have any values, returns an empty enumeration.
		/// 
		/// </summary>
		/// <param name="context">The context.
		/// 
		/// </param>
		/// <param name="xpath">The pseudo XPath string.
		/// 
		/// </param>
		/// <returns> A enumeration of values.
		/// 
		/// </returns>
		/// <exception cref="System.NullReferenceException">If <CODE>context</CODE> or <CODE>xpath</CODE> is <CODE>null</CODE>.
		/// </exception>
		public IEnumerator getValues(Context context, string xpath) {
			if (context == null || xpath == null)
				throw new System.NullReferenceException();
			Hashtable xpathMap = (Hashtable) valueMap[context];
			if (xpathMap == null) {
				return new EmptyEnumeration();
			}
			// Unknown context or XPath both yield an empty enumeration.
			ArrayList values = (ArrayList) xpathMap[xpath];
			if (values == null) {
				return new EmptyEnumeration();
			}
			else {
				// Enumerates the live stored list, so it must not be modified while the
				// enumeration is in use.
				return values.GetEnumerator();
			}
		}

		/// <summary> Adds the specified value.
		/// 
		/// </summary>
		/// <param name="context">Context.
		/// 
		/// </param>
		/// <param name="xpath">The pseudo Xpath string.
		/// 
		/// </param>
		/// <param name="value">The value.
		/// 
		/// </param>
		/// <exception cref="System.NullReferenceException">If <CODE>context</CODE>, <CODE>xpath</CODE> or <CODE>value</CODE> is <CODE>null</CODE>.</exception>
		/// <exception cref="XBRLDataException">When an invalid value is defined.</exception>
		public bool addValue(Context context, string xpath, Value value) {
			// Checks run in a fixed order and all precede any change to valueMap, so a failed call
			// stores nothing.
			if (context == null || xpath == null || value == null) {
				throw new System.NullReferenceException();
			}

			//context要素のチェック

			if (Abstract) {
				string[] paramArray = new string[]{Name};
				object[] cause = new object[]{this};
				throw new XBRLDataException(4112, paramArray, cause);
			}

			// The context must already be registered in the document that owns this item's
			// taxonomy.
			var doc = OwnerTaxonomyInformation.OwnerDocument;
			if (! doc.containsContext(context)) {
				var paramArray = new string[]{ context.Id };
				throw new XBRLDataException(8194, paramArray, null);
			}
			// Checks the context kind against this item's current type before comparing it with
			// the value kind.
			validateContext(context);
			// Context and value kinds must agree: numeric context with numeric value, non-numeric
			// with non-numeric; other context kinds pass this test.
			if ((context.ContextType == XBRLContextType.CONTEXT_TYPE_NUMERIC
			     && value.ValueType != XBRLValueType.VALUE_TYPE_NUMERIC)
			    || (context.ContextType == XBRLContextType.CONTEXT_TYPE_NON_NUMERIC
			     && value.ValueType != XBRLValueType.VALUE_TYPE_NON_NUMERIC)) {
				throw new XBRLDataException(12291, null, null);
			}

			//限定子の検査
			if (stockFlow != null) {
				// A null period fails both the stock and the flow rule.
				Period period = context.Period;
				// "stock" accepts only an instant period.
				if (stockFlow.Equals(STOCK_FLOW_STOCK)) {
					if (period == null || period.PeriodType != XBRLPeriodType.PERIOD_TYPE_INSTANT) {
						string[] paramArray = new string[]{Name, OwnerTaxonomyInformation.SystemId, context.Id, context.OwnerInstanceInformation.SystemId};
						throw new XBRLDataException(4101, paramArray, null);
					}
				}
				else if (stockFlow.Equals(STOCK_FLOW_FLOW)) {
					// "flow" accepts start-end, start-duration or duration-end periods; an instant
					// is rejected.
					if (period == null || (period.PeriodType != XBRLPeriodType.PERIOD_TYPE_START_END && period.PeriodType != XBRLPeriodType.PERIOD_TYPE_START_DURATION && period.PeriodType != XBRLPeriodType.PERIOD_TYPE_DURATION_END)) {
						string[] paramArray = new string[]{Name, OwnerTaxonomyInformation.SystemId, context.Id, context.OwnerInstanceInformation.SystemId};
						throw new XBRLDataException(4102, paramArray, null);
					}
				}
			}

			// The path must parse and its first step must be position 1 in the xbrli instance
			// namespace with a local name accepted by isNameGroup or isNameXBRL; the step is
			// echoed as "{ns}:local[pos]" in the error.
			try {
				LocationPath path = PseudoXPathProcessor.process(xpath);
				if (path.Length == 0) {
					string[] paramArray = new string[]{xpath};
					throw new XBRLDataException(28672, paramArray, null);
				}
				//資源型の判定
				LocationStep step = path.item(0);
				if (step.Position != 1 || ! XBRLStringManager.isXbrlInsNsURI(step.NamespaceURI)
				      || ! (XBRLStringManager.isNameGroup(step.LocalName)
				             || XBRLStringManager.isNameXBRL(step.LocalName))) {
					string[] paramArray = new string[]{"{" + step.NamespaceURI + "}:" + step.LocalName + "[" + step.Position + "]"};
					throw new XBRLDataException(28673, paramArray, null);
				}
			}
			catch (PseudoXPathException ex) {
				// A parse failure is reported with the same code as an empty path, carrying the
				// parser's message.
				string[] paramArray = new string[]{ex.Message};
				throw new XBRLDataException(28672, paramArray, null);
			}

			//値の判定
			validateValue(value.Specified);

			// Creates the inner map and list only now, after every check passed.
			Hashtable xpathMap = (Hashtable) valueMap[context];
			if (xpathMap == null) {
				xpathMap = new Hashtable();
				valueMap[context] = xpathMap;
			}
			ArrayList values = (ArrayList) xpathMap[xpath];
			if (values == null) {
				values = new ArrayList();
				xpathMap[xpath] = values;
			}
			// Registers this item as a validator of the value; removeValue unregisters it.
			if (value is ValueImpl) {
				((ValueImpl) value).addValidator(this);
			}
			// Duplicates are allowed: the same value added twice under one context and XPath is
			// stored twice, and ArrayList.Add returns an index, so this is true once reached.
			return values.Add(value) >= 0;
		}
		
		/// <summary> Removes the defined value.
		/// 
		/// </summary>
		/// <param name="context">Context.
		/// 
		/// </param>
		/// <param name="xpath">The pseudo XPath string.
		/// 
		/// </param>
		/// <param name="value">The value.
		/// 
		/// </param>
		/// <returns> Returns true if the value is removed.
		/// </returns>
		/// <exception cref="System.NullReferenceException">If <CODE>context</CODE>, <CODE>xpath</CODE> or <CODE>value</CODE> is <CODE>null</CODE>.
		///  </exception>
		/// <exception cref="XBRLDataException">If the value is referred.
		/// </exception>
		public bool removeValue(Context context, string xpath, Value value) {
			if (context == null || xpath == null || value == null) {
				throw new System.NullReferenceException();
			}
			// Unknown context or XPath returns false without the footnote check.
			Hashtable xpathMap = (Hashtable) valueMap[context];
			if (xpathMap == null) {
				return false;
			}
			ArrayList values = (ArrayList) xpathMap[xpath];
			if (values == null) {
				return false;
			}
			//他のfnlk要素に参照されていないかのチェック
			XBRLDocument doc = OwnerTaxonomyInformation.OwnerDocument;
			// A value still referenced by a footnote cannot be removed; the exception leaves the
			// store untouched.
			FootnoteLinkData fnldata = doc.FootnoteLinkData;
			if (fnldata != null && fnldata.getFootnotes(value).MoveNext()) {
				object[] paramArray = new object[]{fnldata, value};
				throw new XBRLDataException(20486, null, paramArray);
			}
			if (value is ValueImpl) {
				((ValueImpl) value).removeValidator(this);
			}
			// Taken before Remove, which deletes only the first occurrence, so a duplicate stays
			// stored and the result is false when the value was absent.
			bool result = values.IndexOf(value) >= 0;
			values.Remove(value);
			// Pruning empty lists and maps keeps Contexts limited to contexts with values, which
			// the Abstract setter relies on.
			if (values.Count == 0) {
				xpathMap.Remove(xpath);
			}
			if (xpathMap.Count == 0) {
				valueMap.Remove(context);
			}
			return result;
		}

		/// <param name="specified">The value to validated
		/// </param>
		/// <exception cref="XBRLDataException">When the value is invalid under the target type
		/// </exception>
		public void  validateValue(string specified) {
			string typeNamespaceURI = TypeNamespaceURI;
			string typeLocalName = TypeLocalName;
			validateValue(specified, typeNamespaceURI, typeLocalName);
		}
		
		/// <exception cref="XBRLDataException">
		/// When the value is invalid under the given type
		/// </exception>
		private void  validateValue(string specified, string typeNamespaceURI, string typeLocalName) {
			// Only types in the xbrli instance namespace are checked; otherwise, or with a null
			// namespace or name, any text passes.
			if (typeNamespaceURI != null
			      && typeLocalName != null
			      && XBRLStringManager.isXbrlInsNsURI(typeNamespaceURI)) {
				// 0 means no check; e.g. "monetaryItemType" selects 3 and "uriItemType" selects
				// 29, which go to XMLSchemaValidator unchanged.
				int simpleTypeDefID = 0;
				if (numericContextTypeSet.ContainsKey(typeLocalName)) {
					simpleTypeDefID = 3;
				}
				else if (nonNumericContextTypeSet.ContainsKey(typeLocalName)) {
					if (typeLocalName.Equals("stringItemType")) {
						simpleTypeDefID = 1;
					}
					else if (typeLocalName.Equals("uriItemType")) {
						simpleTypeDefID = 29;
					}
					else if (typeLocalName.Equals("dateTimeItemType")) {
						simpleTypeDefID = 100;
					}
				}
				if (simpleTypeDefID != 0) {
					XMLSchemaValidator.validateTypeDefinition(simpleTypeDefID, specified);
				}
			}
		}
		
		/// <param name="context">The context.
		/// </param>
		/// <exception cref="XBRLDataException">When the context is invalid under the target type
		/// </exception>
		private void  validateContext(Context context) {
			string typeNamespaceURI = TypeNamespaceURI;
			string typeLocalName = TypeLocalName;
			validateContext(context, typeNamespaceURI, typeLocalName);
		}
		
		/// <exception cref="XBRLDataException">
		/// When the context is invalid under the given type
		/// </exception>
		private void  validateContext(Context context, string typeNamespaceURI, string typeLocalName) {
			// Applies only when the type is one of the six known local names in the xbrli instance
			// namespace; otherwise any context passes.
			if (typeNamespaceURI != null
			      && typeLocalName != null
			      && XBRLStringManager.isXbrlInsNsURI(typeNamespaceURI)
			      && (numericContextTypeSet.ContainsKey(typeLocalName) || nonNumericContextTypeSet.ContainsKey(typeLocalName))) {
				// A numeric context needs a numeric type and a non-numeric context a non-numeric
				// one, e.g. a numeric context against "stringItemType" throws; other context kinds
				// pass.
				if (context.ContextType == XBRLContextType.CONTEXT_TYPE_NUMERIC
				      && !numericContextTypeSet.ContainsKey(typeLocalName)) {
					string[] paramArray = new string[]{context.Id, Name, typeLocalName};
					object[] cause = new object[]{this, context};
					throw new XBRLDataException(12295, paramArray, cause);
				}
				else if (context.ContextType == XBRLContextType.CONTEXT_TYPE_NON_NUMERIC
				      && !nonNumericContextTypeSet.ContainsKey(typeLocalName)) {
					string[] paramArray = new string[]{context.Id, Name, typeLocalName};
					object[] cause = new object[]{this, context};
					throw new XBRLDataException(12296, paramArray, cause);
				}
			}
		}
	}
}
