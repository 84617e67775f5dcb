/*
 * Builds a dimensional model of an XBRL taxonomy set from its definition-linkbase relationships,
 * checks instances against it, and reports problems through a pluggable error handler.
 * createDimensionalTaxonomyImpl runs fixed stages over a RelationLinkCache held in a field for the
 * run: domain-member trees, then dimension items, then hypercubes, then primary items with their
 * has-hypercube relationships, then target-role checks. createDimensionalInstanceImpl wraps an
 * instance and validates each context and each item against the primary items of the item's
 * element declaration. Recoverable problems go to reportError, which clears the shared valid flag.
 * A failure that escapes a stage goes to fatalError and is rethrown.
 */
using System;
using System.Collections;
using System.Collections.Generic ;

using Pelvitia.XML.XBase.Resolver.Helper;

using Pelvitia.XML.XBRL.Dimension.Instance;
using Pelvitia.XML.XBRL.Dimension.Instance.Impl;
using Pelvitia.XML.XBRL.Dimension.Mes;
using Pelvitia.XML.XBRL.Dimension.Taxonomy;
using Pelvitia.XML.XBRL.Dimension.Taxonomy.Impl;
using Pelvitia.XML.XBRL.Dimension.Util;
using Pelvitia.XML.XBRL.Dimension.Util.Sub;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.Util.XWand;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Pelvitia.XML.XBRL.XWand.Util;

namespace Pelvitia.XML.XBRL.Dimension
{
	/// <summary>
	/// This class have a role as a validation processor of Dimension 1.0. It intends to improve configurability for validation also. 
	/// It becomes a simple Facade from XBRLDimensionValidator.
	/// Processing is as follows.
	/// 
	/// 
	/// - XBRL2.1
	///   - DTS
	///     dimTax = createDimensionalTaxonomy(TaxonomySet) validateTaxonomySet(TaxonomySet)
	///   - Instance
	///     dimIns = createDimensionalInstance(DimensionalTaxonomy, Instance) validateInstance(DimensionalTaxonomy, Instance)
	///   - DTS + Instance
	///    dimIns = createDimensionalInstance(Instance) validateInstance(Instance)
	/// 
	/// - XML Schema + Instance
	///   dimIns = createDimensionalInstance(Instance)
	///   dimTax = dimIns.DimensionalTaxonomy
	/// 
	/// We can set XBRLDimensionErrorHandler to this class. We recommend setting some error handler in order to process it to the end when there are a 
	/// lot of XBRLDimensionExceptions occur, and you want to know them all at once.
	/// The default error handler is ConsoleErrorHandler. If it is set, the messages are written to the console with reporting 
	/// exceptions some errors occurred (XBRLDimensionException class).
	/// 
	///
	/// <see cref="XBRLDimensionException" />
	/// <see cref="XBRLDimensionErrorHandler" />
	/// </summary>
	public class XBRLDimensionProcessor
	{

		/// <summary>
		/// Names the environment variable that checkArcTargetRoles reads. When it holds the lax
		/// value below, that method skips its whole sweep over definition-linkbase arcs. Target
		/// roles met while building members, dimensions and hypercubes are still checked by
		/// checkTargetRole.
		/// </summary>
		private const string PROPERTY_NAME_VALIDATION_MODE =
				"Pelvitia.XML.XBRL.Dimension.XBRLDimensionException.TargetRoleNotResolvedError";
		private const string PROPERTY_VALUE_VALIDATION_MODE_LAX = "lax";

		/// <summary>
		/// Arcroles of "has-hypercube".
		/// </summary>
		private static readonly string[] HAS_HYPERCUBE_ARCROLES = { "http://xbrl.org/int/dim/arcrole/all" };

		/// <summary>
		/// Negated arcroles of "has-hypercube".
		/// </summary>
		private static readonly string[] NEGATED_HAS_HYPERCUBE_ARCROLES = { "http://xbrl.org/int/dim/arcrole/notAll" };

		/// <summary>
		/// List of arcroles of "has-hypercube".
		/// </summary>
		private static IList HAS_HYPERCUBE_ARCROLE_LIST;

		/// <summary>
		/// Fills HAS_HYPERCUBE_ARCROLE_LIST with every positive arcrole, then every negated one, so
		/// a loop over the list sees both has-hypercube forms. With the arrays as given, the list
		/// holds the all arcrole followed by the notAll arcrole.
		/// </summary>
		static XBRLDimensionProcessor()
		{
			int i;
			string arcrole;

			HAS_HYPERCUBE_ARCROLE_LIST = new ArrayList(3);

			for (i = 0;i < HAS_HYPERCUBE_ARCROLES.Length;i ++)
			{
				arcrole = HAS_HYPERCUBE_ARCROLES[i];
				HAS_HYPERCUBE_ARCROLE_LIST.Add(arcrole);
			}
			for (i = 0;i < NEGATED_HAS_HYPERCUBE_ARCROLES.Length;i ++)
			{
				arcrole = NEGATED_HAS_HYPERCUBE_ARCROLES[i];
				HAS_HYPERCUBE_ARCROLE_LIST.Add(arcrole);
			}
		}

		/// <summary>
		/// error handler
		/// </summary>
		private XBRLDimensionErrorHandler errorHandler = null;

		/// <summary>
		/// boolean variable that judge it is valid or not
		/// </summary>
		private bool valid;

		/// <summary>
		/// RelationLinkCache
		/// </summary>
		private RelationLinkCache relationLinkCache = null;

		/// <summary>
		/// boolean variable that judge a performing validation
		/// It is "false", when True is set only in XBRLDimensionValidator and CreateDimensional is performed directly by you.
		/// </summary>
		private bool validating = false;

		/// <summary>
		/// set of arcs whose target role is certified that target role element is defined at this moment
		/// </summary>
		private SetSupport targetRoleCheckedArcs = new HashSetSupport();

		/// <summary>
		/// message resource
		/// </summary>
		private XBRLDimensionMsg msg = new XBRLDimensionMsg();

		/// <summary>
		/// Default constructor
		/// </summary>
		public XBRLDimensionProcessor()
		{
			// InitBlock reads defaultErrorHandler even though that field is declared further down.
			// Field initializers run before the constructor body, so the console handler already
			// exists when this line runs.
			InitBlock();
		}

		private void  InitBlock()
		{
			errorHandler = defaultErrorHandler;
		}

		private XBRLDimensionErrorHandler defaultErrorHandler = new ConsoleErrorHandler();
		/// <summary>
		/// Error handler is set.
		/// More correctly, when set a null value, the default error handler is set. 
		/// </summary>
		/// <value> errorHandler to set </value>
		public virtual XBRLDimensionErrorHandler ErrorHandler
		{
			// A null value falls back to the ConsoleErrorHandler created for this processor, and
			// that field is never reassigned. After construction the getter therefore always
			// returns a non-null handler.
			set
			{
				if (value == null)
				{
					this.errorHandler = defaultErrorHandler;
				}
				else
				{
					this.errorHandler = value;
				}
			}
			get
			{
				return errorHandler;
			}
		}
	

		/// <summary>
		/// validate target DTS
		/// </summary>
		/// <param name="taxSet">target DTS (taxonomy set)</param>
		/// <returns> the result whether it is valid or not</returns>
		public virtual bool validateTaxonomySet(TaxonomySet taxSet)
		{
			// valid is reset here and cleared only by reportError. The result is false once any
			// error was reported during the run, while warnings and progress messages leave it
			// true. A fatal failure throws instead of returning.
			valid = true;
			validating = true;
			createDimensionalTaxonomyImpl(taxSet);
			return valid;
		}

		/// <summary>
		/// validate target instance
		/// </summary>
		/// <param name="instance"> target instance </param>
		/// <returns> result whether it is valid or not </returns>
		public virtual bool validateInstance(Pelvitia.XML.XBRL.XWand.Instance.Instance instance)
		{
			// The taxonomy is rebuilt from instance.TaxonomySet before the instance is processed.
			// Errors found in the DTS and in the instance therefore both count toward the returned
			// flag.
			if (instance == null)
			{
				throw new System.ArgumentNullException();
			}
			valid = true;
			validating = true;
			DimensionalTaxonomy dimTax = createDimensionalTaxonomyImpl(instance.TaxonomySet);
			createDimensionalInstanceImpl(dimTax, instance);
			return valid;
		}

		/// <summary>
		/// validate target instance
		/// </summary>
		/// <param name="dimTax"> target DTS </param>
		/// <param name="instance"> target instance </param>
		/// <returns> result whether it is valid or not </returns>
		public virtual bool validateInstance(DimensionalTaxonomy dimTax, Pelvitia.XML.XBRL.XWand.Instance.Instance instance)
		{
			// Reuses a DimensionalTaxonomy built earlier, so only errors found in the instance are
			// counted. dimTax must refer to the same TaxonomySet object as the instance, or
			// createDimensionalInstanceImpl throws.
			if (dimTax == null || instance == null)
			{
				throw new System.ArgumentNullException();
			}
			valid = true;
			validating = true;

			createDimensionalInstanceImpl(dimTax, instance);
			return valid;
		}
		
		/// <summary>
		/// It is overhauled and the method constructs meaning space. 
		/// </summary>
		/// <param name="taxSet">target DTS (taxonomy set)</param>
		/// <returns> multidimensional taxonomy object of 1.0 version</returns>
		public virtual DimensionalTaxonomy createDimensionalTaxonomy(TaxonomySet taxSet)
		{
			// Errors found while building still go to the error handler. The taxonomy is returned
			// even when some errors were reported; only a fatal failure throws.
			validating = false;
			return createDimensionalTaxonomyImpl(taxSet);
		}
		
		/// <summary>
		/// It is overhauled and the method constructs meaning instance. 
		/// </summary>
		/// <param name="dimTax"></param>
		/// <param name="instance"></param>
		/// <returns>meaning instance object of 1.0 version</returns>
		public virtual DimensionalInstance createDimensionalInstance(DimensionalTaxonomy dimTax, Pelvitia.XML.XBRL.XWand.Instance.Instance instance)
		{
			validating = false;
			return createDimensionalInstanceImpl(dimTax, instance);
		}
		
		/// <summary>
		/// It is overhauled and the method constructs meaning instance. 
		/// </summary>
		/// <param name="instance"> target instance </param>
		/// <returns> meaning instance object of 1.0 version </returns>
		public virtual DimensionalInstance createDimensionalInstance(Pelvitia.XML.XBRL.XWand.Instance.Instance instance)
		{
			if (instance == null)
			{
				throw new System.ArgumentNullException();
			}
			validating = false;
			// Building from the instance's own TaxonomySet also meets the same-set precondition
			// that createDimensionalInstanceImpl checks.
			DimensionalTaxonomy dimTax = createDimensionalTaxonomyImpl(instance.TaxonomySet);
			
			return createDimensionalInstanceImpl(dimTax, instance);
		}

		/// <summary>
		/// It overhauls. 
		/// This method constructs multidimensional taxonomy object of the dimensions 1.0 version (DimensionalTaxonomy) 
		/// that is logically equal to XBRL2.1.0 (TaxonomySet) set beforehand.
		/// 
		/// The constructed DimensionalTaxonomy is able to be passed along with the target instance to the method createDimensionalInstance.
		/// </summary>
		/// <param name="taxSet"> target DTS (taxonomy set) </param>
		/// <returns> multidimensional taxonomy object of the dimensions 1.0 version </returns>
		private DimensionalTaxonomy createDimensionalTaxonomyImpl(TaxonomySet taxSet)
		{
			// A null set throws ArgumentNullException before the try block, so that failure never
			// reaches fatalError.
			if (taxSet == null)
			{
				throw new System.ArgumentNullException();
			}
			try
			{
				targetRoleCheckedArcs.Clear();
				// The cache lives in a field only for this call and is dropped in the finally
				// block. Every helper that walks relationships reads this field, so those helpers
				// can run only inside this method. Concurrent calls on one processor would share
				// this field and targetRoleCheckedArcs.
				relationLinkCache = new RelationLinkCache(taxSet, LinkType.LINK_TYPE_DEFINITION, RelationLink_Fields.FILTER_RESOLVING_AND_ORDERING);
				DimensionalTaxonomyImpl dimTax = new DimensionalTaxonomyImpl(taxSet);
				// Stages run in this order because each one uses earlier results: dimensions look
				// up domain members, hypercubes look up dimensions, and primary items look up both
				// hypercubes and domain members.
				reportMessage(msg.getMessage("msgProcessingDomainMembers"));
				RootDomainMemberSet domainMemberSet = createDomainMemberSet(dimTax);
				reportMessage(msg.getMessage("msgProcessingDimensions"));
				DimensionItemSet dimensionItemSet = createDimensionItemSet(dimTax, domainMemberSet);
				reportMessage(msg.getMessage("msgProcessingHypercubes"));
				HypercubeSet hypercubeSet = createHypercubeSet(dimTax, dimensionItemSet);
				reportMessage(msg.getMessage("msgProcessingPrimaryItems"));
				PrimaryItemListImpl primaryItems = new PrimaryItemListImpl();
				string[] xlinkRoles = relationLinkCache.XLinkRoles;
				int i;
				// Each positive arcrole is paired with the negated arcrole at the same index, so
				// the two arrays must have equal length. With one pair, createPrimaryItems runs
				// once.
				for (i = 0; i < HAS_HYPERCUBE_ARCROLES.Length; i ++)
				{
					string arcrole = HAS_HYPERCUBE_ARCROLES[i];
					string negatedArcrole = NEGATED_HAS_HYPERCUBE_ARCROLES[i];
					createPrimaryItems(dimTax, xlinkRoles, arcrole, negatedArcrole, hypercubeSet, domainMemberSet, primaryItems);
				}

				// Earlier stages swept domain-member, dimension-domain and hypercube-dimension
				// arcs. These two calls cover has-hypercube arcs whose target role was not already
				// checked while their hypercube references were built.
				checkArcTargetRoles(dimTax.TaxonomySet, "http://xbrl.org/int/dim/arcrole/all");
				checkArcTargetRoles(dimTax.TaxonomySet, "http://xbrl.org/int/dim/arcrole/notAll");

				// set calculated fields.
				dimTax.setPrimaryItems(primaryItems);
				dimTax.setHypercubeSet(hypercubeSet);
				dimTax.setDimensionItemSet(dimensionItemSet);
				dimTax.setRootDomainMemberSet(domainMemberSet);

				return dimTax;
			}
			catch (XBRLDimensionException e)
			{
				// An exception with code 1026 passes through unchanged. Any other
				// XBRLDimensionException is wrapped as an internal error that carries its type
				// name, so the handler and the caller see either code 1026 or the internal-error
				// code.
				if (e.Code != 1026)
				{
					e = new XBRLDimensionException(XBRLDimensionException.FJE_INTERNAL_ERROR, new object[] { e.GetType().FullName }, null, e);
				}
				// The handler sees the exception first. If the handler itself throws, that failure
				// is wrapped and thrown in place of e.
				if (errorHandler != null)
				{
					try
					{
						errorHandler.fatalError(e);
					}
					catch (System.Exception t)
					{
						throw new XBRLDimensionException(XBRLDimensionException.FJE_EXCEPTION_IN_ERROR_HANDLER, new object[] { t.GetType().FullName }, null, t);
					}
				}
				throw e;
			}
			catch (System.Exception e)
			{
				// Any other exception type is wrapped as an internal error in the same way before
				// it reaches the handler.
				XBRLDimensionException dimException = new XBRLDimensionException(XBRLDimensionException.FJE_INTERNAL_ERROR, new object[] { e.GetType().FullName }, null, e);
				if (errorHandler != null)
				{
					try
					{
						errorHandler.fatalError(dimException);
					}
					catch (System.Exception t)
					{
						throw new XBRLDimensionException(XBRLDimensionException.FJE_EXCEPTION_IN_ERROR_HANDLER, new object[] { t.GetType().FullName }, null, t);
					}
				}
				throw dimException;
			}
			finally
			{
				// Runs on success and on failure alike, so neither the cache nor the checked-arc
				// record outlives a call.
				relationLinkCache = null;
				targetRoleCheckedArcs.Clear();
			}
		}

