/*
 * Binds base taxonomy sets to a taxonomy set being built from a schema. It gathers the schema's
 * import namespaces and locations and its linkbase references as absolute locations, then passes
 * them to a pluggable resolver; any sets the resolver returns are appended. The file also checks
 * schema and linkbase root elements, reports tuples that contain abstract elements, and registers
 * namespace prefixes. It refreshes the validator's schema corpus and, in the static constructor,
 * builds the true/false word sets and two attribute filters for element declarations.
 */
using System;
using System.Collections;
using System.Xml;

using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Processor.Common;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.Xsc;


namespace Pelvitia.XML.XBRL.XWand.Processor.Taxonomy
{
	public sealed partial class XMLSchemaProcessor : ProcessorBase
	{
		private void  bindBaseTaxonomySet(TaxonomySet taxonomySet, XmlDocument xsDoc, string xsNsURI, string xsSysId, ProcessInformation procInfo, ArrayList loopChecker, DocumentCache docCache)
		{
			// Binding only happens when the resolver is one of the two extended kinds; with any
			// other resolver the taxonomy set is left unchanged.
			if (!(m_taxSetResolver is TaxonomySetResolverEx) && !(m_taxSetResolver is TaxonomySetResolverEx2))
			{
				return ;
			}
			
			// The absolute form is the base for relative import locations and is what the resolver
			// receives.
			xsSysId = Utils.toAbsoluteURLString(xsSysId);
			XmlElement xsDocElem = xsDoc.DocumentElement;
			
			String ns = XMLUtils.getAttribute(xsDocElem, XBRLWords_Fields.W_TARGETNAMESPACE);
			// A schema whose target namespace counts as ignorable never gets a base set bound.
			if (XBRLStringManager.isXbrlIgnorableNsURI(ns))
			{
				return ;
			}
			
			XmlNodeList importElemList = XMLUtils.getChildElementsByTagNameNS(xsDocElem, XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI, XBRLWords_Fields.W_IMPORT);
			// These arrays run parallel to the import elements, so index i of each describes the
			// same import.
			string[] importNsURIs = new System.String[importElemList.Count];
			string[] importSysIds = new System.String[importElemList.Count];
			for (int i = 0, iCnt = importElemList.Count; i < iCnt; i++)
			{
				XmlElement importElem = (XmlElement) importElemList.Item(i);
				String nsURI = XMLUtils.getAttribute(importElem, XBRLWords_Fields.W_NAMESPACE);
				String sysId = XMLUtils.getAttribute(importElem, XBRLWords_Fields.W_SCHEMALOCATION);
				// An import with neither namespace nor schemaLocation ends the whole method, and
				// no base set is bound even if earlier imports were complete.
				if ((nsURI == null || nsURI.Length == 0))
				{
					if (sysId == null || sysId.Length == 0)
					{
						return ;
					}
					else
					{
						// An empty namespace with a location is passed to the resolver as null,
						// for a no-namespace import.
						nsURI = null; // no namespace
					}
				}
				
				// When no system id is known, the current working directory is the base.
				string baseSysId = (xsSysId != null)?xsSysId:Environment.CurrentDirectory;
				// With the xmlbase flag set, the directory is resolved against the import element
				// through XMLUtils.resolveBaseURI. Otherwise the escaped system id's directory is
				// used as is.
				string maybeBrokenBase = xmlbase?Utils.toShortDirectory(XMLUtils.resolveBaseURI(Utils.toShortDirectory(baseSysId), importElem)):Utils.toShortDirectory(Utils.toEscapedURIString(baseSysId));
				// An import without schemaLocation gets a null location, but its namespace is
				// still recorded at the same index.
				string fixedBase = (maybeBrokenBase != null && sysId!=null&&sysId.Length!=0)?Utils.toAbsoluteURLString(maybeBrokenBase, sysId):null;
				
				importNsURIs[i] = nsURI;
				importSysIds[i] = fixedBase;
			}

			System.Collections.IList linkbaseRefElems = getLinkbaseRefs(xsDoc);

			string[] linkbaseSysIds = new System.String[linkbaseRefElems.Count];

			for (int ii = 0, iiCnt = linkbaseRefElems.Count; ii < iiCnt; ii++)
			{
				XmlElement linkbaseRefElem = (XmlElement) linkbaseRefElems[ii];

				String href = XMLUtils.getAttributeNS(linkbaseRefElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_HREF);
				// A linkbaseRef with no href ends the method without binding anything.
				if (href == null || href.Length == 0)
				{
					return ;
				}
				
				int wp = href.IndexOf('#');
				// Any fragment is dropped, so "pre.xml#role1" becomes "pre.xml".
				string sysId = (wp < 0)?href:href.Substring(0,(wp) - (0));
				// Unlike imports, this resolution ignores the xmlbase flag, and it has no fallback
				// to the working directory.
				string maybeBrokenBase = Utils.toShortDirectory(XMLUtils.resolveBaseURI(Utils.toShortDirectory(xsSysId), linkbaseRefElem));
				string fixedBase = Utils.toAbsoluteURLString(maybeBrokenBase, sysId);
				
				linkbaseSysIds[ii] = fixedBase;
			}

			TaxonomySet[] tbases = null;
			
			// Ex2 is tested first, so a resolver that is both kinds takes this branch and also
			// receives the document type, namespace and system id.
			if (m_taxSetResolver is TaxonomySetResolverEx2)
			{
				// ResolverEx2 を使用
				tbases = ((TaxonomySetResolverEx2) m_taxSetResolver).resolve(Pelvitia.XML.XBRL.XWand.Common.XBRLDocumentType.DOCUMENT_TYPE_XML_SCHEMA, xsNsURI, xsSysId, importNsURIs, importSysIds, linkbaseSysIds);
				// An array holding only nulls counts as no result.
				if (!Utils.containsNonNullItem(tbases))
				{
					tbases = null;
				}
			}
			else if (m_taxSetResolver is TaxonomySetResolverEx)
			{
				// ResolverEx を使用
				TaxonomySet tbase = ((TaxonomySetResolverEx) m_taxSetResolver).resolve(importNsURIs, importSysIds, linkbaseSysIds);
				// A single result is wrapped in a one-element array, so the loop below serves both
				// resolver kinds.
				if (tbase != null)
				{
					TaxonomySet[] tbaseArr = new TaxonomySet[1];
					tbaseArr[0] = tbase;
					tbases = tbaseArr;
				}
			}
			else
			{
				// ??? ここには基本的に到達するはずが無い。
			}
			
			if (tbases != null)
			{
				// Sets are appended in the order the resolver returned them. The cast requires the
				// target to be a TaxonomySetWrapper, and information is added once for each
				// appended set.
				for (int i = 0; i < tbases.Length; i++)
				{
					TaxonomySet tbase = tbases[i];
					if (tbase != null)
					{
						((TaxonomySetWrapper) taxonomySet).appendTaxonomySet(tbase, procInfo);
						procInfo.addInformation(taxonomySet);
					}
				}
			}
		}


