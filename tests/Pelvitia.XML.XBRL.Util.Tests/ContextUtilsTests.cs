/*
 * Checks that automatic grouping of an instance's contexts produces one set per period, identifier
 * and segment, in sorted order. Load reads an instance from the Data folder through the processor,
 * and Describe flattens each context set into "label = id,id" so the whole grouping can be
 * compared as one list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Pelvitia.XML.XBRL.Jaxp.Transform.Stream;
using Pelvitia.XML.XBRL.Util.XWand.Context;
using Pelvitia.XML.XBRL.XWand.Processor;
using Xunit;

namespace Pelvitia.XML.XBRL.Util.Tests
{
    public class ContextUtilsTests
    {
        private static Pelvitia.XML.XBRL.XWand.Instance.Instance Load(string file)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Data", file);
            return new XBRLProcessor().loadInstance(new StreamSource(new Uri(path).AbsoluteUri));
        }

        private static List<string> Describe(ContextSetList list)
        {
            var result = new List<string>();
            for (int i = 0; i < list.size(); i++)
            {
                ContextSet set = list.get(i);
                var ids = new List<string>();
                for (int j = 0; j < set.size(); j++)
                {
                    ids.Add(set.get(j).Id);
                }
                // The label comes first, then the ids of that set joined with commas.
                result.Add(set.getLabel() + " = " + string.Join(",", ids));
            }
            return result;
        }

        [Fact]
        public void ContextsOfTwoEntitiesAreGroupedByIdentifierThenSegment()
        {
            var instance = Load("contexts.xml");

            var groups = Describe(ContextUtils.createContextSetListAutomatically(instance));

            // The period part of every label for the one-year duration the sample contexts share.
            const string period = "2024-01-01 - 2024-12-31";
            // A context without a segment leaves the last label part empty, which is why "A /  =
            // A" has two spaces; within an entity the empty segment sorts before North and South.
            Assert.Equal(new[] {
                period + " / A /  = A",
                period + " / A / North = A_North",
                period + " / A / South = A_South",
                period + " / B /  = B",
                period + " / B / North = B_North",
            }, groups);
        }
    }
}