		/// <summary>
		/// It overhauls. 
		/// This method constructs meaning instance of the dimensions 1.0 version (DimensionalInstance) that is logically equal to XBRL2.1.0 
		/// (Instance) set beforehand. 
		///
		/// dimTax is DimensionalTaxonomy of the taxonomy set including instance target beforehand.
		/// </summary>
		/// <param name="dimTax"> multidimensional taxonomy object of the dimensions 1.0 version </param>
		/// <param name="instance"> target instance </param>
		/// <returns> meaning instance object of the dimensions 1.0 version </returns>
		private DimensionalInstance createDimensionalInstanceImpl(DimensionalTaxonomy dimTax, Pelvitia.XML.XBRL.XWand.Instance.Instance instance)
		{
			if (dimTax == null || instance == null)
			{
				throw new System.ArgumentNullException();
			}
			// This check throws before the try block, so a different-taxonomy error reaches the
			// caller without passing through fatalError.
			if (dimTax.TaxonomySet != instance.TaxonomySet)
			{
				throw new XBRLDimensionException(XBRLDimensionException.FJE_DIFFERENT_TAXONOMY_SETS_REFERRED, new object[0], new object[0]);
			}
			try
			{
				reportMessage(msg.getMessage("msgProcessingInstance"));
				DimensionalInstanceImpl diminstance = new DimensionalInstanceImpl(dimTax, instance);
				// Recoverable problems are reported and validation goes on, so the instance object
				// is returned even when the instance was found invalid. Exceptions are routed as
				// in the taxonomy build: code 1026 passes through, and other failures are wrapped,
				// handed to fatalError and rethrown.
				validateDimensionalInstance(diminstance);

				return diminstance;
			}
			catch (XBRLDimensionException e)
			{
				if (e.Code != 1026)
				{
					e = new XBRLDimensionException(XBRLDimensionException.FJE_INTERNAL_ERROR, new object[] { e.GetType().FullName }, null, e);
				}
				if (errorHandler != null)
				{
					try
					{
						errorHandler.fatalError(e);
					}
					catch (System.Exception t)
					{
						throw new XBRLDimensionException(XBRLDimensionException.FJE_EXCEPTION_IN_ERROR_HANDLER, new object[] { t.GetType().FullName }, null, t);
					}
				}
				throw e;
			}
			catch (System.Exception e)
			{
				XBRLDimensionException dimException = new XBRLDimensionException(XBRLDimensionException.FJE_INTERNAL_ERROR, new object[] { e.GetType().FullName }, null, e);
				if (errorHandler != null)
				{
					try
					{
						errorHandler.fatalError(dimException);
					}
					catch (System.Exception t)
					{
						throw new XBRLDimensionException(XBRLDimensionException.FJE_EXCEPTION_IN_ERROR_HANDLER, new object[] { t.GetType().FullName }, null, t);
					}
				}
				throw dimException;
			}
		}

		/// <summary>
		/// Builds primary items for one arcrole pair across every extended link role. For each role
		/// it first walks the root domain-member trees. It then starts from has-hypercube sources
		/// not yet mapped, which covers concepts that appear only as has-hypercube sources.
		/// Finally, element declarations that produced more than one primary item in the role get
		/// merged inherited hypercubes. After all roles, each root primary item and its descendants
		/// are checked for polymorphism.
		/// </summary>
		private void createPrimaryItems(DimensionalTaxonomyImpl dimTax, string[] xlinkRoles, string arcrole, string negatedArcrole, HypercubeSet hypercubeSet, RootDomainMemberSet domainMemberSet, PrimaryItemListImpl primaryItems)
		{
			// Maps an element declaration to its primary item, or to an IList once the declaration
			// yields a second item in the role. The map is cleared for each role, so duplicates
			// are merged only within one role.
			IDictionary elementDeclPrimaryItemMap = new Hashtable();
			for (int roleIndex = 0; roleIndex < xlinkRoles.Length; roleIndex++)
			{
				string xlinkRole = xlinkRoles[roleIndex];
				elementDeclPrimaryItemMap.Clear();
				DomainMemberList rootDomainMembers = domainMemberSet.getRootDomainMembers(xlinkRole);
				int j = 0;
                while (j < rootDomainMembers.size())
				{
					DomainMemberImpl dm = (DomainMemberImpl)rootDomainMembers.get(j);
					createPrimaryItems(dimTax, dm, arcrole, negatedArcrole, hypercubeSet, domainMemberSet, primaryItems, elementDeclPrimaryItemMap);
					j++;
				}
				// Both the positive and the negated arcroles are scanned whatever pair was passed
				// in, so a source that has only a notAll arc is still found.
				foreach (string arcroleOfHasHypercube in HAS_HYPERCUBE_ARCROLE_LIST)
				{
					Pelvitia.XML.XBRL.XWand.Common.LinkModelList models = getAllRelationLinkModels(dimTax.TaxonomySet, LinkType.LINK_TYPE_DEFINITION, xlinkRole, arcroleOfHasHypercube);
					j = 0;
                    while (j < models.size())
					{
						Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel model = (Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel) models.get(j);
						// checkValidHasHypercubeArc has already reported a bad source or target,
						// so the arc is simply skipped here.
						if (!checkValidHasHypercubeArc(model))
						{
							j ++;
							continue;
						}

						RelationLink link = model.ParentRelationLink;
						ElementDecl elementDecl = (ElementDecl)link.Anchor;

						// A source already made into a primary item, by the domain-member walk or
						// by an earlier arc in this loop, is not created again. Example: a concept
						// P with an all arc to H1, a notAll arc to H2 and no domain-member arcs
						// gets one primary item on the first arc, carrying both relationships.
						if (elementDeclPrimaryItemMap.Contains(elementDecl))
						{
							j++;
							continue;
						}
						// A DomainMemberImpl is built on the spot for the has-hypercube source, so
						// the same recursive routine can treat that source as a root member.
						DomainMemberImpl dm = new DomainMemberImpl(dimTax, link, xlinkRole);
						createPrimaryItems(dimTax, dm, arcrole, negatedArcrole, hypercubeSet, domainMemberSet, primaryItems, elementDeclPrimaryItemMap);
						j ++;
					}
				}
				// Only entries that became lists hold duplicates. Entries holding a single
				// PrimaryItem are left unchanged.
				foreach (object created in elementDeclPrimaryItemMap.Values)
				{
					if (!(created is IList))
					{
						continue;
					}
					IList duplicatePrimaryItems = (IList) created;
					updateDuplicatePrimaryItemInheritedHypercubes(duplicatePrimaryItems);
				}
			}
			// COPYNOTE: check item polymorphism
			for (int i = 0, count = primaryItems.size(); i < count; i++)
			{
				// primaryItems holds root primary items only, and the check recurses into
				// children. An error found in a descendant is therefore reported once for its root
				// and ends the check of that root's remaining subtree.
				PrimaryItem pi = primaryItems.get(i);
				try
				{
					checkPrimaryItemPolymorphism(pi);
				}
				catch (XBRLDimensionException e)
				{
					// Code 1026 aborts the whole build. Any other code is reported, and the next
					// root is checked.
					if (e.Code == 1026)
					{
						throw e;
					}
					reportError(e);
				}
			}
		}

		private void createPrimaryItems(DimensionalTaxonomyImpl dimTax, DomainMemberImpl dm, string arcrole, string negatedArcrole, HypercubeSet hypercubeSet, RootDomainMemberSet domainMemberSet, PrimaryItemListImpl primaryItems, IDictionary elementDeclPrimaryItemMap)
		{
			// Starts a traversal with no parent primary item. The member's own role becomes the
			// only role in which has-hypercube arcs are read for the whole subtree.
			createPrimaryItemSub(dimTax, null, dm, dm.XLinkRole, arcrole, negatedArcrole, hypercubeSet, domainMemberSet, primaryItems, elementDeclPrimaryItemMap);
		}

		/// <summary>
		/// Walks one domain-member subtree and turns members into primary items. A member becomes a
		/// primary item when it has a parent primary item or its own all/notAll arc in
		/// hypercubeXLinkRole; otherwise the walk goes on, and its descendants may start root
		/// primary items. Example: A (no arcs) -&gt; B (all to H1) -&gt; C gives no item for A, a
		/// root item B that inherits [H1], and an item C under B that also inherits [H1].
		/// </summary>
		private void  createPrimaryItemSub(DimensionalTaxonomyImpl dimTax, PrimaryItemImpl parentPrimaryItem, DomainMemberImpl dm, string hypercubeXLinkRole, string arcrole, string negatedArcrole, HypercubeSet hypercubeSet, RootDomainMemberSet domainMemberSet, PrimaryItemListImpl primaryItems, IDictionary elementDeclPrimaryItemMap)
		{
			string xlinkRole = dm.XLinkRole;
			RelationLink link = dm.RelationLink;

			PrimaryItemImpl pi = null;
			HasHypercubeRelationshipListImpl hasHypercubeList = null;

			// Under an existing primary item, every descendant becomes a primary item, even one
			// with no hypercube arcs of its own.
			if (parentPrimaryItem != null)
			{
				pi = new PrimaryItemImpl(dimTax, link, xlinkRole, dm.Usable, dm.UserAttrList);
				hasHypercubeList = new HasHypercubeRelationshipListImpl();
			}

			// Has-hypercube arcs are read only when the member is in the same role as the
			// traversal root. Members reached through a targetRole into another role inherit
			// relationships but add none.
			if (xlinkRole.Equals(hypercubeXLinkRole))
			{
				// A null arcrole returns all outgoing arcs of the member in this role. The loop
				// keeps only the two has-hypercube arcroles.
				LinkModelIterator linkModelItt = relationLinkCache.getLinkModels(link, hypercubeXLinkRole, null);

				try
				{
					while (linkModelItt.hasNext())
					{
						Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel model = (Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel) linkModelItt.next();
						LinkInformation li = model.LinkInformation;
						Arc arc = li.Arc;
						string arcroleOfModel = arc.Arcrole;
						bool isArcroleOfModel = arcrole.Equals(arcroleOfModel);
						bool isArcroleOfModelNegated = negatedArcrole.Equals(arcroleOfModel);
						if (!isArcroleOfModel && !isArcroleOfModelNegated)
						{
							continue;
						}

						// When there is no parent, the item is created on the first matching arc.
						// A member with no has-hypercube arcs therefore never becomes a root
						// primary item.
						if (pi == null)
						{
							pi = new PrimaryItemImpl(dimTax, link, xlinkRole, dm.Usable, dm.UserAttrList);
							hasHypercubeList = new HasHypercubeRelationshipListImpl();
						}

						if (isArcroleOfModel)
						{
							HasHypercubeRelationship hasHypercube = createHypercubeRef(dimTax, pi, model, hypercubeSet, domainMemberSet, HasHypercubeRelationshipType.ALL);
							hasHypercubeList.add(hasHypercube);
						}
						else if (isArcroleOfModelNegated)
						{
							HasHypercubeRelationship hasHypercube = createHypercubeRef(dimTax, pi, model, hypercubeSet, domainMemberSet, HasHypercubeRelationshipType.NOT_ALL);
							hasHypercubeList.add(hasHypercube);
						}
					}
				}
				catch (XBRLDimensionException e)
				{
					// The catch sits outside the loop, so an error from createHypercubeRef ends
					// the scan of this member's remaining arcs. Relationships already added are
					// kept, and the member is still processed below.
					if (e.Code == 1026)
					{
						throw e;
					}
					reportError(e);
				}
			}

			DomainMemberList children = dm.Children;
			// With no primary item here, each child is walked with a null parent, so each child
			// may start its own root primary item.
			if (pi == null)
			{
				for (int i = 0, count = children.size(); i < count; i++)
				{
					DomainMemberImpl child = (DomainMemberImpl) children.get(i);
					createPrimaryItemSub(dimTax, null, child, hypercubeXLinkRole, arcrole, negatedArcrole, hypercubeSet, domainMemberSet, primaryItems, elementDeclPrimaryItemMap);
				}
			}
			else
			{
				pi.HasHypercubeRelationships = hasHypercubeList;
				
				// Registers the item under its element declaration for duplicate merging. The
				// first item is stored alone, the second turns the entry into a two-element list,
				// and later items are appended.
				object created = elementDeclPrimaryItemMap[dm.ElementDecl];
				if (created == null)
				{
					elementDeclPrimaryItemMap[dm.ElementDecl] = pi;
				}
				else if (created is PrimaryItem)
				{
					IList duplicatedPrimaryItems = new ArrayList(2);
					duplicatedPrimaryItems.Add(created);
					duplicatedPrimaryItems.Add(pi);
					elementDeclPrimaryItemMap[dm.ElementDecl] = duplicatedPrimaryItems;
				}
				else if (created is IList)
				{
					IList duplicatedPrimaryItems = (IList) created;
					duplicatedPrimaryItems.Add(pi);
				}

				// Inheritance is set after HasHypercubeRelationships is assigned and before the
				// children are walked, because each child reads this item's
				// InheritedHasHypercubeRelationships.
				if (parentPrimaryItem != null)
				{
					parentPrimaryItem.addChildInternal(pi);
					initInheritedHasHypercubeRelationships(pi, parentPrimaryItem.InheritedHasHypercubeRelationships);
				}
				else
				{
					// Items without a parent primary item are the roots the taxonomy exposes; all
					// others are reachable only through their parent.
					primaryItems.add(pi);
					initInheritedHasHypercubeRelationships(pi, null);
				}

				for (int i = 0, count = children.size(); i < count; i++)
				{
					DomainMemberImpl child = (DomainMemberImpl)children.get(i);
					createPrimaryItemSub(dimTax, pi, child, hypercubeXLinkRole, arcrole, negatedArcrole, hypercubeSet, domainMemberSet, primaryItems, elementDeclPrimaryItemMap);
				}
			}
		}

		/// <summary>
		/// In initInheritedHasHypercubeRelationships, It sets InheritedHasHypercubeRelationships of domain members.
		/// </summary>
		/// <seealso cref="PrimaryItemImpl.InheritedHasHypercubeRelationships"/>
		private void initInheritedHasHypercubeRelationships(PrimaryItemImpl pi, HasHypercubeRelationshipList effectiveInheritedHasHypercubeList)
		{
			// Combines inherited and own relationships, and copies nothing when one side is empty.
			// Example: inherited [H1] with own [] gives [H1]; no inherited list with own [H2]
			// gives [H2]; both present gives a composite of [H1] then [H2]. The result may be the
			// parent's list object or this item's own, so list objects are shared between items.
			HasHypercubeRelationshipList current = pi.HasHypercubeRelationships;
			if (effectiveInheritedHasHypercubeList == null || (effectiveInheritedHasHypercubeList.size() == 0))
			{
				pi.InheritedHasHypercubeRelationships = current;
				return;
			}
			if (current.size() == 0)
			{
				pi.InheritedHasHypercubeRelationships = effectiveInheritedHasHypercubeList;
				return;
			}
			pi.InheritedHasHypercubeRelationships = new CompositeHasHypercubeRelationshipList(effectiveInheritedHasHypercubeList, current);
		}