		/// <summary>
		/// Only linkbaseRef elements that are children of appinfo, under annotation, directly under
		/// the schema root are collected, in document order. With none, an empty list is returned.
		/// </summary>
		private System.Collections.IList getLinkbaseRefs(XmlDocument xsDoc)
		{
			System.Collections.IList linkbaseRefElems = new System.Collections.ArrayList();
			
			XmlElement xsDocElem = xsDoc.DocumentElement;
			
			XmlNodeList annotElems = XMLUtils.getChildElementsByTagNameNS(xsDocElem, XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI, XBRLWords_Fields.W_ANNOTATION);
			for (int j = 0, jCnt = annotElems.Count; j < jCnt; j++)
			{
				XmlElement annotElem = (XmlElement) annotElems.Item(j);
				
				XmlNodeList appinfoElems = XMLUtils.getChildElementsByTagNameNS(annotElem, XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI, XBRLWords_Fields.W_APPINFO);
				for (int k = 0, kCnt = appinfoElems.Count; k < kCnt; k++)
				{
					XmlElement appinfoElem = (XmlElement) appinfoElems.Item(k);
					
					XmlNodeList refElems = XMLUtils.getChildElementsByTagNameNS(appinfoElem, XbrlLinkbaseNsURI, XBRLWords_Fields.W_LINKBASEREF);
					for (int l = 0, lCnt = refElems.Count; l < lCnt; l++)
					{
						XmlElement refElem = (XmlElement) refElems.Item(l);
						
						linkbaseRefElems.Add(refElem);
					}
				}
			}

			return linkbaseRefElems;                         
		}


