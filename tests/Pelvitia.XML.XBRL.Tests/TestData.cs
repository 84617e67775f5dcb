/*
 * Resolves test data files, copied into a Data folder beside the test binaries, into paths, file
 * URIs and stream sources, and finds schemas and concepts in a loaded taxonomy set. Path builds on
 * the application base directory, Uri turns that path into an absolute file URI, and Source wraps
 * the URI. Schema scans every schema of the set in order for a target namespace, and Concept
 * searches only the schema of T_NS. CollectingHandler records errors, fatal errors and warnings in
 * separate lists and clears the throw flag for errors, warnings and messages, but leaves it
 * unchanged for fatal errors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.Jaxp.Transform.Stream;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Processor;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.Tests
{
    /// <summary>Paths of the test data and small helpers shared by the tests.</summary>
    internal static class TestData
    {
        /// <summary>
        /// Namespace of the test concepts; Concept searches only the schema with this target
        /// namespace.
        /// </summary>
        public const string T_NS = "http://example.com/t";

        public static string Path(string file)
        {
            return System.IO.Path.Combine(AppContext.BaseDirectory, "Data", file);
        }

        public static string Uri(string file)
        {
            return new Uri(Path(file)).AbsoluteUri;
        }

        public static StreamSource Source(string file)
        {
            return new StreamSource(Uri(file));
        }

        public static XMLSchema Schema(TaxonomySet taxonomySet, string targetNamespace)
        {
            XBRLDocumentList schemas = taxonomySet.AllSchemas;
            for (int i = 0; i < schemas.size(); i++)
            {
                XMLSchema schema = (XMLSchema)schemas.get(i);
                // The argument is the receiver of Equals, so a null targetNamespace throws, while
                // a schema whose own namespace is null simply does not match.
                if (targetNamespace.Equals(schema.TargetNamespace))
                    return schema;
            }
            // Reached when no schema in the set has the namespace.
            return null;
        }

        public static ElementDecl Concept(TaxonomySet taxonomySet, string name)
        {
            XMLSchema schema = Schema(taxonomySet, T_NS);
            // Returns null when the test schema is not loaded, otherwise whatever the name lookup
            // gives.
            return schema == null ? null : schema.getElementDeclByName(name);
        }
    }

    /// <summary>An error handler that keeps what it is told and never throws.</summary>
    internal sealed class CollectingHandler : XBRLErrorHandler
    {
        public readonly List<XBRLProcessorException> Errors = new List<XBRLProcessorException>();
        public readonly List<XBRLProcessorException> FatalErrors = new List<XBRLProcessorException>();
        public readonly List<XBRLProcessorException> Warnings = new List<XBRLProcessorException>();

        public void error(XBRLProcessorException exception, ref bool throwFlag)
        {
            Errors.Add(exception);
            throwFlag = false;
        }

        public void fatalError(XBRLProcessorException exception, ref bool throwFlag)
        {
            // Unlike the other callbacks this one does not touch throwFlag, so the caller's value
            // stands.
            FatalErrors.Add(exception);
        }

        public void warning(XBRLProcessorException exception, ref bool throwFlag)
        {
            Warnings.Add(exception);
            throwFlag = false;
        }

        public void message(XBRLProcessorException exception, ref bool throwFlag)
        {
            throwFlag = false;
        }

        /// <summary>
        /// Yields fatal errors first and then errors; warnings are left out.
        /// </summary>
        public IEnumerable<XBRLProcessorException> All
        {
            get
            {
                foreach (var e in FatalErrors) yield return e;
                foreach (var e in Errors) yield return e;
            }
        }

        /// <summary>
        /// One "Code: Message" line per entry of All; the result is an empty string when nothing
        /// was collected.
        /// </summary>
        public string Describe()
        {
            var lines = new List<string>();
            foreach (var e in All)
                lines.Add(e.Code + ": " + e.Message);
            return string.Join(Environment.NewLine, lines);
        }
    }
}