		/// <summary>
		/// In initInheritedHasHypercubeRelationshipsRecursive, It sets InheritedHasHypercubeRelationships of domain members.
		/// Invoke initInheritedHasHypercubeRelationships() for a primaryItems and descendants
		/// </summary>
		/// <seealso cref="PrimaryItemImpl.InheritedHasHypercubeRelationships"/>
		private void initInheritedHasHypercubeRelationshipsRecursive(PrimaryItemImpl pi, HasHypercubeRelationshipList effectiveInheritedHasHypercubeList)
		{
			// Recomputes inheritance top-down, so each child combines the list just computed for
			// its parent. It is used after a duplicate item's inherited list was replaced.
			initInheritedHasHypercubeRelationships(pi, effectiveInheritedHasHypercubeList);
			PrimaryItemList descendants = pi.ChildPrimaryItems;
			for (int i = 0, size = descendants.size(); i < size; i++)
			{
				PrimaryItemImpl child = (PrimaryItemImpl)descendants.get(i);
				initInheritedHasHypercubeRelationshipsRecursive(child, pi.InheritedHasHypercubeRelationships);
			}
		}
		/// <summary>
		/// Gives every primary item of one element declaration within a role the same merged
		/// inherited list, then rebuilds the inheritance of their children. Relationships are
		/// de-duplicated by their UserAttrList. orgXLinkRoleHypercubes groups the kept
		/// relationships by the XLinkRole of the item that contributed them. Example: P1 inheriting
		/// [H1] and P2 inheriting [H1b, H2], where H1b's UserAttrList equals H1's, both end with
		/// [H1, H2].
		/// </summary>
		private void updateDuplicatePrimaryItemInheritedHypercubes(IList primaryItems)
		{
			IDictionary orgXLinkRoleHypercubes = new Hashtable();
			HasHypercubeRelationshipListImpl mergedHypercubes = new HasHypercubeRelationshipListImpl();
			SetSupport hasHypercubes = new HashSetSupport();
			for (int i = 0, count = primaryItems.Count; i < count; i++)
			{
				PrimaryItemImpl pi = (PrimaryItemImpl) primaryItems[i];
				HasHypercubeRelationshipList hasHypercubes2 = pi.InheritedHasHypercubeRelationships;
				for (int j = 0, size = hasHypercubes2.size(); j < size; j++)
				{
					HasHypercubeRelationship hasHypercube = hasHypercubes2.get(j);
					UserAttrList userAttrs = hasHypercube.UserAttrList;
					// A relationship whose attribute list equals one already kept is left out of
					// both the merged list and the per-role grouping, so it is never handed to the
					// children.
					if (hasHypercubes.Contains(userAttrs))
					{
						// no need to copy the hypercube references
						continue;
					}
					hasHypercubes.Add(hasHypercube.UserAttrList);
					mergedHypercubes.add(hasHypercube);

					HasHypercubeRelationshipListImpl orgXLinkRoleHypercube = (HasHypercubeRelationshipListImpl) orgXLinkRoleHypercubes[pi.XLinkRole];
					if (orgXLinkRoleHypercube == null)
					{
						orgXLinkRoleHypercube = new HasHypercubeRelationshipListImpl(5);
						orgXLinkRoleHypercubes[pi.XLinkRole] = orgXLinkRoleHypercube;
					}
					orgXLinkRoleHypercube.add(hasHypercube);
				}
			}
			// Each duplicate's children are rebuilt from the relationships grouped under that
			// duplicate's own role, not from the merged list. When no relationship was kept for
			// that role, the children keep the inheritance set during creation.
			for (int i = 0, count = primaryItems.Count; i < count; i++)
			{
				PrimaryItemImpl pi = (PrimaryItemImpl) primaryItems[i];
				// Primary items become duplicated are not concerned about inherited hypercubes.
				pi.InheritedHasHypercubeRelationships = mergedHypercubes;
				HasHypercubeRelationshipListImpl orgXLinkRoleHypercube = (HasHypercubeRelationshipListImpl) orgXLinkRoleHypercubes[pi.XLinkRole];
				if (orgXLinkRoleHypercube != null)
				{
					PrimaryItemList descendants = pi.ChildPrimaryItems;
					for (int j = 0, size = descendants.size(); j < size; j++)
					{
						PrimaryItemImpl child = (PrimaryItemImpl) descendants.get(j);
						initInheritedHasHypercubeRelationshipsRecursive(child, orgXLinkRoleHypercube);
					}
				}
			}
		}
		/// <summary>
		/// Checks each item of the list and, through the single-item overload, all of that item's
		/// descendants.
		/// </summary>
		private void checkPrimaryItemPolymorphism(PrimaryItemList primaryItems)
		{
			for (int i = 0, size = primaryItems.size(); i < size; i ++)
			{
				PrimaryItem primaryItem = primaryItems.get(i);
				checkPrimaryItemPolymorphism(primaryItem);
			}
		}

		/// <summary>
		/// Throws a polymorphism error when this item's element declaration is a domain member of
		/// any explicit dimension of any hypercube the item inherits; typed dimensions are skipped.
		/// Example: if P inherits H1 and H1 has explicit dimension D whose domain contains P, the
		/// check throws for P.
		/// </summary>
		private void checkPrimaryItemPolymorphism(PrimaryItem pi)
		{
			ElementDecl elemDecl = pi.ElementDecl;
			HasHypercubeRelationshipList hasHypercubes = pi.InheritedHasHypercubeRelationships;
			for (int i = 0, size1 = hasHypercubes.size(); i < size1; i ++)
			{
				HasHypercubeRelationship hasHypercube = hasHypercubes.get(i);
				HypercubeDimensionRelationshipList hypercubeDims = hasHypercube.Hypercube.HypercubeDimensionRelationships;
				for (int j = 0, size2 = hypercubeDims.size(); j < size2; j ++)
				{
					HypercubeDimensionRelationship hypercubeDimRel = hypercubeDims.get(j);
					DimensionItem dimItem = hypercubeDimRel.DimensionItem;
					if (dimItem.Type == DimensionItemType.TYPED)
					{
						continue;
					}
					ExplicitDimensionItem explDimItem = (ExplicitDimensionItem) dimItem;
					if (DimensionalTaxonomyUtils.getDomainMember(explDimItem.DimensionDomainRelationships, null, elemDecl, true) != null)
					{
						object[] msgParams = {explDimItem.XLinkRole, MessageUtils.convertElementDeclToString(explDimItem.ElementDecl), MessageUtils.convertElementDeclToString(elemDecl)};
						object[] detailInfoObjects = {explDimItem.XLinkRole, explDimItem.ElementDecl, elemDecl};
						// The first match throws, so the remaining hypercubes and this item's
						// descendants are not examined.
						throw new XBRLDimensionException(XBRLDimensionException.XBRLDTE_PRIMARY_ITEM_POLYMORPHISM_ERROR, msgParams, detailInfoObjects);
					}
				}
			}
			// Descendants are checked only after this item has passed.
			PrimaryItemList descendants = pi.ChildPrimaryItems;
			checkPrimaryItemPolymorphism(descendants);
		}
		/// <summary>
		/// Builds one has-hypercube relationship from an arc's attributes. The hypercube is
		/// resolved in the arc's target role, or in the arc's own role when there is none. A
		/// hypercube missing from hypercubeSet is created here with no dimensions and is not added
		/// to the set.
		/// </summary>
		private HasHypercubeRelationship createHypercubeRef(DimensionalTaxonomyImpl dimTax, PrimaryItem pi, Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel model, HypercubeSet hypercubeSet, RootDomainMemberSet domainMemberSet, HasHypercubeRelationshipType type)
		{
			RelationLink link = model.ChildRelationLink;
			LinkInformation li = model.LinkInformation;

			string xlinkRole = li.Arc.OwnerXLinkDecl.Role;
			ElementDecl hypercubeDecl = (ElementDecl)link.Anchor;
			Arc arc = li.Arc;
			UserAttrList userAttrs = arc.UserAttrs;

			// contextElement is required: a null or empty value throws a missing-attribute error.
			// Any value other than exactly "segment" or "scenario" throws an XML schema error.
			string contextElementAttr = userAttrs.getValue("http://xbrl.org/2005/xbrldt", "contextElement");
			if (contextElementAttr == null || (contextElementAttr.Length == 0))
			{
				object[] msgParams = { xlinkRole, MessageUtils.convertElementDeclToString(pi.ElementDecl), MessageUtils.convertElementDeclToString(hypercubeDecl) };
				object[] detailInfoObjects = { xlinkRole, pi.ElementDecl, hypercubeDecl, model };
				throw new XBRLDimensionException(XBRLDimensionException.XBRLDTE_HAS_HYPERCUBE_MISSING_CONTEXT_ELEMENT_ATTRIBUTE_ERROR, msgParams, detailInfoObjects);
			}
			ContextElementType contextElement;
			if ("segment".Equals(contextElementAttr))
			{
				contextElement = ContextElementType.SEGMENT;
			}
			else if ("scenario".Equals(contextElementAttr))
			{
				contextElement = ContextElementType.SCENARIO;
			}
			else
			{
				object[] msgParams = { "Invalid attribute value : {http://xbrl.org/2005/xbrldt}:contextElement = " + contextElementAttr };
				throw new XBRLDimensionException(XBRLDimensionException.XML_SCHEMA_ERROR, msgParams, null);
			}

			// closed defaults to false when absent or empty. Only the exact strings "true" and
			// "false" pass, so "True" is rejected here even though bool.Parse would accept it, and
			// "1" gets a schema error rather than a FormatException.
			string closedAttr = userAttrs.getValue("http://xbrl.org/2005/xbrldt", "closed");
			if (closedAttr == null || (closedAttr.Length == 0))
			{
				closedAttr = "false";
			}
			else if (!"true".Equals(closedAttr) && !"false".Equals(closedAttr))
			{
				object[] msgParams = { "Invalid attribute value : {http://xbrl.org/2005/xbrldt}:closed = " + closedAttr };
				throw new XBRLDimensionException(XBRLDimensionException.XML_SCHEMA_ERROR, msgParams, null);
			}
			bool closed = bool.Parse(closedAttr);

			// summable uses the same default and the same strict check, in the xbrldta namespace.
			string summableAttr = userAttrs.getValue("http://xbrl.org/2005/xbrldta", "summable");
			if (summableAttr == null || (summableAttr.Length == 0))
			{
				summableAttr = "false";
			}
			else if (!"true".Equals(summableAttr) && !"false".Equals(summableAttr))
			{
				object[] msgParams = { "Invalid attribute value : {http://xbrl.org/2005/xbrldta}:summable = " + summableAttr };
				throw new XBRLDimensionException(XBRLDimensionException.XML_SCHEMA_ERROR, msgParams, null);
			}
			bool summable = bool.Parse(summableAttr);

			string targetRole = userAttrs.getValue("http://xbrl.org/2005/xbrldt", "targetRole");
			// Only an absent attribute falls back to the arc's role. An empty targetRole is not
			// null, so it goes to checkTargetRole like any other value.
			if (targetRole == null)
			{
				targetRole = xlinkRole;
			}
			else
			{
				//COPYNOTE: check related role type exists.
				checkTargetRole(hypercubeDecl.OwnerXMLSchema.OwnerTaxonomySet, targetRole, xlinkRole, model);
				// A missing hypercube-dimension arc in the target role only raises a warning, and
				// building goes on with that role.
				bool existsHypercubeDimension = existsArc(link, targetRole, "http://xbrl.org/int/dim/arcrole/hypercube-dimension");
				if (!existsHypercubeDimension)
				{
					ElementDecl domainDecl = (ElementDecl) model.ParentRelationLink.Anchor;
					object[] msgParams = { targetRole, xlinkRole, MessageUtils.convertElementDeclToString(domainDecl), MessageUtils.convertElementDeclToString(hypercubeDecl) };
					object[] detailInfoObjects = { targetRole, xlinkRole, domainDecl, hypercubeDecl, model };
					reportWarning(new XBRLDimensionException(XBRLDimensionException.FJE_CONSECUTIVE_RELATIONSHIP_NOT_FOUND_WARNING, msgParams, detailInfoObjects));
				}
			}

			// Hypercubes are keyed by role and declaration, so the same declaration reached
			// through different target roles resolves to different hypercubes.
			Hypercube hypercube = hypercubeSet.getHypercube(targetRole, hypercubeDecl);
			if (hypercube == null)
			{
				hypercube = new HypercubeImpl(dimTax, hypercubeDecl, targetRole, new HypercubeDimensionRelationshipListImpl());
			}
			return new HasHypercubeRelationshipImpl(pi, hypercube, type, contextElement, closed, summable, userAttrs);
		}

