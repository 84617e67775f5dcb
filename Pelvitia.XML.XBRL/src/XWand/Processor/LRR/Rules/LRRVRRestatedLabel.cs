/*
 * Validation rule named "restatedLabel" whose two validate overloads, for a taxonomy set and for
 * an instance, have empty bodies and report nothing.
 */
using System;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.XWand.Processor.LRR.Rules
{
    public class LRRVRRestatedLabel : LRRValidationRule
    {
        public virtual String Name
        {
            get
            {
                return "restatedLabel";
            }
        }

        public virtual void validate(TaxonomySet taxonomySet, XBRLErrorHandler errHandler)
        {
        }

        public virtual void validate(XWand.Instance.Instance instance, XBRLErrorHandler errHandler)
        {
        }
    }

}