		/// <summary>
		/// Every element declaration of every schema in the set is visited. m_reportMessage is read
		/// for each one, so with it off nothing is reported.
		/// </summary>
		public void  checkTupleContent(TaxonomySet taxonomySet)
		{			
			XBRLDocumentList schemas = taxonomySet.AllSchemas;
			for (int i = 0, iCnt = schemas.size(); i < iCnt; i++)
			{
				XMLSchema schema = (XMLSchema) schemas.get(i);
				ElementDeclList elemDecls = schema.ElementDecls;
				for (int j = 0, jCnt = elemDecls.size(); j < jCnt; j++)
				{
					ElementDecl elemDecl = elemDecls.get(j);
					if (m_reportMessage && XMLSchemaUtils.containsAbstractElementsInTuple(elemDecl))
					{
						string uri = elemDecl.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
						string name = elemDecl.Name;
						string systemId = schema.SystemId;
						// Error 4355 names the including schema's target namespace and the element
						// name. It carries the schema's system id and -1 for both line and column.
						XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(4355, new string[]{uri, name}, new object[]{elemDecl}, null, systemId, -1, -1));
					}
				}
			}
		}
		
		
		/// <summary>
		/// An estimated version of "2.0" only raises warning 8197. False comes back only when the
		/// root is not a schema root, after that error is reported.
		/// </summary>
		private bool checkXMLSchemaRootElement(XmlDocument xsDoc, string xsSysId, XmlElement xsDocElem)
		{
			string estimatedVersion = XBRLUtils.estimateVersion(xsDocElem);
			if (XBRLUtils.equals(estimatedVersion, "2.0"))
			{
				XBRLErrorHandlerUtil.warning(errHandler, new XBRLProcessorException(8197, new string[]{}, new object[]{xsDoc}, null, xsSysId, -1, -1));
			}
			
			// XMLSchema;
			if (!XBRLUtils.isXMLSchemaRootElement(xsDocElem))
			{
				reportError_ERROR_DOCUMENT_IS_NOT_XML_SCHEMA(xsDoc, xsSysId);
				return false;
			}

			return true;
		}
		
		/// <summary>
		/// This follows the schema check, but the root must be an XBRL 2.1 linkbase root.
		/// </summary>
		private bool checkLinkbaseRootElement(XmlDocument lbDoc, string lbSysId, XmlElement lbDocElem)
		{
			string estimatedVersion = XBRLUtils.estimateVersion(lbDocElem);
			if (XBRLUtils.equals(estimatedVersion, "2.0"))
			{
				XBRLErrorHandlerUtil.warning(errHandler, new XBRLProcessorException(8197, new string[]{}, new object[]{lbDoc}, null, lbSysId, -1, -1));
			}
			
			// Linkbase;
			if (!XBRLUtils.isXBRL21LinkbaseRootElement(lbDocElem))
			{
				reportError_ERROR_DOCUMENT_IS_NOT_LINKBASE(lbDoc, lbSysId);
				return false;
			}

			return true;
		}
		
		
		private void  registNamespacePrefix(XMLSchema schema, XmlElement elem, string prefix, string nsURI)
		{
			// Only the first prefix seen for a namespace is kept. Empty namespaces and prefixes
			// flagged by isPhPrefix are skipped, and nsURI must not be null.
			if (nsURI.Length > 0 && (schema.getNamespacePrefix(nsURI) == null) && !XBRLStringManager.isPhPrefix(prefix))
			{
				try
				{
					schema.putNamespacePrefix(nsURI, prefix);
				}
				catch (SystemException ex1)
				{
					// A SystemException from storing the prefix is reported through
					// dataModelCreationError and does not propagate.
					dataModelCreationError(ex1, elem);
				}
			}
		}

