/*
 * Specializes the taxonomy relation link maker for calculation links. It supplies the loc,
 * calculationArc and calculationLink element names, the taxonomy set's root calculation links, and
 * the arcrole types used on calculationArc. The base class calls checkLinkedElements through
 * checkLinkedAnchors for each source and destination pair. That method checks that the arc weight
 * is consistent with the two balances and that summation-item arcs join only numeric items.
 * Failures are reported through fatalError with codes 12417 and 12422.
 */
using System;
using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Pelvitia.XML.XBRL.XWand.Processor.Common;
using Pelvitia.XML.XBRL.XWand.Math;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Util;

namespace Pelvitia.XML.XBRL.XWand.Processor.Taxonomy
{
	/**
	 * <P>The functionality to create calculation links to Taxonomy.</P>
	 */
	public sealed class CalculationLinkMaker
		: TaxonomyRelationLinkMaker, XBRLNamespaceURIs, XBRLWords
	{
		protected internal override LinkType LinkType
		{
			get
			{
				return XWand.Common.LinkType.LINK_TYPE_CALCULATION;
			}
		}

		/*========================================================
		 * Constructors
		 *========================================================*/

		/**
		 * <P>Create an instance of CalculationLinkMaker.</P>
		 */
		public CalculationLinkMaker(DocumentBuilder parser, Transformer transformer,
			XBRLErrorHandler errHandler, XBRLEntityResolver entResolver)
			: base(parser, transformer, errHandler, entResolver)
		{
		}

		/*========================================================
		 * Protected and internal methods
		 *========================================================*/

		/**
		 * <P>Return element name of &lt;<CODE>loc</CODE>&gt;.</P>
		 */
		protected internal override String getLocatorName(Locator loc)
		{
			return XBRLWords_Fields.W_LOC;
		}

		/**
		 * <P>Return element name of &lt;<CODE>calculationArc</CODE>&gt;.</P>
		 */
		protected internal override String getArcName(Arc arc)
		{
			return XBRLWords_Fields.W_CALCULATIONARC;
		}

		/**
		 * <P>Return element name of &lt;<CODE>calculationLink</CODE>&gt;.</P>
		 */
		protected internal override String getXLinkDeclName(XLinkDecl xlDecl)
		{
			return XBRLWords_Fields.W_CALCULATIONLINK;
		}

		/**
		 * <P>Return root &lt;<CODE>*link:*Link</CODE>&gt; elements
		 * under taxonomy.</P>
		 */
		protected internal override LinkList getRootRelationLinks(TaxonomySet taxonomySet)
		{
			return taxonomySet.RootCalculationLinks;
		}

		/**
		 * <p>Return <CODE>ArcroleType</CODE>s corresponding to this schema.</p>
		 */
		protected internal override ArcroleType[] getArcroleTypes(TaxonomySetImpl taxonomySet)
		{
			// Only arcrole types declared as usable on calculationArc are returned.
			return taxonomySet.getArcroleTypeByUsedOn(
				ArcroleType_Fields.USED_ON_CALCULATION_ARC);
		}

		/**
		 * <P>Check whether the QName of the anchors are linked properly provided that
		 * <CODE>elemDecl1</CODE> is the source of link and 
		 * <CODE>elemDecl2</CODE> is the destination of link.</P>
		 */
		protected internal override void checkLinkedElements(
			XBRLDocument xbrlDoc, ElementDecl elemDecl1, ElementDecl elemDecl2,
			Locator fromLoc, Locator toLoc, Arc arc)
		{
			String bal1 = elemDecl1.Balance;
			String bal2 = elemDecl2.Balance;
			// The cast requires every arc handled here to be a CalculationArc.
			BigDecimal weight = ((CalculationArc)arc).Weight;
			String arcrole = arc.Arcrole;

			// Balance value consistency check
			if (bal1 != null && bal2 != null)
			{
				// Balances are compared only for equality, so any two equal strings count as the
				// same balance.
				bool isSameBalance = bal1.Equals(bal2);

				// A negative weight between equal balances is an error, and so is a positive
				// weight between different balances. For example, "debit" to "debit" with weight
				// -1 fails, "debit" to "credit" with weight 1 fails, and weight 0 is never flagged
				// because Sign returns 0.
				if ((isSameBalance && System.Math.Sign(weight.GetDecimal()) < 0) ||
					(!isSameBalance && System.Math.Sign(weight.GetDecimal()) > 0))
				{
					// The target namespace is taken from the including schema, so elements from an
					// included schema are reported under the namespace they are used in.
					String srcNS1 = elemDecl1.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
					String srcLocalName1 = elemDecl1.Name;
					String srcNS2 = elemDecl2.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
					String srcLocalName2 = elemDecl2.Name;
					String tax = xbrlDoc.SystemId;

					String[] params1 =
					{
						bal1, bal2, Utils.ToString(weight),
						srcNS1, srcLocalName1, srcNS2, srcLocalName2
					};
					// Besides the string parameters, the arc and both declarations are passed on
					// as objects.
					Object[] params2 = { arc, elemDecl1, elemDecl2 };

					fatalError(
						new XBRLProcessorException(
							12417,
							params1, params2, null, tax, -1, -1));
				}
			}

			// Check arc by summation-item arc-role
			if (!elemDecl1.NumericItemDecl && XBRLStringManager.isArcroleSummationItem(arcrole))
			{
				// The source and destination are checked separately, so one arc can report two
				// errors.
				reportError_ERROR_NON_NUMERIC_ITEM_POINTED_BY_CALCULATION_LINK(xbrlDoc, elemDecl1);
			}

			if (!elemDecl2.NumericItemDecl && XBRLStringManager.isArcroleSummationItem(arcrole))
			{
				reportError_ERROR_NON_NUMERIC_ITEM_POINTED_BY_CALCULATION_LINK(xbrlDoc, elemDecl2);
			}
		}

		/// <summary>
		/// Reports error 12422 for one non-numeric declaration, naming its namespace and local
		/// name, with the taxonomy system ID as the location and no line or column.
		/// </summary>
		private void reportError_ERROR_NON_NUMERIC_ITEM_POINTED_BY_CALCULATION_LINK(
			XBRLDocument xbrlDoc, ElementDecl elemDecl)
		{
			String srcNS = elemDecl.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
			String srcLocalName = elemDecl.Name;
			String tax = xbrlDoc.SystemId;

			String[] params1 = { srcNS, srcLocalName };
			Object[] params2 = { elemDecl };

			fatalError(
				new XBRLProcessorException(
					12422,
					params1, params2, null, tax, -1, -1));
		}
	}
}
