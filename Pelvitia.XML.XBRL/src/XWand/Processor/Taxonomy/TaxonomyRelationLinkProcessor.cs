/*
 * Adapts a generic relation-link processor to taxonomy sets. Each base-class hook that receives an
 * untyped object casts it to TaxonomySet or TaxonomySetImpl, then forwards to a typed abstract
 * method or to the taxonomy set itself, so subclasses work only with taxonomy types. A locator is
 * resolved to anchors by matching element declarations first, then by a schema lookup through the
 * process information's system-id map. Linked anchors are cast to ElementDecl before the subclass
 * checks them, and a locator that resolves to nothing is reported as an error.
 */
namespace Pelvitia.XML.XBRL.XWand.Processor.Taxonomy
{
  using Pelvitia.XML.XBRL.Jaxp.Parsers;
  using Pelvitia.XML.XBRL.Jaxp.Transform;
  using Pelvitia.XML.XBRL.Support;
  using Pelvitia.XML.XBRL.XWand.Common;
  using Pelvitia.XML.XBRL.XWand.Helper;
  using Pelvitia.XML.XBRL.XWand.Processor.Common;
  using Pelvitia.XML.XBRL.XWand.Taxonomy;
  using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
  using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
  using Pelvitia.XML.XBRL.XWand.User;
  using Pelvitia.XML.XBRL.XWand.Util;
  using Pelvitia.XML.XLink.Dataset;
  using System;
  using System.Xml;

  /**
   * This class processes the declared XLink elements.<P>
   * Refer to the XLink, XBRL and Lables Link specifications for
   * the definitions of link names and their attributes.<P>
   */
  public abstract class TaxonomyRelationLinkProcessor : RelationLinkProcessorBase
  {
    /// <summary>
    /// Fixed to true for every taxonomy link processor; a subclass can change it only by overriding
    /// again.
    /// </summary>
    protected internal override bool XLinkDeclContainerCheckEnabled
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Also fixed to true, independent of the taxonomy set being processed.
    /// </summary>
    protected internal override bool DocumentReloadEnabled
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Typed hooks for subclasses; the object-typed overrides below cast their argument to
    /// TaxonomySet and delegate here.
    /// </summary>
    protected internal abstract RelationLink createRelationLink(TaxonomySet taxonomySet);

    protected internal abstract LinkList getRootRelationLinks(TaxonomySet taxonomySet);

    protected internal abstract void addRootRelationLink(TaxonomySet taxonomySet, RelationLink link);

    protected internal abstract void removeRootRelationLink(TaxonomySet taxonomySet, RelationLink rootRelLink);

    protected internal abstract ArcroleType[] getArcroleTypes(TaxonomySet taxonomySet);

    /// <summary>
    /// Reached only through checkLinkedAnchors, after both anchors have been cast to ElementDecl.
    /// </summary>
    protected internal abstract void checkLinkedElements(XBRLDocument xbrlDoc, ElementDecl elemDecl1, ElementDecl elemDecl2,
        Pelvitia.XML.XBRL.XWand.Common.Locator locInfo1, Pelvitia.XML.XBRL.XWand.Common.Locator locInfo2, Pelvitia.XML.XBRL.XWand.Common.Arc arcInfo1, XmlNode node1, XmlNode node2, XmlNode arcNode1, SetSupport locChecker);

    public TaxonomyRelationLinkProcessor(DocumentBuilder parser, Transformer transformer, XBRLErrorHandler errHandler, XBRLEntityResolver entResolver, QNameResolver qNameResolver)
      : base(parser, transformer, errHandler, entResolver, qNameResolver)
    {
    }

    /// <summary>
    /// Uses every element declaration matching the locator, and falls back to a single lookup in
    /// sysIdToSchemaMap only when none match. If two declarations match, both are returned and the
    /// map is never consulted. If none match and the fallback gives null, the result is an empty
    /// array, never null.
    /// </summary>
    protected internal override Anchor[] getAnchors(object xbrlObj, Pelvitia.XML.XLink.Dataset.Locator loc, ProcessInformation procInfo)
    {
      Anchor[] anchors = getElementDecls(loc);
      if (anchors.Length == 0)
      {
        Anchor anchor = getElementDecl(loc, procInfo.sysIdToSchemaMap);
        anchors = (anchor == null) ? new Anchor[0] : new Anchor[] { anchor };
      }
      return anchors;
    }

    protected internal override OrderedHashMap createAnchorToRelationLinkMap(object xbrlObj)
    {
      // The map is built from the taxonomy set together with this processor's LinkType.
      return LinkbaseUtils.createAnchorToRelationLinkMap((TaxonomySet)xbrlObj, LinkType);
    }

    protected internal override RelationLink createRelationLink(object xbrlObj)
    {
      return createRelationLink((TaxonomySet)xbrlObj);
    }

    protected internal override LinkList getRootRelationLinks(object xbrlObj)
    {
      return getRootRelationLinks((TaxonomySet)xbrlObj);
    }

    protected internal override void addRootRelationLink(object xbrlObj, RelationLink link)
    {
      addRootRelationLink((TaxonomySet)xbrlObj, link);
    }

    protected internal override void removeRootRelationLink(object xbrlObj, RelationLink rootRelLink)
    {
      removeRootRelationLink((TaxonomySet)xbrlObj, rootRelLink);
    }

    protected internal override ArcroleType[] getArcroleTypes(object xbrlObj)
    {
      return getArcroleTypes((TaxonomySet)xbrlObj);
    }

    /// <summary>
    /// Needs a TaxonomySetImpl, not merely a TaxonomySet; any other implementation makes the cast
    /// throw InvalidCastException.
    /// </summary>
    protected internal override XBRLValidator getValidator(object xbrlObj)
    {
      return ((TaxonomySetImpl)xbrlObj).Validator;
    }

    protected internal override void checkLinkedAnchors(XBRLDocument xbrlDoc, Anchor anchor, Anchor destAnchor,
        Pelvitia.XML.XBRL.XWand.Common.Locator fromLoc, Pelvitia.XML.XBRL.XWand.Common.Locator toLoc, Pelvitia.XML.XBRL.XWand.Common.Arc arc, XmlNode node, XmlNode destNode, XmlNode arcNode, SetSupport locChecker)
    {
        // Both anchors are cast to ElementDecl, so an anchor of another type makes the cast throw
        // InvalidCastException.
        this.checkLinkedElements(xbrlDoc, (ElementDecl)anchor, (ElementDecl)destAnchor, fromLoc, toLoc, arc, node, destNode, arcNode, locChecker);
    }

    protected internal override void noAnchorsFound(XBRLDocument xbrlDoc, Pelvitia.XML.XLink.Dataset.Locator loc, XmlNode node)
    {
      // A locator that resolves to no anchor is reported as pointing to a non-XBRL element.
      reportError_ERROR_NON_XBRL_ELEMENT_POINTED_BY_LOCATOR(xbrlDoc, loc, node);
    }

    protected internal override UserResource createUserResource(Object xbrlObj)
    {
      TaxonomySetImpl tax = (TaxonomySetImpl)xbrlObj;
      // Creation is delegated to the taxonomy set, which must be a TaxonomySetImpl, as in
      // getValidator.
      return tax.createUserResource();
    }

    protected internal override UnresolvedAnchor createUnresolvedAnchor(Object xbrlObj)
    {
      TaxonomySetImpl tax = (TaxonomySetImpl)xbrlObj;
      // Same cast rule as createUserResource; the unresolved anchor comes from the taxonomy set
      // itself.
      return tax.createUnresolvedAnchor();
    }

  }

}
