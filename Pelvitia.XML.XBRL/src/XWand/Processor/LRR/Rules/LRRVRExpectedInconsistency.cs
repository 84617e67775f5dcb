/*
 * Validation rule named "expected-inconsistency" whose taxonomy-set and instance validate methods
 * both have empty bodies, so they report nothing to the error handler.
 */
using System;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Instance;

namespace Pelvitia.XML.XBRL.XWand.Processor.LRR.Rules
{
    public class LRRVRExpectedInconsistency : LRRValidationRule
    {
        public virtual String Name
        {
            get
            {
                return "expected-inconsistency";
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