		/// <summary>
		/// Collects hypercubes in three passes. The first builds one hypercube with dimensions per
		/// hypercube declaration that has valid hypercube-dimension arcs in a role. The second
		/// builds an empty hypercube for each has-hypercube target whose target role has no
		/// hypercube-dimension arcs. The third adds an empty role-less hypercube for each remaining
		/// hypercube declaration in the DTS. The list is sorted before the set is built.
		/// </summary>
		private HypercubeSet createHypercubeSet(DimensionalTaxonomyImpl dimTax, DimensionItemSet dimensionItemSet)
		{
			TaxonomySet taxSet = dimTax.TaxonomySet;
			HypercubeListImpl hypercubeList = new HypercubeListImpl();

			string[] xlinkRoles = relationLinkCache.XLinkRoles;

			//COPYNOTE: create hypercubes from "hypercube-dimension" arcs.
			SetSupport createdHypercubeDecl = new HashSetSupport();
			// processedHypercubeDecl is cleared for each role, so a declaration gets at most one
			// hypercube per role. createdHypercubeDecl spans all roles and tells the last pass
			// which declarations already have a hypercube.
			SetSupport processedHypercubeDecl = new HashSetSupport();
			for (int i = 0; i < xlinkRoles.Length; i++)
			{
				string xlinkRole = xlinkRoles[i];
				Pelvitia.XML.XBRL.XWand.Common.LinkModelList models = getAllRelationLinkModels(taxSet, LinkType.LINK_TYPE_DEFINITION, xlinkRole, "http://xbrl.org/int/dim/arcrole/hypercube-dimension");
				processedHypercubeDecl.Clear();
				for (int j = 0; j < models.size(); j++)
				{
					Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel model = (Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel) models.get(j);
					RelationLink link = model.ParentRelationLink;
					ElementDecl elemDecl = (ElementDecl)link.Anchor;

					try
					{
						if (!checkValidHypercubeDimensionArc(model))
						{
							continue;
						}

						// A declaration is marked as processed only after its arc passes
						// validation, so an invalid first arc does not block a later valid one in
						// the same role.
						if (processedHypercubeDecl.Contains(elemDecl))
						{
							continue;
						}
						processedHypercubeDecl.Add(elemDecl);

						Pelvitia.XML.XBRL.Dimension.Taxonomy.Hypercube hypercube = createHypercube(dimTax, link, xlinkRole, dimensionItemSet);
						createdHypercubeDecl.Add(elemDecl);
						hypercubeList.add(hypercube);
					}
					catch (XBRLDimensionException e)
					{
						if (e.Code == 1026)
						{
							throw e;
						}
						reportError(e);
					}
				}
			}

			//COPYNOTE: create hypercubes from "has-hypercube" arcs. This has also hypercubes not having outbound "hypercube-dimension" arcs.
			HypercubeDimensionRelationshipListImpl empty = new HypercubeDimensionRelationshipListImpl(0);
			// Keys join the target role and the declaration text; role R with declaration H gives
			// "R H". A hypercube reached from several primary items in one target role is
			// therefore created once.
			SetSupport definedHasHypercube = new HashSetSupport();
			IList hasHypercubeRelationLinkCaches = getHasHypercubeRelationLinkModels(dimTax, xlinkRoles);

			foreach (Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel model in hasHypercubeRelationLinkCaches)
			{
				RelationLink childLink = model.ChildRelationLink;
				ElementDecl childDecl = (ElementDecl)childLink.Anchor;

				// Targets that are not abstract hypercubes are skipped quietly here;
				// checkValidHasHypercubeArc reports them when primary items are built.
				if (!DimensionalTaxonomyUtils.isHypercubeItem(childDecl) || !childDecl.Abstract)
				{
					continue;
				}

				LinkInformation li = model.LinkInformation;
				string xlinkRole = li.Arc.OwnerXLinkDecl.Role;

				string targetRole = XBRLDimensionProcessorUtils.getTargetRole(li);
				if (targetRole == null)
				{
					targetRole = xlinkRole;
				}
				// If this hypercube has hypercube-dimension arcs in the target role, the first
				// pass already built it with its dimensions.
				LinkModelIterator linkModelItt = relationLinkCache.getLinkModels(childLink, targetRole, "http://xbrl.org/int/dim/arcrole/hypercube-dimension");
				if (linkModelItt.hasNext())
				{
					continue;
				}
				string definedHasHypercubeKey = targetRole + " " + childDecl.ToString();
				if (definedHasHypercube.Contains(definedHasHypercubeKey))
				{
					continue;
				}
				definedHasHypercube.Add(definedHasHypercubeKey);
				createdHypercubeDecl.Add(childDecl);
				Pelvitia.XML.XBRL.Dimension.Taxonomy.Hypercube hypercube = new HypercubeImpl(dimTax, childDecl, targetRole, empty);
				hypercubeList.add(hypercube);
			}
			//if some hypercube is not concerned from DimensionalyTaxonomy as above, it creates it.
			SetSupport taxonomyElementDecls = Pelvitia.XML.XBRL.Util.XWand.XWandUtils.getAllElementDeclSet(taxSet);
			foreach (ElementDecl decl in taxonomyElementDecls)
			{
				// Declarations belonging to the xbrldt namespace are skipped, so only declarations
				// outside it are checked and added.
				if ("http://xbrl.org/2005/xbrldt".Equals(decl.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema()))
				{
					continue;
				}
				if (!DimensionalTaxonomyUtils.isHypercubeItem(decl))
				{
					continue;
				}
				try
				{
					// The abstract check comes before the created check, so a non-abstract
					// hypercube declaration is reported even when a hypercube was built for it
					// above.
					if (!decl.Abstract)
					{
						object[] msgParams = { MessageUtils.convertElementDeclToString(decl) };
						throw new XBRLDimensionException(XBRLDimensionException.XBRLDTE_HYPERCUBE_ELEMENT_IS_NOT_ABSTRACT_ERROR, msgParams, new object[] { decl });
					}
					if (createdHypercubeDecl.Contains(decl))
					{
						continue;
					}
					// The null role marks a hypercube that is not tied to any extended link role.
					Hypercube hypercube = new HypercubeImpl(dimTax, decl, null, empty);
					hypercubeList.add(hypercube);
				}
				catch (XBRLDimensionException e)
				{
					if (e.Code == 1026)
					{
						throw e;
					}
					reportError(e);
				}
			}
			
			hypercubeList.sort();
			HypercubeSet hypercubeSet = new HypercubeSetImpl(hypercubeList);
			checkArcTargetRoles(dimTax.TaxonomySet, "http://xbrl.org/int/dim/arcrole/hypercube-dimension");
			return hypercubeSet;
		}

		/// <summary>
		/// Gathers has-hypercube arc models role by role, with all arcs first and notAll arcs
		/// second. Only the arcs leaving each root link are read, not a deep walk.
		/// </summary>
		private IList getHasHypercubeRelationLinkModels(DimensionalTaxonomyImpl dimTax, string[] xlinkRoles)
		{
			IList list = new ArrayList();
			getHasHypercubeRelationLinkModelsSub(dimTax, xlinkRoles, "http://xbrl.org/int/dim/arcrole/all", list);
			getHasHypercubeRelationLinkModelsSub(dimTax, xlinkRoles, "http://xbrl.org/int/dim/arcrole/notAll", list);
			return list;
		}

		private void getHasHypercubeRelationLinkModelsSub(DimensionalTaxonomyImpl dimTax, string[] xlinkRoles, string arcrole, IList list)
		{
			for (int i = 0; i < xlinkRoles.Length; i++)
			{
				string xlinkRole = xlinkRoles[i];
				Pelvitia.XML.XBRL.XWand.Common.LinkList primaryItemRootLinks = relationLinkCache.getRootRelationLinks(xlinkRole, arcrole);
				for (int j = 0; j < primaryItemRootLinks.size(); j++)
				{
					RelationLink link = (RelationLink)primaryItemRootLinks.get(j);
					LinkModelIterator primaryItemLinks = relationLinkCache.getLinkModels(link, xlinkRole, arcrole);
					while (primaryItemLinks.hasNext())
					{
						list.Add(primaryItemLinks.next());
					}
				}
			}
		}

		/// <summary>
		/// Builds a hypercube for the source of hypercube-dimension arcs in one role. It adds one
		/// relationship for each arc that resolves to a dimension item, in the order the iterator
		/// returns the arcs.
		/// </summary>
		private Pelvitia.XML.XBRL.Dimension.Taxonomy.Hypercube createHypercube(DimensionalTaxonomyImpl dimTax, RelationLink link, string xlinkRole, DimensionItemSet dimensionItemSet)
		{
			HypercubeImpl hypercube = new HypercubeImpl(dimTax, (ElementDecl)link.Anchor, xlinkRole);
			LinkModelIterator linkModelItt = relationLinkCache.getLinkModels(link, xlinkRole, "http://xbrl.org/int/dim/arcrole/hypercube-dimension");
			HypercubeDimensionRelationshipListImpl dimensionRels = new HypercubeDimensionRelationshipListImpl(5);
			double currentOrder = System.Double.MinValue;
			while (linkModelItt.hasNext())
			{
				Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel model = (Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel) linkModelItt.next();
				try
				{
					LinkInformation li = model.LinkInformation;
					Arc arc = li.Arc;
					double modelOrder = arc.Order;
					if (currentOrder != modelOrder)
					{
						// you can make this order check when latter overwriting is to be performed.
						// no function at the moment.
					}
					currentOrder = modelOrder;

					// A null result means no dimension item matches that declaration, so the arc
					// adds nothing.
					HypercubeDimensionRelationship hypercubeDimRel = createDimensionItemRef(dimTax, hypercube, model, xlinkRole, dimensionItemSet);
					if (hypercubeDimRel != null)
					{
						dimensionRels.add(hypercubeDimRel);
					}
				}
				catch (XBRLDimensionException e)
				{
					// Each arc's error is handled separately, so one bad arc drops only its own
					// relationship and the hypercube is still built.
					if (e.Code == 1026)
					{
						throw e;
					}
					reportError(e);
				}
			}
			hypercube.HypercubeDimensionRelList = dimensionRels;
			return hypercube;
		}

		/// <summary>
		/// Resolves the dimension item. An explicit dimension is looked up in the target role, or
		/// in the arc's role when targetRole is absent. Failing that, a typed dimension is looked
		/// up by declaration only. Returns null when neither is found.
		/// </summary>
		private HypercubeDimensionRelationship createDimensionItemRef(DimensionalTaxonomyImpl dimTax, Hypercube hypercube, Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel model, string xlinkRole, DimensionItemSet dimensionItemSet)
		{
			RelationLink link = model.ChildRelationLink;
			LinkInformation li = model.LinkInformation;

			ElementDecl dimItemDecl = (ElementDecl)link.Anchor;
			Arc arc = li.Arc;
			UserAttrList userAttrs = arc.UserAttrs;
			// summable defaults to false, and only the exact strings "true" and "false" are
			// accepted.
			string summableAttr = userAttrs.getValue("http://xbrl.org/2005/xbrldta", "summable");
			if (summableAttr == null || (summableAttr.Length == 0))
			{
				summableAttr = "false";
			}
			else if (!"true".Equals(summableAttr) && !"false".Equals(summableAttr))
			{
				object[] msgParams = { "Invalid attribute value : {http://xbrl.org/2005/xbrldta}:summable = " + summableAttr };
				throw new XBRLDimensionException(XBRLDimensionException.XML_SCHEMA_ERROR, msgParams, null);
			}
			bool summable = bool.Parse(summableAttr);
			string targetRole = userAttrs.getValue("http://xbrl.org/2005/xbrldt", "targetRole");
			if (targetRole == null)
			{
				targetRole = xlinkRole;
			}
			else
			{
				checkTargetRole(dimItemDecl.OwnerXMLSchema.OwnerTaxonomySet, targetRole, xlinkRole, model);
				// A target role with no dimension-domain arc from this dimension raises only a
				// warning, and the lookup below still uses that role.
				bool existsDomainMember = existsArc(link, targetRole, "http://xbrl.org/int/dim/arcrole/dimension-domain");
				if (!existsDomainMember)
				{
					ElementDecl hypercubeDecl = (ElementDecl) model.ParentRelationLink.Anchor;
					object[] msgParams = { targetRole, xlinkRole, MessageUtils.convertElementDeclToString(hypercubeDecl), MessageUtils.convertElementDeclToString(dimItemDecl) };
					object[] detailInfoObjects = { targetRole, xlinkRole, hypercubeDecl, dimItemDecl, model };
					reportWarning(new XBRLDimensionException(XBRLDimensionException.FJE_CONSECUTIVE_RELATIONSHIP_NOT_FOUND_WARNING, msgParams, detailInfoObjects));
				}
			}
			
			DimensionItem dimItem = dimensionItemSet.getExplicitDimensionItem(targetRole, dimItemDecl);
			if (dimItem == null)
			{
				dimItem = dimensionItemSet.getTypedDimensionItem(dimItemDecl);
				if (dimItem == null)
				{
					return null;
				}
			}
			return new HypercubeDimensionRelationshipImpl(hypercube, dimItem, summable, userAttrs);
		}

