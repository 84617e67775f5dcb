/*
 * Context variant that adds no state and only reports CONTEXT_TYPE_NON_NUMERIC; id handling and
 * factories come from ContextImpl.
 */
namespace com.pelvitia.xml.xbrl.datamodel.impl.instance {

    using com.pelvitia.xml.xbrl.datamodel.instance;

    using System;

    [Serializable] public sealed class NonNumericContextImpl : ContextImpl, NonNumericContext {

        public override XBRLContextType ContextType {
            get {
                return XBRLContextType.CONTEXT_TYPE_NON_NUMERIC;
            }
        }

        public NonNumericContextImpl(InstanceInformation insInfo) : base(insInfo) {
        }

    }

}
