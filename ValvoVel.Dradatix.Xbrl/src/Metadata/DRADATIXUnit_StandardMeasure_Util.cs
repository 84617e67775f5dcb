using System;
using System.Collections;
using System.Collections.Generic;

namespace ValvoVel.Dradatix.Xbrl.Metadata
{
    public abstract class DRADATIXUnit_StandardMeasure_Util
    {

        private static readonly string ISO4217_PREFIX = "ISO4217_";
        private static readonly string XBRLI_PREFIX = "XBRLI_";

        private static readonly IDictionary<string, DRADATIXUnit_StandardMeasure> lookup = new Dictionary<string, DRADATIXUnit_StandardMeasure>();

        //Here the measure is loaded into Dictionary for faster access
        static DRADATIXUnit_StandardMeasure_Util()
        {
            
            // The key is local name, '#', then namespace. For XBRLI_PURE that is "pure#" followed
            // by the XBRL instance namespace. The same key must be built in GetStandardMeasure.
            foreach (DRADATIXUnit_StandardMeasure measure in Enum.GetValues(typeof(DRADATIXUnit_StandardMeasure)))
            {
                lookup[GetLocalName(measure) + "#" + GetNamespaceURI(measure)] = measure;                
            }
            
        }

        //Get the NamespaceURI from the prefix of Measure enumeration type
        public static string GetNamespaceURI(DRADATIXUnit_StandardMeasure measure)
        {
            string testValue = measure.ToString();
            string result = null;

            // Members with neither prefix get a null namespace.
            if (testValue.StartsWith(ISO4217_PREFIX))
            {
                
                result = DRADATIXUnit_StandardMeasure_Constants.NS_URI_ISO4217;
            }
            else if (testValue.StartsWith(XBRLI_PREFIX))
            {
                result = DRADATIXUnit_StandardMeasure_Constants.NS_URI_XBRLI;
            }

            return result;
        }

        //Get the Local name of the measure
        public static string GetLocalName(DRADATIXUnit_StandardMeasure measure)
        {
            string value = measure.ToString();

            //Extract from the end string - anything
            //after prefix is the local name
            string result = value.Substring(value.IndexOf('_') + 1);

            //If type starts with ISO prefix - return as is

            //If type starts with XBRLI prefix - lowercase the local name
            if (value.StartsWith(XBRLI_PREFIX))
            {                
                result = result.ToLower();
            }
            return result;
        }

        /// <summary>
        /// Formats the specified DRADATIXUnit_StandardMeasure as a prefixed measure string
        /// (for example "xbrli:pure"). XBRLI measures are written in lower case.
        /// </summary>
        
        public static string StandardMeasureToString(DRADATIXUnit_StandardMeasure measure)
        {
            string result = measure.ToString();

            if (result.StartsWith(XBRLI_PREFIX))
            {
                result = result.ToLower();
            }
            // Every underscore becomes a colon. XBRLI_PURE becomes "xbrli:pure", and a member such
            // as ISO4217_AUD becomes "ISO4217:AUD" with its case kept.
            return result.Replace('_', ':');
        }

        /// <summary>
        /// Looks up the DRADATIXUnit_StandardMeasure for the specified namespace URI and local name.
        /// Returns false and sets XBRLI_PURE when no standard measure matches.
        /// </summary>
        /// <param name="namespaceURI"> </param>
        /// <param name="localName"> </param>
        /// <param name="standardMeasure"></param>
        public static bool GetStandardMeasure(string namespaceURI, string localName, out DRADATIXUnit_StandardMeasure standardMeasure)
        {
            bool result = true;
            try
            {
                // Matching is case sensitive, so "PURE" with the instance namespace is not found.
                standardMeasure = lookup[localName + "#" + namespaceURI];
            }
            catch (KeyNotFoundException)
            {
                result = false;
                // Callers must check the returned flag, because XBRLI_PURE is also a real match.
                standardMeasure = DRADATIXUnit_StandardMeasure.XBRLI_PURE;
            }

            return result;
        }
    }
}