		/// <summary>
		/// Builds dimension items in four passes. The first records dimension defaults. The second
		/// creates explicit dimensions from dimension-domain arcs. The third creates explicit
		/// dimensions that hypercube-dimension arcs reach but that have no domain in the target
		/// role. The last scans every element declaration to report misuse and add dimensions not
		/// met before.
		/// </summary>
		private DimensionItemSet createDimensionItemSet(DimensionalTaxonomyImpl dimTax, RootDomainMemberSet domainMemberSet)
		{
			TaxonomySet taxSet = dimTax.TaxonomySet;
			string[] xlinkRoles = relationLinkCache.XLinkRoles;

			// Maps each dimension declaration to its default member declaration across all roles,
			// and the first default found wins.
			IDictionary dimensionItemDomainMemberDeclMap = new Hashtable();
			for (int i = 0, size = xlinkRoles.Length; i < size; i ++)
			{
				string xlinkRole = xlinkRoles[i];
				Pelvitia.XML.XBRL.XWand.Common.LinkModelList models = getAllRelationLinkModels(taxSet, LinkType.LINK_TYPE_DEFINITION, xlinkRole, "http://xbrl.org/int/dim/arcrole/dimension-default");
				for (int j = 0; j < models.size(); j ++)
				{
					Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel model = (Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel) models.get(j);
					if (!checkValidDimensionDefaultArc(model))
					{
						continue;
					}
					RelationLink parentLink = model.ParentRelationLink;
					ElementDecl parentDecl = (ElementDecl)parentLink.Anchor;
					RelationLink childLink = model.ChildRelationLink;
					ElementDecl childDecl = (ElementDecl)childLink.Anchor;
					// A repeated default arc to the same member is accepted quietly; an arc to a
					// different member is reported and ignored. Example: D defaulting to M1 in
					// role R1, then to M2 in role R2, keeps M1 and reports too many defaults.
					ElementDecl duplicated = (ElementDecl)dimensionItemDomainMemberDeclMap[parentDecl];
					if (duplicated != null && duplicated != childDecl)
					{
						object[] msgParams = { xlinkRole, MessageUtils.convertElementDeclToString(parentDecl), MessageUtils.convertElementDeclToString(childDecl) };
						object[] detailInfoObjects = { xlinkRole, parentDecl, childDecl, model };
						reportError(new XBRLDimensionException(XBRLDimensionException.XBRLDTE_TOO_MANY_DEFAULT_MEMBERS_ERROR, msgParams, detailInfoObjects));
						continue;
					}
					dimensionItemDomainMemberDeclMap[parentDecl] = childDecl;
				}
			}
			DimensionItemListImpl dims = new DimensionItemListImpl();
			// relatedPrimaryItemElementDecls collects dimension declarations already met in
			// relationships, so the final pass does not add a role-less explicit item for them.
			SetSupport relatedPrimaryItemElementDecls = new HashSetSupport();
			SetSupport createdElementDecls = new HashSetSupport();
			for (int i = 0, size = xlinkRoles.Length; i < size; i ++)
			{
				string xlinkRole = xlinkRoles[i];
				Pelvitia.XML.XBRL.XWand.Common.LinkModelList models = getAllRelationLinkModels(taxSet, LinkType.LINK_TYPE_DEFINITION, xlinkRole, "http://xbrl.org/int/dim/arcrole/dimension-domain");
				// Cleared for each role, so a dimension declaration gets at most one explicit item
				// per role.
				createdElementDecls.Clear();
				for (int j = 0; j < models.size(); j ++)
				{
					Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel model = (Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel) models.get(j);
					RelationLink parentLink = model.ParentRelationLink;
					// The source is recorded before the validity check, so an invalid
					// dimension-domain source is also left out of the final pass.
					relatedPrimaryItemElementDecls.Add(parentLink.Anchor);
					try
					{
						if (!checkValidDimensionDomainArc(model))
						{
							continue;
						}
						if (createdElementDecls.Contains(parentLink.Anchor))
						{
							continue;
						}
						createdElementDecls.Add(parentLink.Anchor);

						DimensionItem dim = createDimensionItem(dimTax, parentLink, xlinkRole, domainMemberSet, dimensionItemDomainMemberDeclMap);
						dims.add(dim);
					}
					catch (XBRLDimensionException e)
					{
						if (e.Code == 1026)
						{
							throw e;
						}
						reportError(e);
					}
				}
			}
			// create explicit dimensions that are reached by "hypercube-dimension" arcs
			// but have no outbound "dimension-domain" arcs in the target role.
			SetSupport createdDimensionKeys = new HashSetSupport();
			for (int i = 0, size = xlinkRoles.Length; i < size; i++)
			{
				string xlinkRole = xlinkRoles[i];
				Pelvitia.XML.XBRL.XWand.Common.LinkList hypercubeRootLinks = relationLinkCache.getRootRelationLinks(xlinkRole, "http://xbrl.org/int/dim/arcrole/hypercube-dimension");
				for (int j = 0, size2 = hypercubeRootLinks.size(); j < size2; j++)
				{
					RelationLink rootLink = (RelationLink)hypercubeRootLinks.get(j);
					LinkModelIterator models = relationLinkCache.getLinkModels(rootLink, xlinkRole, "http://xbrl.org/int/dim/arcrole/hypercube-dimension");
					while (models.hasNext())
					{
						Pelvitia.XML.XBRL.XWand.Common.LinkModel model = models.next();
						RelationLink dimensionLink = (RelationLink)model.Link;
						LinkInformation li = model.LinkInformation;
						string targetRole = XBRLDimensionProcessorUtils.getTargetRole(li);
						if (targetRole == null)
						{
							targetRole = xlinkRole;
						}
						// Key example: target role R and dimension D give "R D", so a dimension
						// referenced by several hypercubes in one target role is created once.
						string dimensionKey = targetRole + " " + dimensionLink.Anchor;
						if (createdDimensionKeys.Contains(dimensionKey))
						{
							continue;
						}
						// Dimensions that have dimension-domain arcs in the target role were built
						// in the previous pass.
						LinkModelIterator dimLinkModels = relationLinkCache.getLinkModels(dimensionLink, targetRole, "http://xbrl.org/int/dim/arcrole/dimension-domain");
						if (dimLinkModels.hasNext())
						{
							continue;
						}
						ElementDecl dimensionDecl = (ElementDecl)dimensionLink.Anchor;
						if (!DimensionalTaxonomyUtils.isExplicitDimensionItem(dimensionDecl))
						{
							continue;
						}
						// Recorded before creation, so even if creation fails, the final pass does
						// not try this declaration again.
						relatedPrimaryItemElementDecls.Add(dimensionLink.Anchor);
						createdDimensionKeys.Add(dimensionKey);
						try
						{
							DimensionItem dim = createDimensionItem(dimTax, dimensionLink, targetRole, domainMemberSet, dimensionItemDomainMemberDeclMap);
							dims.add(dim);
						}
						catch (XBRLDimensionException e)
						{
							if (e.Code == 1026)
							{
								throw e;
							}
							reportError(e);
						}
					}
				}
			}
			// Scans every declaration in the DTS, which catches dimensions that appear in no
			// relationship.
			SetSupport taxonomyElementDecls = Pelvitia.XML.XBRL.Util.XWand.XWandUtils.getAllElementDeclSet(taxSet);
			DimensionDomainRelationshipListImpl empty = new DimensionDomainRelationshipListImpl(0);
			foreach (ElementDecl decl in taxonomyElementDecls)
			{
				UserAttrList attrs = decl.UserAttrs;
				string dimensionURIString = attrs.getValue("http://xbrl.org/2005/xbrldt", "typedDomainRef");
				try
				{
					if (!DimensionalTaxonomyUtils.isDimensionItem(decl))
					{
						// typedDomainRef on a declaration that is not a dimension item is an
						// error.
						if (dimensionURIString != null && dimensionURIString.Length > 0)
						{
							object[] msgParams = { MessageUtils.convertElementDeclToString(decl) };
							throw new XBRLDimensionException(XBRLDimensionException.XBRLDTE_TYPED_DOMAIN_REF_ERROR, msgParams, new object[] { decl });
						}
						continue;
					}
					if (!decl.Abstract)
					{
						object[] msgParams = { MessageUtils.convertElementDeclToString(decl) };
						throw new XBRLDimensionException(XBRLDimensionException.XBRLDTE_DIMENSION_ELEMENT_IS_NOT_ABSTRACT_ERROR, msgParams, new object[] { decl });
					}
					// Only an absent typedDomainRef makes a declaration explicit. An empty value
					// goes to the typed branch, where createTypedDimensionItem rejects it.
					if (dimensionURIString == null)
					{
						if (relatedPrimaryItemElementDecls.Contains(decl))
						{
							continue;
						}
						// An explicit dimension met in no relationship gets a role-less item with
						// an empty domain and no default.
						DimensionItem dim = new ExplicitDimensionItemImpl(dimTax, decl, null, empty, null, null);
						dims.add(dim);
					}
					else
					{
						// A role-less typed item is added here for every typed dimension
						// declaration in the DTS, whether or not an earlier pass created one.
						DimensionItem dim = createTypedDimensionItem(decl, null, dimensionURIString);
						dims.add(dim);
					}
				}
				catch (XBRLDimensionException e)
				{
					if (e.Code == 1026)
					{
						throw e;
					}
					reportError(e);
				}
			}
			// Sorting gives DimensionItemSetImpl a fixed order that does not depend on role
			// iteration.
			dims.sort();
			checkArcTargetRoles(dimTax.TaxonomySet, "http://xbrl.org/int/dim/arcrole/dimension-domain");
			return new DimensionItemSetImpl(dims);
		}

		/// <summary>
		/// A typedDomainRef attribute that is present, even when empty, selects a typed dimension.
		/// Otherwise the dimension is explicit and its domain is read from dimension-domain arcs in
		/// xlinkRole.
		/// </summary>
		private DimensionItem createDimensionItem(DimensionalTaxonomyImpl dimTax, RelationLink link, string xlinkRole, RootDomainMemberSet domainMemberSet, IDictionary dimensionItemDomainMemberDeclMap)
		{
			ElementDecl dimensionDecl = (ElementDecl)link.Anchor;
			UserAttrList userAttrs = dimensionDecl.UserAttrs;
			string typedDomainRef = userAttrs.getValue("http://xbrl.org/2005/xbrldt", "typedDomainRef");

			if (typedDomainRef != null)
			{
				return createTypedDimensionItem(dimensionDecl, xlinkRole, typedDomainRef);
			}
			else
			{
				return createExplicitDimensionItem(dimTax, link, xlinkRole, domainMemberSet, dimensionItemDomainMemberDeclMap);
			}
		}

		/// <summary>
		/// Builds an explicit dimension with one domain relationship for each dimension-domain arc
		/// whose target resolves to a root domain member in the target role, plus its default when
		/// one was recorded.
		/// </summary>
		private DimensionItem createExplicitDimensionItem(DimensionalTaxonomyImpl dimTax, RelationLink link, string xlinkRole, RootDomainMemberSet domainMemberSet, IDictionary dimensionItemDomainMemberDeclMap)
		{
			ElementDecl dimensionDecl = (ElementDecl) link.Anchor;
			LinkModelIterator models = relationLinkCache.getLinkModels(link, xlinkRole, "http://xbrl.org/int/dim/arcrole/dimension-domain");

			ExplicitDimensionItemImpl dim = new ExplicitDimensionItemImpl(dimTax, dimensionDecl, xlinkRole);
			DimensionDomainRelationshipListImpl dimensionDomainRels = new DimensionDomainRelationshipListImpl(5);
			while (models.hasNext())
			{
				Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel model = (Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel) models.next();
				RelationLink childLink = model.ChildRelationLink;
				ElementDecl childDecl = (ElementDecl)childLink.Anchor;
				try
				{
					LinkInformation li = model.LinkInformation;
					Arc arc = li.Arc;
					UserAttrList userAttrs = arc.UserAttrs;
					// usable defaults to true when absent or empty, and only the exact strings
					// "true" and "false" are accepted.
					string usableAttr = userAttrs.getValue("http://xbrl.org/2005/xbrldt", "usable");
					if (usableAttr == null || (usableAttr.Length == 0))
					{
						usableAttr = "true";
					}
					else if (!"true".Equals(usableAttr) && !"false".Equals(usableAttr))
					{
						object[] msgParams = { "Invalid attribute value : {http://xbrl.org/2005/xbrldt}:usable = " + usableAttr };
						throw new XBRLDimensionException(XBRLDimensionException.XML_SCHEMA_ERROR, msgParams, null);
					}
					bool usable = bool.Parse(usableAttr);

					string targetRole = XBRLDimensionProcessorUtils.getTargetRole(li);
					// checkTargetRole runs before the null fallback below. The arc is therefore
					// recorded as checked even when it has no targetRole, since a null role
					// returns right after being recorded.
					checkTargetRole(dimensionDecl.OwnerXMLSchema.OwnerTaxonomySet, targetRole, xlinkRole, model);
					if (targetRole == null)
					{
						targetRole = xlinkRole;
					}
					else
					{
						bool existsMember = existsArc(childLink, targetRole, "http://xbrl.org/int/dim/arcrole/domain-member");
						if (!existsMember)
						{
							ElementDecl parentDecl = (ElementDecl) link.Anchor;
							object[] msgParams = { targetRole, xlinkRole, MessageUtils.convertElementDeclToString(parentDecl), MessageUtils.convertElementDeclToString(childDecl) };
							object[] detailInfoObjects = { targetRole, xlinkRole, parentDecl, childDecl, model };
							reportWarning(new XBRLDimensionException(XBRLDimensionException.FJE_CONSECUTIVE_RELATIONSHIP_NOT_FOUND_WARNING, msgParams, detailInfoObjects));
						}
					}
			
					// register dimension domain member to the target role's root member.
					DomainMember member = domainMemberSet.getDomainMember(targetRole, childDecl);
					// Only a member whose XLinkRole equals the target role is attached. Any other
					// lookup result is dropped without an error.
					if (member != null && targetRole.Equals(member.XLinkRole))
					{
						DimensionDomainRelationship dimensionDomainRel = new DimensionDomainRelationshipImpl(dim, member, usable, userAttrs);
						dimensionDomainRels.add(dimensionDomainRel);
					}
				}
				catch (XBRLDimensionException e)
				{
					if (e.Code == 1026)
					{
						throw e;
					}
					reportError(e);
				}
			}

			DimensionDefaultRelationship dimDefaultRel = null;
			// The default declaration comes from the role-independent map built in the first pass.
			// A default relationship object is made only when this link also has a
			// dimension-default arc in xlinkRole; otherwise the default declaration is kept with a
			// null relationship.
			ElementDecl effectiveLinkDecl = (ElementDecl)dimensionItemDomainMemberDeclMap[dimensionDecl];
			if (effectiveLinkDecl != null)
			{
				LinkModelIterator dimDefaultLinkModels = relationLinkCache.getLinkModels(link, xlinkRole, "http://xbrl.org/int/dim/arcrole/dimension-default");
				if (dimDefaultLinkModels.hasNext())
				{
					Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel dimDefaultLinkModel = (Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel)dimDefaultLinkModels.next();
					dimDefaultRel = new DimensionDefaultRelationshipImpl(dim, effectiveLinkDecl, dimDefaultLinkModel.LinkInformation.Arc.UserAttrs);
				}
			}
			dim.initialize(dimensionDomainRels, effectiveLinkDecl, dimDefaultRel);
			return dim;
		}

		/// <summary>
		/// Resolves typedDomainRef to an element declaration. The URI is parsed, and escaped and
		/// reparsed if invalid. Its path is resolved against the declaration's base URI or the
		/// owning schema's location, the matching DTS schema is found by comparing escaped absolute
		/// URIs, and the fragment is looked up as an element id. Example: "#dType" with no xml:base
		/// resolves to the owning schema and looks up id dType there.
		/// </summary>
		private TypedDimensionItem createTypedDimensionItem(ElementDecl decl, string xlinkRole, string dimensionURI)
		{
			// An empty reference is rejected before any parsing.
			if (dimensionURI.Length == 0)
			{
				object[] msgParams = { dimensionURI, MessageUtils.convertElementDeclToString(decl) };
				throw new XBRLDimensionException(XBRLDimensionException.XBRLDTE_TYPED_DIMENSION_ERROR, msgParams, new object[] { dimensionURI, decl });
			}
			string docPath = "";
			string fragID = null;
			string specifiedURIString = dimensionURI;
			try
			{
				URI dimensionURIObj = new URI(dimensionURI);
				if (!dimensionURIObj.Valid)
				{
					dimensionURI = Pelvitia.XML.XBRL.XWand.Util.Utils.toEscapedURIString(dimensionURI);
				    dimensionURIObj = new URI(dimensionURI);
				}
				if (dimensionURIObj.Valid)
				{
					docPath = dimensionURIObj.Path;
					fragID = dimensionURIObj.Fragment;
					// A reference without a fragment, such as "types.xsd", throws a URI error
					// because the element is chosen by its id.
					if (fragID == null || (fragID.Length == 0))
					{
						object[] msgParams = { specifiedURIString, MessageUtils.convertElementDeclToString(decl) };
						throw new XBRLDimensionException(XBRLDimensionException.XBRLDTE_TYPED_DIMENSION_URI_ERROR, msgParams, new object[] { specifiedURIString, decl });
					}
				}
				else
				{
					object[] msgParams = { "Invalid attribute value : {http://xbrl.org/2005/xbrldt}:typedDomainRef = " + specifiedURIString };
					throw new XBRLDimensionException(XBRLDimensionException.XML_SCHEMA_ERROR, msgParams, null);
				}
			}
			catch (MalformedURIException)
			{
				object[] msgParams = { "Invalid attribute value : {http://xbrl.org/2005/xbrldt}:typedDomainRef = " + specifiedURIString };
				throw new XBRLDimensionException(XBRLDimensionException.XML_SCHEMA_ERROR, msgParams, null);
			}

			string declBaseURI = getBaseURI(decl);

			XMLSchema owner = decl.OwnerXMLSchema;
			XMLSchema xmlSchema = null;
			// With no base and an empty path, the owning schema is used directly without comparing
			// any URIs.
			if (declBaseURI == null && (docPath == null || (docPath.Length == 0)))
			{
				xmlSchema = owner;
			}
			else
			{
				try
				{
					string relationLinkBaseURI;
					if (declBaseURI == null)
					{
						relationLinkBaseURI = Pelvitia.XML.XBRL.XWand.Util.Utils.toEscapedAbsoluteURIString(owner.SystemId);
					}
					else
					{
						relationLinkBaseURI = declBaseURI;
					}
					URI baseURI = new URI(relationLinkBaseURI);
					URI resolvedURI;
					if (docPath == null || (docPath.Length == 0))
					{
						resolvedURI = baseURI;
					}
					else
					{
						resolvedURI = new URI(baseURI, docPath);
					}
					// Only schemas loaded in the DTS can match. A reference to a file outside it
					// leaves xmlSchema null.
					XBRLDocumentList xmlschemas = Pelvitia.XML.XBRL.Util.XWand.XWandUtils.getAllSchemas(owner.OwnerTaxonomySet);
					for (int i = 0, size = xmlschemas.size(); i < size; i++)
					{
						XMLSchema xs = (XMLSchema) xmlschemas.get(i);
						URI checkedURI = new URI(Pelvitia.XML.XBRL.XWand.Util.Utils.toEscapedAbsoluteURIString(xs.SystemId));
						if (resolvedURI.Equals(checkedURI))
						{
							xmlSchema = xs;
							break;
						}
					}
				}
				catch (MalformedURIException)
				{
				}
				catch (System.IO.IOException)
				{
				}
			}
			
			// Failures caught above, including malformed URIs and I/O errors, end up here as an
			// out-of-DTS error.
			if (xmlSchema == null)
			{
				object[] msgParams = { specifiedURIString, MessageUtils.convertElementDeclToString(decl) };
				throw new XBRLDimensionException(XBRLDimensionException.XBRLDTE_OUT_OF_DTS_SCHEMA_ERROR, msgParams, new object[] { specifiedURIString, decl });
			}

			ElementDecl typedDecl = xmlSchema.getElementDeclById(fragID);
			// The referenced declaration must exist and must not be abstract.
			if (typedDecl == null || typedDecl.Abstract)
			{
				object[] msgParams = { specifiedURIString, MessageUtils.convertElementDeclToString(decl) };
				throw new XBRLDimensionException(XBRLDimensionException.XBRLDTE_TYPED_DIMENSION_ERROR, msgParams, new object[] { specifiedURIString, decl });
			}

			return new TypedDimensionItemImpl(decl, typedDecl, dimensionURI);
		}

