/*
 * The pattern facet: its value is compiled as an XML Schema regular expression when it is set and
 * again when it is validated, and an expression that fails to compile is reported as an
 * XBRLDataException; the value itself is never normalized and is returned unchanged as the typed
 * value.
 */
using System;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Internal;
using Xsc = Pelvitia.XML.XBRL.Xsc;
using ThaiRegex = Pelvitia.XML.XBRL.Thaiopensource.datatype.xsd.regex;
using Common = Pelvitia.XML.XBRL.XWand.Common;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
	/// <summary>
	/// One pattern facet: a regular expression (XML Schema syntax) the lexical value must match.
	/// </summary>
	[Serializable]
	public sealed class PatternImpl : FacetImpl, Pattern, Facet
	{
		private static readonly int[] AFFILIATES = new int[] { 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20 };

		public PatternImpl(XMLSchema schema) : base(schema)
		{
		}

		public override FacetType FacetType
		{
			get { return FacetType.FACET_TYPE_PATTERN; }
		}

		internal protected override int[] AffiliatedPrimitiveTypeIds
		{
			get { return AFFILIATES; }
		}

		internal protected override string validateSyntax(string value_Renamed)
		{
			// A pattern that is not a valid regular expression is refused.
			XBRLValidator validator = Validator;
			// With no validator attached the expression is not compiled, so any text is accepted.
			if (validator != null)
			{
				try
				{
					new ThaiRegex.dotnet.RegexEngineImpl().compile(value_Renamed, Xsc.RegexEngine.COMPILE_XSD, null);
				}
				catch (ThaiRegex.RegexSyntaxException)
				{
					throw new Common.XBRLDataException(Common.XBRLDataException.ERROR_PATTERN_FACET_INVALID_REGEXP_VALUE, new string[] { value_Renamed }, new object[] { this });
				}
			}
			// Returning null keeps the Value setter from replacing the written expression.
			return null;
		}

		internal protected override object validateValue(string value_Renamed, DerivedTypeInt derivedType)
		{
			validateSyntax(value_Renamed);
			return value_Renamed;
		}
	}
}