		private void  updateSchemaCorpus(TaxonomySet taxonomySet, string[] xsNsURIs, string[] xsSysIds)
		{			
			XBRLValidator validator = ((TaxonomySetImpl) taxonomySet).Validator;			// validator
			// With no validator, or any of its compiler, pool or corpus missing, the corpus is
			// left as it is.
			if (validator == null)
				return;

			SchemaCompiler schemaCompiler							= validator.SchemaCompiler;				// コンパイラ
			XMLSchemaPool schPool									= validator.SchemaPool;					// XMLSchemaPool
			SchemaCorpus schemaCorpus								= validator.UsrSchemaCorpus;			// スキーマ・オブジェクト・コーパス
			if (schemaCompiler == null || schPool == null || schemaCorpus == null)
			{
				return ;
			}
			
			SchemaCorpus updatedSchemaCorpus = XMLSchemaUtils.updateSchemaCorpus(xsNsURIs, xsSysIds, null, schemaCompiler, schPool, schemaCorpus, m_specVersion);// Spec

			if (updatedSchemaCorpus != null)
			{
				// The new corpus is stored on both the validator and the taxonomy set so they
				// refer to the same object. A null result keeps the old corpus on both.
				validator.UsrSchemaCorpus = updatedSchemaCorpus;
				((TaxonomySetImpl) taxonomySet).SchemaCorpus = validator.UsrSchemaCorpus;
			}

		}

		static XMLSchemaProcessor()
		{
			trueSet = new HashSetSupport();						
			falseSet = new HashSetSupport();

			// static 初期化
			trueSet.Add(XBRLWords_Fields.W_TRUE);
			falseSet.Add(XBRLWords_Fields.W_FALSE);

			// Global declarations may not carry any of these seven unqualified attributes.
			SetSupport ngAttrSetGlobal = new HashSetSupport();	// XML Schema グローバル エレメント宣言で使用できない属性
			ngAttrSetGlobal.Add(XBRLWords_Fields.W_BLOCK);
			ngAttrSetGlobal.Add(XBRLWords_Fields.W_DEFAULT);
			ngAttrSetGlobal.Add(XBRLWords_Fields.W_FINAL);
			ngAttrSetGlobal.Add(XBRLWords_Fields.W_FIXED);
			ngAttrSetGlobal.Add(XBRLWords_Fields.W_FORM);
			ngAttrSetGlobal.Add(XBRLWords_Fields.W_MAX_OCCURS);
			ngAttrSetGlobal.Add(XBRLWords_Fields.W_MIN_OCCURS);

			XMLSchemaProcessor.QNAME_FILTER_GLOBAL_ELEM_ATTR = new AnonymousClassQNameFilter(ngAttrSetGlobal);

			// Local declarations reject only maxOccurs and minOccurs.
			SetSupport ngAttrSetLocal = new HashSetSupport();	// XML Schema ローカル エレメント宣言で使用できない属性
			ngAttrSetLocal.Add(XBRLWords_Fields.W_MAX_OCCURS);
			ngAttrSetLocal.Add(XBRLWords_Fields.W_MIN_OCCURS);

			XMLSchemaProcessor.QNAME_FILTER_LOCAL_ELEM_ATTR = new AnonymousClassQNameFilter1(ngAttrSetLocal);
		}


		#region inner class AnonymousClassQNameFilter
		private class AnonymousClassQNameFilter : QNameFilter
		{
			private SetSupport ngAttrSetGlobal;
			public AnonymousClassQNameFilter(SetSupport ngAttrSetGlobal)
			{
				InitBlock(ngAttrSetGlobal);
			}
			private void  InitBlock(SetSupport ngAttrSetGlobal)
			{
				this.ngAttrSetGlobal = ngAttrSetGlobal;
			}

			public bool accept(string namespaceURI, string localName)
			{
				// An attribute is rejected only when it is unqualified and its name is in the set.
				// For example ("", "form") gives false, and ("urn:x", "form") gives true.
				bool ng = (namespaceURI == null || namespaceURI.Length == 0) && ngAttrSetGlobal.Contains(localName);
				return !ng;
			}
		}
		#endregion inner class AnonymousClassQNameFilter

		#region inner class AnonymousClassQNameFilter1
		private class AnonymousClassQNameFilter1 : QNameFilter
		{
			private SetSupport ngAttrSetLocal;
			public AnonymousClassQNameFilter1(SetSupport ngAttrSetLocal)
			{
				InitBlock(ngAttrSetLocal);
			}
			private void  InitBlock(SetSupport ngAttrSetLocal)
			{
				this.ngAttrSetLocal = ngAttrSetLocal;
			}
			public  bool accept(string namespaceURI, string localName)
			{
				// This uses the same rule with the smaller set: ("", "minOccurs") gives false, and
				// ("", "form") gives true.
				bool ng = (namespaceURI == null || namespaceURI.Length == 0) && ngAttrSetLocal.Contains(localName);
				return !ng;
			}
		}
		#endregion inner class AnonymousClassQNameFilter1
	}
}