		/// <summary>
		/// Returns null when neither the declaration nor its schema has a base URI. Otherwise it
		/// starts from the schema's escaped absolute location, applies the schema's base and then
		/// the declaration's base, each relative to the previous result; an invalid step returns
		/// null. Example: schema at a/s.xsd with base "b/" and declaration base "c/" gives a/b/c/.
		/// </summary>
		private string getBaseURI(ElementDecl decl)
		{
			XMLSchema xmlSchema = decl.OwnerXMLSchema;

			string declBaseURI = decl.BaseURI;
			string xmlSchemaBaseURI = xmlSchema.BaseURI;
			if (declBaseURI == null && xmlSchemaBaseURI == null)
			{
				return null;
			}

			string targetURI = Pelvitia.XML.XBRL.XWand.Util.Utils.toEscapedAbsoluteURIString(xmlSchema.SystemId);
			if (xmlSchemaBaseURI != null)
			{
				URI xmlSchemaBaseURI2 = new URI(new URI(targetURI), xmlSchemaBaseURI);
				if (!xmlSchemaBaseURI2.Valid)
				{
					return null;
				}
				targetURI = xmlSchemaBaseURI2.ToString();
			}

			if (declBaseURI != null)
			{
				URI declBaseURI2 = new URI(new URI(targetURI), declBaseURI);
				if (!declBaseURI2.Valid)
				{
					return null;
				}
				targetURI = declBaseURI2.ToString();
			}

			return targetURI;
		}

		/// <summary>
		/// Builds root domain-member trees for each role in two passes. The first starts at the
		/// roots of domain-member arcs. The second adds primary items that are targets of
		/// dimension-domain arcs but have no domain-member arcs of their own in the target role, so
		/// a single-member domain still gets a tree.
		/// </summary>
		private RootDomainMemberSet createDomainMemberSet(DimensionalTaxonomyImpl dimTax)
		{
			DomainMemberListImpl allMembers = new DomainMemberListImpl();
			IDictionary linkForRootOfXLinkRoleToDomainMemberWasImportedLinkSetMap = new Hashtable();
			string[] xlinkRoles = relationLinkCache.XLinkRoles;
			for (int i = 0, size = xlinkRoles.Length; i < size; i ++)
			{
				string xlinkRole = xlinkRoles[i];
				SetSupport processedElementDecls = new HashSetSupport();
				// Each role's set of processed declarations is stored under the role, so the
				// second pass can tell whether a declaration already appears in the target role's
				// trees.
				linkForRootOfXLinkRoleToDomainMemberWasImportedLinkSetMap[xlinkRole] = processedElementDecls;
				Pelvitia.XML.XBRL.XWand.Common.LinkList primaryItemRootLinks = relationLinkCache.getRootRelationLinks(xlinkRole, "http://xbrl.org/int/dim/arcrole/domain-member");
				for (int j = 0, size2 = primaryItemRootLinks.size(); j < size2; j ++)
				{
					RelationLink primaryItemRootLink = (RelationLink)primaryItemRootLinks.get(j);
					try
					{
						createRootDomainMembers(dimTax, primaryItemRootLink, xlinkRole, allMembers, processedElementDecls);
					}
					catch (XBRLDimensionException e)
					{
						if (e.Code == 1026)
						{
							throw e;
						}
						reportError(e);
					}
				}
			}
			// You consider outbound "dimension domain" arcs.
			for (int i = 0, size = xlinkRoles.Length; i < size; i ++)
			{
				string xlinkRole = xlinkRoles[i];
				Pelvitia.XML.XBRL.XWand.Common.LinkList primaryItemRootLinks = relationLinkCache.getRootRelationLinks(xlinkRole, "http://xbrl.org/int/dim/arcrole/dimension-domain");
				for (int j = 0, size2 = primaryItemRootLinks.size(); j < size2; j ++)
				{
					RelationLink dimDomainRootLink = (RelationLink)primaryItemRootLinks.get(j);
					if (!DimensionalTaxonomyUtils.isExplicitDimensionItem((ElementDecl)dimDomainRootLink.Anchor))
					{
						continue;
					}
					LinkModelIterator dimDomainLinks = relationLinkCache.getLinkModels(dimDomainRootLink, xlinkRole, "http://xbrl.org/int/dim/arcrole/dimension-domain");
					while (dimDomainLinks.hasNext())
					{
						Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel dimDomainLinkModel = (Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel) dimDomainLinks.next();
						RelationLink primaryItemLink = dimDomainLinkModel.ChildRelationLink;
						ElementDecl childDecl = (ElementDecl) primaryItemLink.Anchor;
						if (!DimensionalTaxonomyUtils.isPrimaryItem(childDecl))
						{
							continue;
						}
						LinkInformation li = dimDomainLinkModel.LinkInformation;
						string targetRole = XBRLDimensionProcessorUtils.getTargetRole(li);
						if (targetRole == null)
						{
							targetRole = xlinkRole;
						}
						SetSupport processedElementDeclSet = (SetSupport) linkForRootOfXLinkRoleToDomainMemberWasImportedLinkSetMap[targetRole];
						// A target role that is not among the cache's roles has no set and is
						// skipped, as is a declaration already in that role's trees.
						if (processedElementDeclSet == null || processedElementDeclSet.Contains(childDecl))
						{
							continue;
						}
						try
						{
							// Only a declaration without outgoing domain-member arcs in the target
							// role becomes a new root here. A declaration with such arcs that has
							// not yet been processed is left alone.
							LinkModelIterator itt = relationLinkCache.getLinkModels(primaryItemLink, targetRole, "http://xbrl.org/int/dim/arcrole/domain-member");
							if (!itt.hasNext())
							{
								createRootDomainMembers(dimTax, primaryItemLink, targetRole, allMembers, processedElementDeclSet);
							}
						}
						catch (XBRLDimensionException e)
						{
							if (e.Code == 1026)
							{
								throw e;
							}
							reportError(e);
						}
					}
				}
			}
			RootDomainMemberSet rootDomainMemberSet = new RootDomainMemberSetImpl(allMembers);
			checkArcTargetRoles(dimTax.TaxonomySet, "http://xbrl.org/int/dim/arcrole/domain-member");
			return rootDomainMemberSet;
		}

		/// <summary>
		/// Builds the tree under one root link and adds it. It then adds further root trees for
		/// members of that tree whose arcs carry a targetRole.
		/// </summary>
		private void createRootDomainMembers(DimensionalTaxonomyImpl dimTax, RelationLink link, string xlinkRole, DomainMemberListImpl domainMembers, SetSupport processedElementDecls)
		{
			// A fresh stack is used for each root, so cycle detection covers only one tree.
			DomainMemberImpl member = createDomainMemberSub(dimTax, null, link, xlinkRole, new System.Collections.Stack(), true, null, processedElementDecls);
			domainMembers.add(member);

			//COPYNOTE: create root DomainMembers from domain-member arc with targetRole
			createTargetRoleSpecifiedDomainMembers(dimTax, member, xlinkRole, domainMembers, new HashSetSupport(), processedElementDecls);
		}

		/// <summary>
		/// Walks the tree, and at each member whose TargetRole is set, starts a new root tree from
		/// that member's link in xlinkRole when the link has domain-member, all or notAll arcs
		/// there. The walk does not go below such a member. processedElementDecls is the fresh set
		/// from createRootDomainMembers and stops one declaration from being used twice in a call;
		/// processedElementDeclsInThisRole is the role's shared set, handed to the new tree.
		/// </summary>
		private void createTargetRoleSpecifiedDomainMembers(DimensionalTaxonomyImpl dimTax, DomainMemberImpl dm, string xlinkRole, DomainMemberListImpl domainMembers, SetSupport processedElementDecls, SetSupport processedElementDeclsInThisRole)
		{
			string targetRole = dm.TargetRole;
			if (targetRole == null)
			{
				DomainMemberList children = dm.Children;
				for (int i = 0, size = children.size(); i < size; i ++)
				{
					DomainMemberImpl child = (DomainMemberImpl)children.get(i);
					createTargetRoleSpecifiedDomainMembers(dimTax, child, xlinkRole, domainMembers, processedElementDecls, processedElementDeclsInThisRole);
				}
			}
			else
			{
				if (!processedElementDecls.Contains(dm.ElementDecl))
				{
					processedElementDecls.Add(dm.ElementDecl);

					//COPYNOTE: check existence of Target Role Specified Domain Member
					RelationLink link = dm.RelationLink;
					// A null arcrole returns every outgoing arc, and the loop then filters for the
					// three arcroles.
					LinkModelIterator itt = relationLinkCache.getLinkModels(link, xlinkRole, null);
					bool existsPresenceMember = false;
					while (itt.hasNext())
					{
						Pelvitia.XML.XBRL.XWand.Common.LinkModel model = itt.next();
						LinkInformation li = model.LinkInformation;
						string arcrole = li.Arc.Arcrole;
						if ("http://xbrl.org/int/dim/arcrole/domain-member".Equals(arcrole)
							|| "http://xbrl.org/int/dim/arcrole/all".Equals(arcrole)
							|| "http://xbrl.org/int/dim/arcrole/notAll".Equals(arcrole))
						{
							existsPresenceMember = true;
							break;
						}
					}
					if (existsPresenceMember)
					{
						DomainMemberImpl newDM = createDomainMemberSub(dimTax, null, link, xlinkRole, new System.Collections.Stack(), true, null, processedElementDeclsInThisRole);
						domainMembers.add(newDM);
					}
				}
			}
		}

		/// <summary>
		/// Recursively builds a domain member and its children along domain-member arcs, switching
		/// to an arc's targetRole for the subtree below it. elementDeclStack holds the role and
		/// declaration pairs on the current path to detect directed cycles. Every declaration
		/// visited is added to processedElementDecls.
		/// </summary>
		private DomainMemberImpl createDomainMemberSub(DimensionalTaxonomyImpl dimTax, Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel model, RelationLink link, string nextXLinkRole, System.Collections.Stack elementDeclStack, bool usable, UserAttrList arcAttrs, SetSupport processedElementDecls)
		{
			ElementDecl decl = (ElementDecl) link.Anchor;
			string nextRoleURI = nextXLinkRole;
			XLinkRoleAndElementDecl xlinkRoleAndElementDecl = new XLinkRoleAndElementDecl(nextRoleURI, decl);
			
			// Example: A -> B -> A in one role finds (role, A) on the stack and throws a cycle
			// error naming B and A. The same declaration in another role forms a different pair
			// and is allowed. The throw comes before the push, so the caller's stack stays
			// balanced when it catches the error.
			if (elementDeclStack.Contains(xlinkRoleAndElementDecl))
			{
				ElementDecl fromDecl = (ElementDecl) model.ParentRelationLink.Anchor;
				object[] msgParams = { nextRoleURI, MessageUtils.convertElementDeclToString(fromDecl), MessageUtils.convertElementDeclToString(decl) };
				object[] detailInfoObjects = { nextRoleURI, fromDecl, decl, model };
				throw new XBRLDimensionException(XBRLDimensionException.XBRLDTE_DRS_DIRECTED_CYCLE_ERROR, msgParams, detailInfoObjects);
			}
			elementDeclStack.Push(xlinkRoleAndElementDecl);
			// Added before the element checks, so even a declaration rejected below counts as
			// processed for the role.
			processedElementDecls.Add(decl);
			LinkModelIterator itt = relationLinkCache.getLinkModels(link, nextXLinkRole, "http://xbrl.org/int/dim/arcrole/domain-member");
			// Members must be item declarations that are neither dimensions nor hypercubes. The
			// stack is popped before throwing. A rejected declaration with outgoing domain-member
			// arcs gives a source error; one without them gives a target error naming the arc that
			// led to it.
			if (!decl.ItemDecl || DimensionalTaxonomyUtils.isDimensionItem(decl) || DimensionalTaxonomyUtils.isHypercubeItem(decl))
			{
				elementDeclStack.Pop();
				if (itt.hasNext())
				{
					object[] msgParams = { nextXLinkRole, MessageUtils.convertElementDeclToString(decl) };
					object[] detailInfoObjects = { nextXLinkRole, decl, itt.next() };
					throw new XBRLDimensionException(XBRLDimensionException.XBRLDTE_DOMAIN_MEMBER_SOURCE_ERROR, msgParams, detailInfoObjects);
				}
				object[] noChildMsgParams = { nextXLinkRole, MessageUtils.convertElementDeclToString(decl) };
				object[] noChildDetailInfoObjects = { nextXLinkRole, decl, model };
				throw new XBRLDimensionException(XBRLDimensionException.XBRLDTE_DOMAIN_MEMBER_TARGET_ERROR, noChildMsgParams, noChildDetailInfoObjects);
			}

			DomainMemberImpl parent = new DomainMemberImpl(dimTax, link, nextXLinkRole, usable, arcAttrs);
			while (itt.hasNext())
			{
				Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel childModel = (Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel) itt.next();
				RelationLink childLink = childModel.ChildRelationLink;
				ElementDecl childDecl = (ElementDecl) childLink.Anchor;
				try
				{
					LinkInformation childLi = childModel.LinkInformation;
					Arc childArc = childLi.Arc;
					UserAttrList childUserAttrs = childArc.UserAttrs;
					string usableAttr = childUserAttrs.getValue("http://xbrl.org/2005/xbrldt", "usable");
					// usable defaults to true and is passed to the child member, not to this
					// parent.
					if (usableAttr == null || (usableAttr.Length == 0))
					{
						usableAttr = "true";
					}
					else if (!"true".Equals(usableAttr) && !"false".Equals(usableAttr))
					{
						object[] msgParams = { "Invalid attribute value : {http://xbrl.org/2005/xbrldt}:usable = " + usableAttr };
						throw new XBRLDimensionException(XBRLDimensionException.XML_SCHEMA_ERROR, msgParams, null);
					}
					bool childUsable = bool.Parse(usableAttr);
					string targetRole = XBRLDimensionProcessorUtils.getTargetRole(childLi);
					checkTargetRole(decl.OwnerXMLSchema.OwnerTaxonomySet, targetRole, nextXLinkRole, childModel);
					if (targetRole != null)
					{
						// A target role with no onward domain-member arc from the child gives a
						// warning only. The child is still built in that role and then has no
						// children.
						bool existsPresenceMember = existsArc(childLink, targetRole, "http://xbrl.org/int/dim/arcrole/domain-member");
						if (!existsPresenceMember)
						{
							object[] msgParams = { targetRole, nextXLinkRole, MessageUtils.convertElementDeclToString(decl), MessageUtils.convertElementDeclToString(childDecl) };
							object[] detailInfoObjects = { targetRole, nextXLinkRole, decl, childDecl, childModel };
							reportWarning(new XBRLDimensionException(XBRLDimensionException.FJE_CONSECUTIVE_RELATIONSHIP_NOT_FOUND_WARNING, msgParams, detailInfoObjects));
						}
						DomainMemberImpl child = createDomainMemberSub(dimTax, childModel, childLink, targetRole, elementDeclStack, childUsable, childUserAttrs, processedElementDecls);
						parent.addChildInternal(child);
					}
					else
					{
						DomainMemberImpl child = createDomainMemberSub(dimTax, childModel, childLink, nextXLinkRole, elementDeclStack, childUsable, childUserAttrs, processedElementDecls);
						parent.addChildInternal(child);
					}
				}
				catch (XBRLDimensionException e)
				{
					// An error in one child drops only that child's subtree; the parent and its
					// other children are kept.
					if (e.Code == 1026)
					{
						throw e;
					}
					reportError(e);
				}
			}
			elementDeclStack.Pop();
			return parent;
		}

