/*
 * Tuple element: reports the tuple element kind and, on construction, sets its type to "tupleType"
 * in the instance namespace given there; it adds nothing else.
 */
using System;
using com.pelvitia.xml.xbrl.datamodel.core;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;

namespace com.pelvitia.xml.xbrl.datamodel.impl.core  {

	[Serializable]
	public sealed class TupleImpl:XBRLElementImpl, com.pelvitia.xml.xbrl.datamodel.core.Tuple {
		override public XBRLElementType ElementType {
			get {
				return XBRLElementType.ELEMENT_TYPE_TUPLE; 
			}
			
		}

		public TupleImpl(TaxonomyInformation taxInfo)
			: base(taxInfo) {
			setType("http://www.xbrl.org/2001/instance", "tupleType");
		}

	}
}