		/// <summary>
		/// Validates an arc's targetRole once per arc. The role must parse as a URI, directly or
		/// after escaping, and must be either the standard link role or have a roleType in one of
		/// the primary schemas. That roleType must also be referenced by the document that owns the
		/// arc. An unresolved roleType throws, while an unreferenced one is reported and checking
		/// goes on.
		/// </summary>
		private void checkTargetRole(TaxonomySet taxonomySet, string targetRole, string xlinkRole, Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel model)
		{
			LinkInformation li = model.LinkInformation;
			Arc arc = li.Arc;
			if (targetRoleCheckedArcs.Contains(arc))
			{
				return;
			}
			// Recorded before the null check, so arcs without a targetRole are also marked, and
			// checkArcTargetRoles skips them later.
			targetRoleCheckedArcs.Add(arc);
			if (targetRole == null)
			{
				return;
			}
			try
			{
				//9.3.1.1.
				if (!new URI(targetRole).Valid && !new URI(Pelvitia.XML.XBRL.XWand.Util.Utils.toEscapedURIString(targetRole)).Valid)
				{
					object[] msgParams = { "Invalid attribute value : {http://xbrl.org/2005/xbrldt}:targetRole = " + targetRole };
					throw new XBRLDimensionException(XBRLDimensionException.XML_SCHEMA_ERROR, msgParams, null);
				}
			}
			catch (MalformedURIException)
			{
				object[] msgParams = { "Invalid attribute value : {http://xbrl.org/2005/xbrldt}:targetRole = " + targetRole };
				throw new XBRLDimensionException(XBRLDimensionException.XML_SCHEMA_ERROR, msgParams, null);
			}

			// The standard link role needs no roleType declaration.
			if (XLinkDecl_Fields.ROLE_LINK.Equals(targetRole))
			{
				return;
			}

			RoleType roleType = null;
			// Only the primary schemas are searched, and the first match wins.
			XBRLDocumentList xmlschemas = taxonomySet.PrimarySchemas;
            for (int i = 0, size = xmlschemas.size(); i < size; i++)
			{
				roleType = Pelvitia.XML.XBRL.Util.XWand.XWandUtils.getRoleTypeByRoleURI((XMLSchema) xmlschemas.get(i), targetRole);
				if (roleType != null)
				{
					break;
				}
			}
			if (roleType == null)
			{
				
				ElementDecl parentDecl = (ElementDecl) model.ParentRelationLink.Anchor;
				ElementDecl childDecl = (ElementDecl) model.ChildRelationLink.Anchor;
				object[] msgParams = { targetRole, xlinkRole, MessageUtils.convertElementDeclToString(parentDecl), MessageUtils.convertElementDeclToString(childDecl) };
				object[] detailInfoObjects = { targetRole, xlinkRole, parentDecl, childDecl, model };
				throw new XBRLDimensionException(XBRLDimensionException.XBRLDTE_TARGET_ROLE_NOT_RESOLVED_ERROR, msgParams, detailInfoObjects);
			}

			//9.3.1.2.
			XBRLDocument document = model.LinkInformation.Arc.OwnerXLinkDecl.OwnerDocument;
			RoleTypeList romList = document.ReferencedRoleTypes;
			if (!romList.contains(roleType))
			{
				ElementDecl parentDecl = (ElementDecl) model.ParentRelationLink.Anchor;
				ElementDecl childDecl = (ElementDecl) model.ChildRelationLink.Anchor;
				object[] msgParams = { targetRole, xlinkRole, MessageUtils.convertElementDeclToString(parentDecl), MessageUtils.convertElementDeclToString(childDecl) };
				object[] detailInfoObjects = { targetRole, xlinkRole, parentDecl, childDecl, model };
				reportError(new XBRLDimensionException(XBRLDimensionException.XBRLDTE_TARGET_ROLE_NOT_RESOLVED_ERROR, msgParams, detailInfoObjects));
				return;
			}
		}

		/// <summary>
		/// True when the link has at least one outgoing arc of the arcrole in the given role.
		/// Callers use it to warn when a targetRole leads to a role with no onward relationship.
		/// </summary>
		private bool existsArc(RelationLink link, string xlinkRole, string arcrole)
		{
			LinkModelIterator itt = relationLinkCache.getLinkModels(link, xlinkRole, arcrole);
			return itt.hasNext();
		}

		/// <summary>
		/// Validates every context first and then every item, reporting each distinct exception
		/// once. validatorCache and declPriItemMap are shared across items, so validators and
		/// primary-item lookups are built once per run.
		/// </summary>
		private void validateDimensionalInstance(DimensionalInstance dimInstance)
		{
			Pelvitia.XML.XBRL.XWand.Instance.Instance instance = dimInstance.Instance;
			DimensionalContextManagerImpl dimContextManager = new DimensionalContextManagerImpl(dimInstance);
			ContextValidationResultMap validatorCache = new ContextValidationResultMap();
			ElementDeclPrimaryItemMap declPriItemMap = new ElementDeclPrimaryItemMap(this, dimInstance);
			SetSupport processedExceptions = new HashSetSupport(5);
			ContextList contexts = instance.Contexts;
			for (int i = 0, size = contexts.size(); i < size; i ++)
			{
				Pelvitia.XML.XBRL.XWand.Instance.Context context = contexts.get(i);
				try
				{
					dimContextManager.validateDimensionalContext(context);
				}
				catch (XBRLDimensionException e)
				{
					// An exception equal to one already reported is not reported again. Code 1026
					// is rethrown the first time it is seen.
					if (!processedExceptions.Contains(e))
					{
						if (e.Code == 1026)
						{
							throw e;
						}
						reportError(e);
						processedExceptions.Add(e);
					}
				}
			}
			// The filter keeps only Item elements, so the loop below can cast every result to
			// Item.
			Pelvitia.XML.XBRL.XWand.Instance.InstanceElementList itemElements = instance.getDescendantsAndSelf(new AnonymousClassInstanceElementFilter(this));
			for (int i = 0, size = itemElements.size(); i < size; i ++)
			{
				Pelvitia.XML.XBRL.XWand.Instance.InstanceElement itemElement = itemElements.get(i);
				try
				{
					validateDimensionalInstanceItem(dimInstance, (Pelvitia.XML.XBRL.XWand.Instance.Item)itemElement, validatorCache, declPriItemMap);
				}
				catch (XBRLDimensionException e)
				{
					if (!processedExceptions.Contains(e))
					{
						if (e.Code == 1026)
						{
							throw e;
						}
						reportError(e);
						processedExceptions.Add(e);
					}
				}
			}
		}

		/// <summary>
		/// Accepts Item elements only; getDescendantsAndSelf uses it to pick the facts to validate.
		/// </summary>
		private class AnonymousClassInstanceElementFilter : Pelvitia.XML.XBRL.XWand.Instance.InstanceElementFilter
		{
			public AnonymousClassInstanceElementFilter(XBRLDimensionProcessor enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
			private void  InitBlock(XBRLDimensionProcessor enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private XBRLDimensionProcessor enclosingInstance;
			public XBRLDimensionProcessor Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			public virtual bool accept(Pelvitia.XML.XBRL.XWand.Instance.InstanceElement arg0)
			{
				return arg0 is Pelvitia.XML.XBRL.XWand.Instance.Item;
			}
		}
		
		/// <summary>
		/// An item passes as soon as one of its primary items has an inherited has-hypercube list
		/// that validates its context. Items whose declaration has no primary item, and items with
		/// no context, are not checked. If every list fails, the first failure is thrown. Example:
		/// P has primary items in roles R1 and R2; if R1's list fails and R2's passes, nothing is
		/// reported.
		/// </summary>
		private void  validateDimensionalInstanceItem(DimensionalInstance dimInstance, Pelvitia.XML.XBRL.XWand.Instance.Item item, ContextValidationResultMap contextValidationResultMap, ElementDeclPrimaryItemMap elemDeclPriItemMap)
		{
			PrimaryItemList pis = elemDeclPriItemMap.getPrimaryItems(item.ElementDecl);
			if (pis == null || (pis.size() == 0))
			{
				return;
			}

			Pelvitia.XML.XBRL.XWand.Instance.Context c = item.Context;
			if (c == null)
			{
				return;
			}

			XBRLDimensionException firstException = null;
			for (int i = 0, size = pis.size(); i < size; i ++)
			{
				PrimaryItem pi = pis.get(i);
				HasHypercubeRelationshipList list = pi.InheritedHasHypercubeRelationships;
				try
				{
					contextValidationResultMap.validateContext(dimInstance, item, c, list);
					// Returns if validation is OK even in one "has-hypercube" element.
					return;
				}
				catch (XBRLDimensionException e)
				{
					if (firstException == null)
					{
						firstException = e;
					}
					continue;
				}
			}
			if (firstException != null)
			{
				throw firstException;
			}
		}

		/// <summary>
		/// Sends a recoverable error to the handler and then clears valid. If the handler throws,
		/// the wrapped exception propagates and valid is left unchanged.
		/// </summary>
		private void  reportError(XBRLDimensionException e)
		{
			if (errorHandler != null)
			{
				try
				{
					errorHandler.error(e);
				}
				catch (System.Exception t)
				{
					throw createExceptionInErrorHandlerException(t);
				}
			}
			valid = false;
		}

		/// <summary>
		/// Warnings go to the handler but leave valid untouched, so they never make a validate call
		/// return false.
		/// </summary>
		private void  reportWarning(XBRLDimensionException e)
		{
			if (errorHandler != null)
			{
				try
				{
					errorHandler.warning(e);
				}
				catch (System.Exception t)
				{
					throw createExceptionInErrorHandlerException(t);
				}
			}
		}

		/// <summary>
		/// Sends progress text, such as the stage names from createDimensionalTaxonomyImpl, to the
		/// handler.
		/// </summary>
		private void  reportMessage(string message)
		{
			if (errorHandler != null)
			{
				try
				{
					errorHandler.message(message);
				}
				catch (System.Exception t)
				{
					throw createExceptionInErrorHandlerException(t);
				}
			}
		}

		/// <summary>
		/// Wraps a handler failure with its type name so callers can tell it apart from a
		/// validation error.
		/// </summary>
		private XBRLDimensionException createExceptionInErrorHandlerException(System.Exception t)
		{
			return new XBRLDimensionException(XBRLDimensionException.FJE_EXCEPTION_IN_ERROR_HANDLER, new object[] { t.GetType().FullName }, null, t);
		}

		/// <summary>
		/// Obtain the Relation Link Models under the root links of the given xlinkrole and arcrole.
		/// The root links are sorted by the string form of their anchors, and the models below each root link
		/// are collected recursively in that order.
		/// </summary>
		/// <param name="taxSet"> TaxonomySet </param>
		/// <param name="linkType"> LinkType </param>
		/// <param name="xlinkRole"> xlinkrole or null </param>
		/// <param name="arcrole"> arcrole or null </param>
		/// <returns> Linkbase Models </returns>
		private LinkModelList getAllRelationLinkModels(TaxonomySet taxSet, LinkType linkType, string xlinkRole, string arcrole)
		{
			LinkModelListImpl linkModelList = new LinkModelListImpl();
			LinkList rootRelationLinks = relationLinkCache.getRootRelationLinks(xlinkRole, arcrole);
			System.Collections.IList relationLinkList = new System.Collections.ArrayList(rootRelationLinks.size());
			for (int i = 0, size = rootRelationLinks.size(); i < size; i ++)
			{
				relationLinkList.Add(rootRelationLinks.get(i));
			}
			// Sorting by anchor text fixes the order in which roots are visited. That order
			// matters to callers that keep the first arc found, such as the default-member map.
			CollectionsManager.Sort(relationLinkList, new AnonymousClassComparator(this));
			for (int i = 0, size = relationLinkList.Count; i < size; i ++)
			{
				RelationLink link = (RelationLink)relationLinkList[i];
				getAllRelationLinkModelsSub(link, xlinkRole, arcrole, linkModelList);
			}
			return linkModelList;
		}

		private class AnonymousClassComparator : System.Collections.IComparer
		{
			public AnonymousClassComparator(XBRLDimensionProcessor enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
			private void  InitBlock(XBRLDimensionProcessor enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private XBRLDimensionProcessor enclosingInstance;
			public XBRLDimensionProcessor Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			/// <summary>
			/// Compares anchors by their ToString text using string.CompareTo, which is
			/// culture-sensitive; anchors with equal text compare as 0.
			/// </summary>
			public virtual int Compare(object o1, object o2)
			{
				RelationLink rl1 = (RelationLink) o1;
				RelationLink rl2 = (RelationLink) o2;

				return rl1.Anchor.ToString().CompareTo(rl2.Anchor.ToString());
			}
		}
		
		/// <summary>
		/// If link is registered in linkModelList, and child link exist under it once, getAllLinkModels method is recursively invoked again. 
		/// </summary>
		/// <param name="link"> Started link from here. </param>
		/// <param name="xlinkRole"> xlinkRole </param>
		/// <param name="arcrole"> arcrole </param>
		/// <param name="list"> The location where linkModelList is stored. </param>
		private void getAllRelationLinkModelsSub(RelationLink link, string xlinkRole, string arcrole, LinkModelListImpl list)
		{
			// Depth-first: each arc model is added before the models below its target, so a parent
			// arc always comes before its descendants in the list.
			LinkModelIterator itt = relationLinkCache.getLinkModels(link, xlinkRole, arcrole);
			while (itt.hasNext())
			{
				Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel rlm = (Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel)itt.next();
				list.add(rlm);
				getAllRelationLinkModelsSub(rlm.ChildRelationLink, xlinkRole, arcrole, list);
			}
		}

		/// <summary>
		/// Reports a source that is not a primary item and a target that is not an abstract
		/// hypercube. Both are checked, so one arc can produce two errors. The local valid only
		/// decides the return value; reportError separately clears the processor's valid field.
		/// </summary>
		private bool checkValidHasHypercubeArc(Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel model)
		{
			bool valid = true;
			RelationLink link = model.ParentRelationLink;
			string xlinkRole = model.LinkInformation.Arc.OwnerXLinkDecl.Role;
			ElementDecl parentDecl = (ElementDecl)link.Anchor;
			if (!DimensionalTaxonomyUtils.isPrimaryItem(parentDecl))
			{
				object[] msgParams = { xlinkRole, MessageUtils.convertElementDeclToString(parentDecl) };
				object[] detailInfoObjects = { xlinkRole, parentDecl, model };
				reportError(new XBRLDimensionException(XBRLDimensionException.XBRLDTE_HAS_HYPERCUBE_SOURCE_ERROR, msgParams, detailInfoObjects));
				valid = false;
			}
			ElementDecl hypercubeDecl = (ElementDecl)model.ChildRelationLink.Anchor;
			if (!DimensionalTaxonomyUtils.isHypercubeItem(hypercubeDecl) || !hypercubeDecl.Abstract)
			{
				object[] msgParams = { xlinkRole, MessageUtils.convertElementDeclToString(hypercubeDecl) };
				object[] detailInfoObjects = { xlinkRole, hypercubeDecl, model };
				reportError(new XBRLDimensionException(XBRLDimensionException.XBRLDTE_HAS_HYPERCUBE_TARGET_ERROR, msgParams, detailInfoObjects));
				valid = false;
			}
			return valid;
		}

		/// <summary>
		/// Same pattern for hypercube-dimension arcs: the source must be an abstract hypercube and
		/// the target an abstract dimension, and each failure is reported on its own.
		/// </summary>
		private bool checkValidHypercubeDimensionArc(Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel model)
		{
			bool valid = true;
			RelationLink link = model.ParentRelationLink;
			string xlinkRole = model.LinkInformation.Arc.OwnerXLinkDecl.Role;
			ElementDecl parentDecl = (ElementDecl) link.Anchor;
			if (!DimensionalTaxonomyUtils.isHypercubeItem(parentDecl) || !parentDecl.Abstract)
			{
				object[] msgParams = { xlinkRole, MessageUtils.convertElementDeclToString(parentDecl) };
				object[] detailInfoObjects = { xlinkRole, parentDecl, model };
				reportError(new XBRLDimensionException(XBRLDimensionException.XBRLDTE_HYPERCUBE_DIMENSION_SOURCE_ERROR, msgParams, detailInfoObjects));
				valid = false;
			}
			RelationLink childLink = model.ChildRelationLink;
			ElementDecl childDecl = (ElementDecl)childLink.Anchor;
			if (!DimensionalTaxonomyUtils.isDimensionItem(childDecl) || !childDecl.Abstract)
			{
				object[] msgParams = { xlinkRole, MessageUtils.convertElementDeclToString(childDecl) };
				object[] detailInfoObjects = { xlinkRole, childDecl, model };
				reportError(new XBRLDimensionException(XBRLDimensionException.XBRLDTE_HYPERCUBE_DIMENSION_TARGET_ERROR, msgParams, detailInfoObjects));
				valid = false;
			}
			return valid;
		}

		/// <summary>
		/// For dimension-domain arcs, the source must be an explicit dimension and the target a
		/// primary item. Unlike the dimension-default check below, the source's abstractness is not
		/// tested here.
		/// </summary>
		private bool checkValidDimensionDomainArc(Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel model)
		{
			bool valid = true;
			RelationLink link = model.ParentRelationLink;
			string xlinkRole = model.LinkInformation.Arc.OwnerXLinkDecl.Role;
			ElementDecl parentDecl = (ElementDecl) link.Anchor;
			if (!DimensionalTaxonomyUtils.isExplicitDimensionItem(parentDecl))
			{
				object[] msgParams = { xlinkRole, MessageUtils.convertElementDeclToString(parentDecl) };
				object[] detailInfoObjects = { xlinkRole, parentDecl, model };
				reportError(new XBRLDimensionException(XBRLDimensionException.XBRLDTE_DIMENSION_DOMAIN_SOURCE_ERROR, msgParams, detailInfoObjects));
				valid = false;
			}
			RelationLink childLink = model.ChildRelationLink;
			ElementDecl childDecl = (ElementDecl)childLink.Anchor;
			if (!DimensionalTaxonomyUtils.isPrimaryItem(childDecl))
			{
				object[] msgParams = { xlinkRole, MessageUtils.convertElementDeclToString(childDecl) };
				object[] detailInfoObjects = { xlinkRole, childDecl, model };
				reportError(new XBRLDimensionException(XBRLDimensionException.XBRLDTE_DIMENSION_DOMAIN_TARGET_ERROR, msgParams, detailInfoObjects));
				valid = false;
			}
			return valid;
		}
		/// <summary>
		/// For dimension-default arcs, the source must be an abstract explicit dimension and the
		/// target a primary item. A failing arc is skipped by the caller and never enters the
		/// default map.
		/// </summary>
		private bool checkValidDimensionDefaultArc(Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel model)
		{
			bool valid = true;
			RelationLink link = model.ParentRelationLink;
			string xlinkRole = model.LinkInformation.Arc.OwnerXLinkDecl.Role;
			ElementDecl parentDecl = (ElementDecl) link.Anchor;
			if (!DimensionalTaxonomyUtils.isExplicitDimensionItem(parentDecl) || !parentDecl.Abstract)
			{
				object[] msgParams = { xlinkRole, MessageUtils.convertElementDeclToString(parentDecl) };
				object[] detailInfoObjects = { xlinkRole, parentDecl, model };
				reportError(new XBRLDimensionException(XBRLDimensionException.XBRLDTE_DIMENSION_DEFAULT_SOURCE_ERROR, msgParams, detailInfoObjects));
				valid = false;
			}
			RelationLink childLink = model.ChildRelationLink;
			ElementDecl childDecl = (ElementDecl) childLink.Anchor;
			if (!DimensionalTaxonomyUtils.isPrimaryItem(childDecl))
			{
				object[] msgParams = { xlinkRole, MessageUtils.convertElementDeclToString(childDecl) };
				object[] detailInfoObjects = { xlinkRole, childDecl, model };
				reportError(new XBRLDimensionException(XBRLDimensionException.XBRLDTE_DIMENSION_DEFAULT_TARGET_ERROR, msgParams, detailInfoObjects));
				valid = false;
			}
			return valid;
		}

		/// <summary>
		/// Checks the target roles of all arcs of the definition linkbases whose target role has not been checked yet.
		/// Skipped when the validation mode environment variable is set to "lax".
		/// </summary>
		/// <param name="taxSet"> taxonomy set </param>
		/// <param name="arcrole"> arcrole or null </param>
		private void checkArcTargetRoles(TaxonomySet taxSet, string arcrole)
		{
			// In lax mode the sweep is skipped entirely, so arcs not reached while building are
			// never checked.
			if (PROPERTY_VALUE_VALIDATION_MODE_LAX.Equals(System.Environment.GetEnvironmentVariable(PROPERTY_NAME_VALIDATION_MODE)))
			{
				return;
			}

			XBRLDocumentList allLinkbases = getAllLinkbases(taxSet, LinkType.LINK_TYPE_DEFINITION);
			for (int i = 0, size = allLinkbases.size(); i < size; i ++)
			{
				Linkbase linkbase = (Linkbase) allLinkbases.get(i);
				XLinkDeclList xlinkDecls = linkbase.XLinkDecls;
				for (int j = 0, size2 = xlinkDecls.size(); j < size2; j ++)
				{
					XLinkDecl xlinkDecl = xlinkDecls.get(j);
					LinkInformationList lis = xlinkDecl.LinkInformationList;
					for (int k = 0, size3 = lis.size(); k < size3; k ++)
					{
						LinkInformation li = lis.get(k);
						Arc arc = li.Arc;
						// Arcs already checked during building are skipped, which keeps each
						// target-role error to one report.
						if (targetRoleCheckedArcs.Contains(arc))
						{
							continue;
						}
						// Only link information attached to both a link and a link model, and of
						// the requested arcrole (any arcrole when null), is checked; the link
						// model is cast to RelationLinkModel.
						if (li.OwnerLink != null && (arcrole == null || arcrole.Equals(li.Arc.Arcrole)))
						{
							if (li.OwnerLinkModel != null && (arcrole == null || arcrole.Equals(li.Arc.Arcrole)))
							{
								string targetRole = XBRLDimensionProcessorUtils.getTargetRole(li);
								try
								{
									checkTargetRole(taxSet, targetRole, xlinkDecl.Role, (Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel) li.OwnerLinkModel);
								}
								catch (XBRLDimensionException e)
								{
									if (e.Code == 1026)
									{
										throw e;
									}
									reportError(e);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Collects the linkbases of the given type referenced by all schemas in the DTS, adding
		/// each linkbase once even when several schemas reference it.
		/// </summary>
		private XBRLDocumentList getAllLinkbases(TaxonomySet taxSet, LinkType linkType)
		{
			XBRLDocumentListImpl list = new XBRLDocumentListImpl();
			XBRLDocumentList schemas = Pelvitia.XML.XBRL.Util.XWand.XWandUtils.getAllSchemas(taxSet);
			for (int i = 0, size = schemas.size(); i < size; i ++)
			{
				XMLSchema xs = (XMLSchema) schemas.get(i);
				XBRLDocumentList linkbases = xs.getLinkbases(linkType);
				for (int j = 0, size2 = linkbases.size(); j < size2; j ++)
				{
					Linkbase lb = (Linkbase) linkbases.get(j);
					bool contains = list.contains(lb);
					if (!contains)
					{
						list.add(lb);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Map from element declarations used by items of the instance to their primary items.
		/// </summary>
		private class ElementDeclPrimaryItemMap
		{
			/// <summary>
			/// Builds the map on construction, so it reflects the instance's items at that moment.
			/// </summary>
			public ElementDeclPrimaryItemMap(XBRLDimensionProcessor enclosingInstance, DimensionalInstance dimIns)
			{
				InitBlock(enclosingInstance);
				dimensionalInstance = dimIns;
				createElementDeclPrimaryItemListMap();
			}
			private void  InitBlock(XBRLDimensionProcessor enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private XBRLDimensionProcessor enclosingInstance;
			public XBRLDimensionProcessor Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			private DimensionalInstance dimensionalInstance;
			private PrimaryItemList EMPTY_LIST = new PrimaryItemListImpl(0);
			private IDictionary map = new Hashtable();

			/// <summary>
			/// Keeps only declarations used by items in the instance, including items nested in
			/// tuples, so the map holds no more than validation will ask for.
			/// </summary>
			private void createElementDeclPrimaryItemListMap()
			{
				Pelvitia.XML.XBRL.XWand.Instance.Instance instance = dimensionalInstance.Instance;
				SetSupport elementDecls = new HashSetSupport();
				getElementDecls(instance, elementDecls);
				IDictionary newMap = new Hashtable();
				PrimaryItemList rootPrimaryItems = dimensionalInstance.DimensionalTaxonomy.RootPrimaryItems;
				createElementDeclPrimaryItemListSub(rootPrimaryItems, elementDecls, newMap);
				map = newMap;
			}

			/// <summary>
			/// Walks the whole primary item tree. One declaration can map to several primary items,
			/// for example one per role or one per position in a tree.
			/// </summary>
			private void createElementDeclPrimaryItemListSub(PrimaryItemList primaryItems, SetSupport elementDecls, IDictionary map)
			{
				for (int i = 0, size = primaryItems.size(); i < size; i ++)
				{
					PrimaryItem pi = primaryItems.get(i);
					ElementDecl decl = pi.ElementDecl;
					if (elementDecls.Contains(decl))
					{
						PrimaryItemListImpl list = (PrimaryItemListImpl) map[decl];
						if (list == null)
						{
							list = new PrimaryItemListImpl(5);
							map[decl] = list;
						}
						list.add(pi);
					}
					createElementDeclPrimaryItemListSub(pi.ChildPrimaryItems, elementDecls, map);
				}
			}

			/// <summary>
			/// Recurses into tuples only; children that are neither items nor tuples are ignored.
			/// </summary>
			private void getElementDecls(Pelvitia.XML.XBRL.XWand.Instance.InstanceElement parent, SetSupport elementDecls)
			{
				Pelvitia.XML.XBRL.XWand.Instance.InstanceElementList children = parent.Children;
				for (int i = 0, size = children.size(); i < size; i ++)
				{
					Pelvitia.XML.XBRL.XWand.Instance.InstanceElement child = children.get(i);
					if (child is Pelvitia.XML.XBRL.XWand.Instance.Item)
					{
						Pelvitia.XML.XBRL.XWand.Instance.Item item = (Pelvitia.XML.XBRL.XWand.Instance.Item) child;
						elementDecls.Add(item.ElementDecl);
					}
					else if (child is Pelvitia.XML.XBRL.XWand.Instance.Tuple)
					{
						Pelvitia.XML.XBRL.XWand.Instance.Tuple tuple = (Pelvitia.XML.XBRL.XWand.Instance.Tuple) child;
						getElementDecls(tuple, elementDecls);
					}
				}
			}

			/// <summary>
			/// Returns a shared empty list instead of null for a declaration with no primary item.
			/// </summary>
			public PrimaryItemList getPrimaryItems(ElementDecl decl)
			{
				PrimaryItemList list = (PrimaryItemList) map[decl];
				if (list != null)
				{
					return list;
				}
				return EMPTY_LIST;
			}
		}

		/// <summary>
		/// Cache of context validators for each list of "has-hypercube" relationships.
		/// </summary>
		private class ContextValidationResultMap
		{
			private IDictionary validatorMap = new Hashtable();

			public ContextValidationResultMap()
			{
			}

			/// <summary>
			/// Validators are cached by list object, so primary items that share an inherited list
			/// reuse one AllHypercubesContextValidator. Hashtable keys rely on the list's Equals
			/// and GetHashCode.
			/// </summary>
			public virtual void validateContext(DimensionalInstance instance, Pelvitia.XML.XBRL.XWand.Instance.Item item, Pelvitia.XML.XBRL.XWand.Instance.Context c, HasHypercubeRelationshipList list)
			{
				ContextValidator validator = (ContextValidator) validatorMap[list];
				if (validator == null)
				{
					validator = new AllHypercubesContextValidator(list);
					validatorMap[list] = validator;
				}
				DimensionalContext dimContext = instance.getDimensionalContext(c);
				validator.validate(item, dimContext);
			}
		}

		/// <summary>
		/// XLinkRole and elementDecl
		/// </summary>
		private class XLinkRoleAndElementDecl
		{
			/// <summary>
			/// Key for cycle detection: two keys are equal when both roles are null or equal and
			/// the declarations are equal.
			/// </summary>
			public XLinkRoleAndElementDecl(string xlinkRole, ElementDecl elementDecl)
			{
				this.xlinkRole = xlinkRole;
				this.elementDecl = elementDecl;
			}
			public override int GetHashCode()
			{
				// The hash adds the role's hash, or 0 for a null role, to the declaration's hash,
				// which keeps it consistent with Equals.
				return ((xlinkRole != null)?xlinkRole.GetHashCode():0) + elementDecl.GetHashCode();
			}
			public override bool Equals(object o)
			{
				if (!(o is XLinkRoleAndElementDecl))
					return false;
				XLinkRoleAndElementDecl other = (XLinkRoleAndElementDecl) o;
				return ((xlinkRole == other.xlinkRole || (xlinkRole != null && xlinkRole.Equals(other.xlinkRole))) && elementDecl.Equals(other.elementDecl));
			}
			private string xlinkRole;
			private ElementDecl elementDecl;
		}
	}
}
