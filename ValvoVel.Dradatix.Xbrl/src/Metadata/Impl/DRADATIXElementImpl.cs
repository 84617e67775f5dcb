/*
 * Wraps one XBRL fact or tuple taken from a taxonomy declaration and creates its instance element
 * right away, but inserts it into the instance only when a value, numeric value or nil is set.
 * Setters check the request against the declaration (tuple or item, numeric, fraction, period
 * type) and against the owning instance. They then fill in document defaults for unit, decimals or
 * precision and tuple contexts before AddToParent places the element in declared order. Tuples
 * form a tree through the parent link, the child list and the child map, while repeated elements
 * share one occurrence list held on the first occurrence. Items under a tuple coordinate their
 * contexts through one record per top-level tuple in the document's shared map, keyed by unique ID
 * strings built from the tuple name path. Most derived data is built on first use and cached, and
 * ResetElement returns an element and its subtree to an unset, detached state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using log4net;
using ValvoVel.Dradatix.Xbrl;
using ValvoVel.Dradatix.Xbrl.Document.Impl;
using ValvoVel.Dradatix.Xbrl.Logging.Impl;
using ValvoVel.Dradatix.Xbrl.Session.Impl.Utils;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.XWand.Math;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
using Tuple = Pelvitia.XML.XBRL.XWand.Instance.Tuple;

namespace ValvoVel.Dradatix.Xbrl.Metadata.Impl
{
   /// <summary>
   /// Wraps one report element, either a single fact (item) or a group of facts (tuple), around the
   /// underlying instance element. Several fields cache derived values: tuple name lists, name
   /// strings, unique IDs, labels, references, enumerated values and read-only wrappers. Each is
   /// built once on first use and is not rebuilt afterwards.
   /// </summary>
   internal class DRADATIXElementImpl : DRADATIXElement
   {
      /// <summary>
      /// Separates tuple names in a path. Unique IDs are built from it, so changing it changes
      /// every ID and every key in the tuple context map.
      /// </summary>
      public const string TUPLE_NAME_SEPARATOR = "/";

      /// <summary>
      /// Passed as the class label to every entry, exit and error call made to ResourceHandler in
      /// this class.
      /// </summary>
      private static readonly string CLASS_NAME = typeof (DRADATIXElementImpl).ToString ();
      /// <summary>
      /// Static, so one logger serves every instance and also the static ConstructQualifiedName.
      /// </summary>
      private static readonly ILog logger = LogManager.GetLogger (typeof (DRADATIXElementImpl));

      /// <summary>
      /// Holds the context as this wrapper sees it. The Context setter restores both this field and
      /// the item's context when a tuple rule rejects a new value, so the two stay in step.
      /// </summary>
      private DRADATIXContext context;
      /// <summary>
      /// Cached unit of a numeric item, normally kept in step with the item by the Unit setter and
      /// ApplyDefaultMonetaryUnitIfNoUnit. SetNumericItemUnit changes only this copy. Null means no
      /// unit is known here, and that null is what lets the monetary default apply.
      /// </summary>
      private DRADATIXUnit unit;
      /// <summary>
      /// Owning document. It supplies the instance, the numeric and monetary defaults, the
      /// single-context and auto-context switches, the shared tuple context map and the root
      /// element map used to order top-level elements.
      /// </summary>
      private DRADATIXDocumentImpl documentImpl;
      /// <summary>
      /// Taxonomy declaration. It decides the element's kind, period type, nillability, balance,
      /// labels, references and enumeration facets, and it is read again on most calls instead of
      /// being copied.
      /// </summary>
      private ElementDecl elementDecl;
      /// <summary>
      /// Reference through which a tuple child was declared, or null for a top-level or locally
      /// declared element. When present, its min and max occurs take precedence over the
      /// declaration's.
      /// </summary>
      private ElementRef elementRef;
      /// <summary>
      /// Enclosing tuple wrapper, null at top level. It feeds the name paths and unique IDs, the
      /// top-level tuple lookup for context rules, and the choice of where the instance element is
      /// inserted or removed.
      /// </summary>
      private DRADATIXElementImpl parent;
      /// <summary>
      /// Set for items and null for tuples. Item-only members dereference it directly after their
      /// own kind checks.
      /// </summary>
      private Item item;
      /// <summary>
      /// Set only for tuples. Children reach it through GetTupleInstance so they can insert
      /// themselves into it and remove themselves from it.
      /// </summary>
      private Tuple tuple;
      /// <summary>
      /// Refers to the same object as item or tuple, whichever is set, and serves the work that
      /// does not depend on kind: nil, user attributes, prefix, insertion and removal.
      /// </summary>
      private UserElement element;
      /// <summary>
      /// Caches for the indexed and non-indexed unique ID forms. Each is filled on first request
      /// and never cleared afterwards, not even by ResetElement.
      /// </summary>
      private string uniqueID;
      private string baseUniqueID;
      /// <summary>
      /// Position among repeated occurrences. -1 means the element cannot repeat (max occurs of 1
      /// or less); 0 is the first of several; a value above 0 is a later occurrence.
      /// </summary>
      private int occurrenceIndex;
      /// <summary>
      /// Second index, used only for tuple names. -1 means unused, and every occurrence created in
      /// this class passes -1.
      /// </summary>
      private int tupleContentOccurrenceIndex;
      /// <summary>
      /// Read-only label map built once by LabelByRoleMap. Null until the first read.
      /// </summary>
      private IDictionary<string, string> unmodifiableLabelForRoleMap;
      /// <summary>
      /// Cached ancestor names without indexes from GetBaseTupleNamesList. It stays null for a
      /// top-level element because the builder runs only when a parent exists.
      /// </summary>
      private List<string> tupleNames;
      /// <summary>
      /// Cached ancestor names with occurrence indexes from GetTupleNamesList. Like the field
      /// above, it stays null at top level.
      /// </summary>
      private List<string> tupleInstanceNames;
      /// <summary>
      /// Cached joined form of the non-indexed ancestor names, for example "/{ns}A/{ns}B". It is
      /// the empty string at top level.
      /// </summary>
      private string baseTupleNamesString;
      /// <summary>
      /// Cached joined form of the indexed ancestor names. It forms the prefix of the unique ID.
      /// </summary>
      private string tupleNamesString;
      /// <summary>
      /// Holds all occurrences of this element, with this object always at index 0. It is only
      /// populated on the first occurrence; later occurrences keep it null.
      /// </summary>
      private IList<DRADATIXElement> occurrences;
      /// <summary>
      /// Child wrappers of a tuple, in the order AddChild received them. CreateElementOccurrence
      /// adds them in particle order. Null until the first child is added or ChildElements is read.
      /// Only first occurrences are listed here; later occurrences are reached through each child's
      /// own occurrence list.
      /// </summary>
      private IList<DRADATIXElement> tupleElements;
      /// <summary>
      /// Maps each child's qualified name (without indexes) to its first occurrence. It keeps
      /// insertion order, and the sibling search relies on that order.
      /// </summary>
      private IDictionary<string, DRADATIXElement> tupleElementsMap;
      /// <summary>
      /// Further occurrences tied to the tuple's content index. ClearValues and ResetElement walk
      /// it but skip its first entry, the same way they treat the occurrence list.
      /// </summary>
      private IList<DRADATIXElement> tupleContentOccurrences;
      /// <summary>
      /// Cached label texts, filled once by the Labels getter.
      /// </summary>
      private IList<string> labels;
      /// <summary>
      /// Cached reference parts, filled once by the References getter.
      /// </summary>
      private IList<DRADATIXReference> references;
      /// <summary>
      /// Read-only wrappers handed to callers so they cannot change the lists behind them. The
      /// occurrence wrapper is rebuilt each time the occurrence list grows, and the child list and
      /// child map wrappers are rebuilt on every read.
      /// </summary>
      private IList<DRADATIXElement> unmodifiableOccurrences;
      private IList<DRADATIXElement> unmodifiableTupleElements;
      private IDictionary<string, DRADATIXElement> unmodifiableTupleElementsMap;
      private IList<string> unmodifiableLabels;
      private IList<DRADATIXReference> unmodifiableReferences;
      private IList<string> unmodifiableTupleNames;
      private IList<string> unmodifiableBaseTupleNames;
      private IList<string> unmodifiableEnumeratedValues;
      /// <summary>
      /// Read-only snapshot of the instance element's user attributes. SetUserDefinedAttribute and
      /// ResetElement set it to null, so the next read rebuilds it from the instance element.
      /// </summary>
      private IList<DRADATIXUserDefinedAttribute> userDefinedAttributes;
      /// <summary>
      /// Enumeration facet values of the element's simple type, in facet order. Null until at least
      /// one enumeration facet has been found, so null also means "not an enumerated type yet
      /// known".
      /// </summary>
      private IList<string> enumeratedTypeItemValues;
      /// <summary>
      /// Local name copied from the declaration in the constructor.
      /// </summary>
      private string name;
      /// <summary>
      /// Local name of the declared type, without namespace. Most error messages in this class
      /// include it.
      /// </summary>
      private string type;
      /// <summary>
      /// Copy of the declaration's tuple flag. Most tuple-or-item branches below test this field
      /// instead of the declaration.
      /// </summary>
      private bool isTuple;
      /// <summary>
      /// The "{namespace}name" form. It serves as the key in the child map and the root map, and as
      /// the last segment of each unique ID.
      /// </summary>
      private string qualifiedName;
      /// <summary>
      /// True once this element has been inserted into its parent tuple or into the instance root.
      /// It stops AddToParent from inserting it twice and tells the sibling search which elements
      /// are already placed.
      /// </summary>
      private bool addedToParent;

      /// <summary>
      /// Takes the declaration and occurrence indexes and immediately creates the matching instance
      /// element. The new element is not inserted into the document until a value or nil is set.
      /// </summary>
      internal DRADATIXElementImpl (DRADATIXDocumentImpl documentImpl, ElementDecl elementDecl, ElementRef elementRef,
                               DRADATIXElementImpl parent, int occurrenceIndex, int tupleContentOccurrenceIndex)
      {
         // The IsDebugEnabled guard keeps the argument strings from being concatenated when debug
         // logging is off. Every member below follows the same guarded entry and exit pattern.
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "DRADATIXElementImpl", "documentImpl = " + documentImpl,
                                         "elementDecl = " + elementDecl, "elementRef = " + elementRef, "parent = " + parent,
                                         "occurenceIndex = " + occurrenceIndex, "tupleContentOccurrenceIndex = " + tupleContentOccurrenceIndex);
         }

         // The six arguments are stored as passed. The constructor does not normalize the
         // occurrence indexes; CreateElementOccurrence does that before it constructs an
         // occurrence.
         this.documentImpl = documentImpl;
         this.elementDecl = elementDecl;
         this.elementRef = elementRef;
         this.parent = parent;
         this.occurrenceIndex = occurrenceIndex;
         this.tupleContentOccurrenceIndex = tupleContentOccurrenceIndex;

         // Type, names and kind are read from the declaration once. Later checks use these copies
         // and do not re-read the declaration.
         isTuple = elementDecl.TupleDecl;
         // The name and namespace are combined once here, so qualifiedName never changes for the
         // life of the wrapper.
         name = elementDecl.Name;
         qualifiedName = ConstructQualifiedName (name, elementDecl.Namespace);
         type = elementDecl.TypeLocalName;

         // Must run after isTuple is set, because CreateElement chooses between tuple, numeric
         // item and non-numeric item creation from that flag and the declaration.
         CreateElement ();
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "DRADATIXElementImpl");
         }
      }

      /// <summary>
      /// Only a missing unit is filled in. A unit the caller set explicitly is never replaced. If
      /// the document has no default unit, the item stays without one.
      /// </summary>
      private void ApplyDefaultMonetaryUnitIfNoUnit ()
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "ApplyDefaultMonetaryUnitIfNoUnit");
         }
         // Read on every call instead of cached, so a default set on the document after this
         // element was created still applies. Callers reach this only for monetary declarations,
         // from the Value, NumericValue and nil setters.
         DRADATIXUnit defaultMonetaryUnit = documentImpl.DefaultMonetaryUnit;
         // Both the instance item and the cached unit are updated, so the Unit getter reports what
         // will be written.
         if (unit == null && defaultMonetaryUnit != null)
         {
            ((NumericItem) item).Unit = ((DRADATIXUnitImpl) defaultMonetaryUnit).GetUnit ();
            unit = defaultMonetaryUnit;
         }
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "ApplyDefaultMonetaryUnitIfNoUnit");
         }
      }

      /// <summary>
      /// Applies only when neither decimals nor precision is present. The document default for
      /// decimals wins over the default for precision, so at most one of the two attributes is ever
      /// set here.
      /// </summary>
      private void ApplyDefaultDecimalsOrPrecisionIfNoDecimalsOrPrecision ()
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "ApplyDefaultDecimalsOrPrecisionIfNoDecimalsOrPrecision");
         }
         // Both attributes are read from the item itself, not from a cache, so a value set earlier
         // through the Decimals or Precision setter counts as present and blocks the default.
         String itemDecimals = ((NumericItem) item).Decimals;
         String itemPrecision = ((NumericItem) item).Precision;
         if (itemDecimals == null && itemPrecision == null)
         {
            // For example, with document defaults decimals "2" and precision "4" and neither
            // attribute on the item, only decimals becomes "2" and precision stays unset.
            String defaultDecimals = documentImpl.DefaultNumericDecimals;
            if (defaultDecimals != null)
            {
               ((NumericItem) item).Decimals = defaultDecimals;
            }
            else
            {
               // Reached only when the document has no decimals default. If this is null as well,
               // the item keeps neither attribute.
               String defaultPrecision = documentImpl.DefaultNumericPrecision;
               if (defaultPrecision != null)
               {
                  ((NumericItem) item).Precision = defaultPrecision;
               }
            }
         }
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "ApplyDefaultDecimalsOrPrecisionIfNoDecimalsOrPrecision");
         }
      }

      /// <summary>
      /// Changes only the cached unit and leaves the instance item untouched. Callers use it to
      /// keep the cache in line with a unit already set on the item.
      /// </summary>
      public void SetNumericItemUnit (DRADATIXUnit unit)
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "SetNumericItemUnit", "unit = " + unit);
         }
         // Unlike the Unit setter, no numeric-type check and no owner-instance check runs here, so
         // the caller is responsible for passing a unit that matches the item.
         this.unit = unit;
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "SetNumericItemUnit");
         }
      }

      /// <summary>
      /// Sets the cached context without the Context setter's checks. Pass setItemContext as false
      /// to update only the cache. A null context clears the cache but never clears the item.
      /// </summary>
      public void SetElementContext (DRADATIXContext context, bool setItemContext)
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "SetElementContext", "context = " + context,
                                         "setItemContext = " + setItemContext);
         }
         // The period-type, owner-instance and tuple rules of the Context setter are skipped. The
         // tuple propagation passes call this only after their matching Validate pass has checked
         // period types, and ApplyDefaultTupleElementsContextIfNoContext checks the period itself
         // first.
         this.context = context;
         if (setItemContext && context != null)
         {
            // The cast expects the context to be a DRADATIXContextImpl. GetContext returns the
            // instance-level context object, which is what the item stores.
            Context itemContext = ((DRADATIXContextImpl) context).GetContext ();
            item.Context = itemContext;
         }
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "SetElementContext");
         }
      }

      /// <summary>
      /// Compares only the instance element kind (tuple, numeric item or non-numeric item), not the
      /// declaration, name or namespace, so two different items of the same kind compare as equal.
      /// </summary>
      public bool IsSameElementType (UserElement userElement)
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "IsSameElementType", "userElement = " + userElement);
         }
         bool isSameType = element.ElementType == userElement.ElementType;
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "IsSameElementType", isSameType);
         }
         return isSameType;
      }

      /// <summary>
      /// Changes only the placement flag and touches nothing in the instance. The caller must keep
      /// the flag matching the real placement, because AddToParent and the sibling search both
      /// trust it.
      /// </summary>
      public void SetAddedToParent (bool isAdded)
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "SetAddedToParent", "isAdded = " + isAdded);
         }
         addedToParent = isAdded;
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "SetAddedToParent");
         }
      }

      /// <summary>
      /// Creates a tuple, numeric item or non-numeric item depending on the declaration. For items,
      /// both item and element point to the same object; for tuples, item stays null.
      /// </summary>
      public void CreateElement ()
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "CreateElement");
         }
         // The instance supplies the factory methods, and each receives the declaration so the
         // created element is tied to this element's name and type.
         Instance instance = documentImpl.GetInstance ();
         if (isTuple)
         {
            tuple = instance.createTuple (elementDecl);
            element = tuple;
         }
         else if (elementDecl.NumericItemDecl)
         {
            item = instance.createNumericItem (elementDecl);
            element = item;
         }
         else
         {
            item = instance.createNonNumericItem (elementDecl);
            element = item;
         }
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "CreateElement");
         }
      }

      /// <summary>
      /// Returns the instance element of either kind. AddToParent reads it from a placed sibling to
      /// use as the insertion anchor.
      /// </summary>
      public UserElement GetElement ()
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "GetElement");
         }
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "GetElement", element);
         }
         return element;
      }

      /// <summary>
      /// Returns the value fixed in the constructor, with no lookup.
      /// </summary>
      public string GetQualifiedNameString ()
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "GetQualifiedNameString");
         }
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "GetQualifiedNameString", qualifiedName);
         }
         return qualifiedName;
      }

      /// <summary>
      /// Replaces the wrapped instance element. The new element must be of the same kind as the
      /// declaration (tuple, numeric or non-numeric item); otherwise an illegal-argument error is
      /// raised before any field changes.
      /// </summary>
      public void SetElement (UserElement userElement)
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "SetElement", "userElement = " + userElement);
         }
         // The expected kind comes from the cached declaration flags, not from the incoming
         // element, so the declaration stays the authority on what this wrapper holds.
         if (isTuple)
         {
            if (userElement.ElementType != InstanceElementType.TUPLE)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "SetElement", "ERROR_ILLEGAL_ARGUMENT", "SetElement", "userElement",
                                           userElement.ElementType);
            }
            // Only the wrapper fields change. The previous instance element is not removed from
            // the document, and addedToParent keeps its current value.
            tuple = (Tuple) userElement;
            element = tuple;
         }
         else if (elementDecl.NumericItemDecl)
         {
            if (userElement.ElementType != InstanceElementType.NUMERIC_ITEM)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "SetElement", "ERROR_ILLEGAL_ARGUMENT", "SetElement", "userElement",
                                           userElement.ElementType);
            }
            item = (Item) userElement;
            element = item;
         }
         else
         {
            if (userElement.ElementType != InstanceElementType.NONNUMERIC_ITEM)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "SetElement", "ERROR_ILLEGAL_ARGUMENT", "SetElement", "userElement",
                                           userElement.ElementType);
            }
            item = (Item) userElement;
            element = item;
         }
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "SetElement");
         }
      }

      /// <summary>
      /// Builds the "{namespace}name" form, for example "{urn:x}Amount". With a null namespace,
      /// only the name is returned.
      /// </summary>
      public static string ConstructQualifiedName (string name, string nameSpace)
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "ConstructQualifiedName", "name = " + name, "nameSpace = " + nameSpace);
         }
         // Only a null namespace drops the braces. For example, name "Amount" with namespace
         // "urn:x" gives "{urn:x}Amount", and with a null namespace it gives "Amount".
         string qualifiedName = nameSpace != null ? "{" + nameSpace + "}" + name : name;
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "ConstructQualifiedName", qualifiedName);
         }
         return qualifiedName;
      }

      public void RegisterElementNamespacePrefix ()
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "RegisterElementNamespacePrefix");
         }
         // Delegates to the document with the declaration. AddToParent performs the same
         // registration itself before inserting, so calling this is needed only when the prefix
         // must exist earlier.
         documentImpl.RegisterElementNamespacePrefix (elementDecl);
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "RegisterElementNamespacePrefix");
         }
      }


      /// <summary>
      /// Period types must match between the item and the context. A duration item rejects an
      /// instant context. An instant item rejects a duration or a forever context.
      /// </summary>
      public DRADATIXContext Context
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "Context(get)");
            }
            // Tuples carry no context of their own. Their items are handled through
            // ContextForTupleItems.
            if (isTuple)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Context(get)", "ERROR_INVALID_OPERATION_ON_TUPLE", "Context(get)",
                                           GetUniqueIDString ());
            }
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "Context(get)", context);
            }
            // Returns the cached field, not a value read back from the instance item, so an item
            // with no context yet yields null. The tuple passes rely on that null to find items
            // without a context.
            return context;
         }
         // Items inside a tuple also follow tuple-wide rules kept in the document's tuple context
         // map, which is keyed by the top-level tuple's unique ID. Every rejection below first
         // restores the previous context, so a failed set leaves the item unchanged.
         set
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "Context(set)", "context = " + value);
            }
            // The instance check comes first so none of the later checks touch a missing instance.
            if (documentImpl.GetInstance () == null)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Context(set)", "ERROR_ILLEGAL_STATE");
            }
            if (isTuple)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Context(set)", "ERROR_INVALID_OPERATION_ON_TUPLE", "Context(set)",
                                           GetUniqueIDString ());
            }
            // A null value is refused instead of clearing the context. Only ResetElement clears an
            // item's context.
            if (value == null)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Context(set)", "ERROR_ILLEGAL_ARGUMENT", "Context(set)", "context", null);
            }
            // For example, a duration item given an instant context fails, and an instant item
            // given a forever context fails. A duration item given a duration or a forever context
            // passes, and so does an instant item given an instant context.
            string elementPeriodType = elementDecl.PeriodType;
            DRADATIXPeriod_PeriodType contextPeriodType = value.Period.PeriodType;
            if (elementPeriodType.Equals (ElementDecl_Fields.PERIOD_TYPE_DURATION) && contextPeriodType.Equals (DRADATIXPeriod_PeriodType.INSTANT) ||
                elementPeriodType.Equals (ElementDecl_Fields.PERIOD_TYPE_INSTANT) &&
                (contextPeriodType.Equals (DRADATIXPeriod_PeriodType.DURATION) || contextPeriodType.Equals (DRADATIXPeriod_PeriodType.FOREVER)))
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Context(set)", "ERROR_UNMATCHED_ITEM_AND_CONTEXT_PERIOD_TYPE",
                                           elementPeriodType, contextPeriodType.ToString (), GetBaseUniqueIDString ());
            }
            // The cast expects the value to be a DRADATIXContextImpl. The unwrapped context
            // carries the owner instance checked next.
            Context iContext = ((DRADATIXContextImpl) value).GetContext ();
            // The context must belong to the same instance as this item. A context from another
            // document is rejected.
            if (documentImpl.GetInstance () != iContext.OwnerInstance)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Context(set)", "ERROR_ILLEGAL_CONTEXT", GetUniqueIDString ());
            }
            // The previous context is kept so the item can be rolled back if a tuple rule fails
            // after the assignment.
            DRADATIXContext currContext = context;
            // The item and the cache are both updated before the tuple rules run. Each rejection
            // below therefore has to undo both, which is why the previous value was saved first.
            item.Context = iContext;
            context = value;
            // Null for a top-level item, which skips all tuple rules. For an item nested two
            // tuples deep, the outermost tuple is returned, so every item under one top-level
            // tuple shares a single record.
            DRADATIXElementImpl topLevelTuplePrnt = GetTopLevelParentTupleElement ();
            if (topLevelTuplePrnt != null)
            {
               string topLevelTupleUniqueID = topLevelTuplePrnt.GetUniqueIDString ();
               IDictionary<string, TupleContextInfo> tupleContextInfoMap = documentImpl.GetTupleContextInfoMap ();
               // Looked up by the top-level tuple's indexed unique ID, so each occurrence of a
               // repeated top-level tuple, such as "/{ns}T[0]" and "/{ns}T[1]", keeps its own
               // record.
               TupleContextInfo tupleContextInfo = tupleContextInfoMap[topLevelTupleUniqueID];
               if (tupleContextInfo == null)
               {
                  tupleContextInfo = new TupleContextInfo ();
                  tupleContextInfoMap[topLevelTupleUniqueID] = tupleContextInfo;
               }
               // Three parts of the record drive the rules: the first context used in the tuple,
               // the item that set it, and the fixed context set through ContextForTupleItems.
               DRADATIXContext firstContext = tupleContextInfo.getFirstContextSet ();
               DRADATIXElement firstElementContext = tupleContextInfo.getFirstElementContextSet ();
               DRADATIXContext tupleContext = tupleContextInfo.getContextForTupleItems ();
               // When single-context mode is on and the tuple already has a fixed context, any
               // other context is refused.
               if (tupleContext != null && context != tupleContext && documentImpl.isSingleContextUseForTupleItemsEnabled ())
               {
                  // A null previous context is written back as null, so an item that had no
                  // context returns to having none. The restore runs before ThrowError, so the
                  // state is back in place when the error is raised.
                  if (currContext == null)
                  {
                     item.Context = null;
                  }
                  else
                  {
                     iContext = ((DRADATIXContextImpl) currContext).GetContext ();
                     item.Context = iContext;
                  }
                  context = currContext;
                  // The recorded first item supplies its unique ID for the message, so the error
                  // names both the tuple's fixed context and the item that first set a context.
                  DRADATIXElementImpl firstElementContextImpl = (DRADATIXElementImpl) firstElementContext;
                  ResourceHandler.ThrowError (logger, CLASS_NAME, "Context(set)", "ERROR_ITEM_AND_TUPLE_CONTEXT_MISMATCH",
                                              tupleContext.Id, topLevelTupleUniqueID, firstContext.Id,
                                              firstElementContextImpl.GetUniqueIDString ());
               }
               // The first item given a context in the tuple records that context. With auto tuple
               // contexts enabled and no fixed tuple context, sibling items that already have a
               // value or nil but no context receive the same context.
               if (firstContext == null)
               {
                  // This item is recorded as the first. Later items compare their context against
                  // this value.
                  tupleContextInfo.setFirstContextSet (value);
                  tupleContextInfo.setFirstElementContextSet (this);
                  if (tupleContext == null && documentImpl.IsAutoTupleElementContextsEnabled ())
                  {
                     // All siblings are validated first, so a period-type clash aborts before any
                     // sibling is changed.
                     DRADATIXElement invalidSetElem = ValidateSetTupleElementsContextIfHaveValueButNoContext (topLevelTuplePrnt, context);
                     if (invalidSetElem != null)
                     {
                        if (currContext == null)
                        {
                           item.Context = null;
                        }
                        else
                        {
                           iContext = ((DRADATIXContextImpl) currContext).GetContext ();
                           item.Context = iContext;
                        }
                        context = currContext;
                        DRADATIXElementImpl invalidSetElemImpl = (DRADATIXElementImpl) invalidSetElem;
                        string invalidSetElemInfoPeriodType = invalidSetElemImpl.elementDecl.PeriodType;
                        string invalidSetElemInfoUniqueID = invalidSetElemImpl.GetBaseUniqueIDString ();
                        ResourceHandler.ThrowError (logger, CLASS_NAME, "Context(set)", "ERROR_UNMATCHED_ITEM_AND_CONTEXT_PERIOD_TYPE",
                                                    invalidSetElemInfoPeriodType, contextPeriodType.ToString (),
                                                    invalidSetElemInfoUniqueID);
                     }
                     else
                     {
                        // Receives the same record. Because this item is already recorded as
                        // first, each sibling given the context here sets the more-than-one flag.
                        // This item is skipped, since it now has a context.
                        SetTupleElementsContextIfHaveValueButNoContext (topLevelTuplePrnt, context, tupleContextInfo);
                     }
                  }
               }
               else
               {
                  // A different context is allowed only while this item is still the sole item
                  // with a context, in which case it simply replaces the recorded first context.
                  // Otherwise, single-context mode rejects it.
                  if (!ReferenceEquals (value, firstContext))
                  {
                     // For example, item A sets C1 first and is then set to C2: the record moves
                     // to C2. If item B had already been set to C1, A's change to C2 is refused in
                     // single-context mode. Without that mode it is accepted, and the record stays
                     // on C1.
                     if (ReferenceEquals (this, firstElementContext) && !tupleContextInfo.isContextSetOnMoreThanOneItem ())
                     {
                        tupleContextInfo.setFirstContextSet (value);
                     }
                     else if (documentImpl.isSingleContextUseForTupleItemsEnabled ())
                     {
                        if (currContext == null)
                        {
                           item.Context = null;
                        }
                        else
                        {
                           iContext = ((DRADATIXContextImpl) currContext).GetContext ();
                           item.Context = iContext;
                        }
                        context = currContext;
                        ResourceHandler.ThrowError (logger, CLASS_NAME, "Context(set)", "ERROR_MULTIPLE_CONTEXTS_SET_WITHIN_TUPLE",
                                                    firstContext.Id, ((DRADATIXElementImpl) firstElementContext).GetUniqueIDString (),
                                                    value.Id, GetUniqueIDString ());
                     }
                  }
                  // A second distinct item now has a context. From here on, the first item can no
                  // longer change the tuple's recorded context freely.
                  if (!ReferenceEquals (this, firstElementContext))
                  {
                     // Setting the same context on a second item also sets the flag, because the
                     // test compares items, not contexts.
                     tupleContextInfo.setContextSetOnMoreThanOneItem (true);
                  }
               }
            }
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "Context(set)");
            }
         }
      }

      /// <summary>
      /// Only valid on tuples. The value is stored per top-level tuple, so every nested tuple under
      /// the same top-level tuple reads and writes the same setting.
      /// </summary>
      public DRADATIXContext ContextForTupleItems
      {
         get
         {
            string methodName = "ContextForTupleItems(get)";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, methodName);
            }
            if (!isTuple)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, methodName, "ERROR_TUPLE_ONLY_OPERATION", methodName, type,
                                           GetUniqueIDString ());
            }
            // Stays null both when the top-level tuple has no record and when its record has no
            // fixed context.
            DRADATIXContext tupleContext = null;
            // A tuple with no parent is itself the top level. GetTopLevelParentTupleElement would
            // return null for it.
            DRADATIXElementImpl topLevelParent = parent != null ? GetTopLevelParentTupleElement () : this;
            string topLevelParentUniqueID = topLevelParent.GetUniqueIDString ();
            IDictionary<string, TupleContextInfo> tupleContextInfoMap = documentImpl.GetTupleContextInfoMap ();
            // Reading never creates a record. Only the setters in this class add entries to the
            // map.
            TupleContextInfo tupleContextInfo = tupleContextInfoMap[topLevelParentUniqueID];
            if (tupleContextInfo != null)
            {
               tupleContext = tupleContextInfo.getContextForTupleItems ();
            }
            if (isDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, methodName, tupleContext);
            }
            return tupleContext;
         }
         // A null value clears the fixed context without touching item contexts. A non-null value
         // must belong to this instance and is checked against every affected item before any item
         // is changed.
         set
         {
            string methodName = "ContextForTupleItems(set)";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, methodName, "context = " + value);
            }
            if (!isTuple)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, methodName, "ERROR_TUPLE_ONLY_OPERATION", methodName, type,
                                           GetUniqueIDString ());
            }
            // This local shadows the context field. A tuple's own cached context field is never
            // touched by this setter.
            DRADATIXContext context = value;
            if (context != null)
            {
               // Only a non-null value is checked for its owner. Clearing with null needs no
               // instance context.
               Context iContext = ((DRADATIXContextImpl) context).GetContext ();
               if (documentImpl.GetInstance () != iContext.OwnerInstance)
               {
                  ResourceHandler.ThrowError (logger, CLASS_NAME, methodName, "ERROR_ILLEGAL_CONTEXT", GetUniqueIDString ());
               }
            }
            // Resolved the same way as in the getter, so both accessors hit the same record
            // whether they are called on the top-level tuple or on a nested tuple.
            DRADATIXElementImpl topLevelParent = parent != null ? GetTopLevelParentTupleElement () : this;
            string topLevelParentUniqueID = topLevelParent.GetUniqueIDString ();
            IDictionary<string, TupleContextInfo> tupleContextInfoMap = documentImpl.GetTupleContextInfoMap ();
            TupleContextInfo tupleContextInfo = tupleContextInfoMap[topLevelParentUniqueID];
            // The record is created even when the value is null, so a later getter finds an entry
            // that has no fixed context.
            if (tupleContextInfo == null)
            {
               tupleContextInfo = new TupleContextInfo ();
               tupleContextInfoMap[topLevelParentUniqueID] = tupleContextInfo;
            }
            if (context != null)
            {
               // In single-context mode, items that already have a context are moved to the new
               // one.
               if (documentImpl.isSingleContextUseForTupleItemsEnabled ())
               {
                  // Only items that already hold a context are checked here. If any clashes, no
                  // item is changed and the fixed context is not stored.
                  DRADATIXElement invalidSetElem = ValidateSetTupleElementsContextIfHaveContext (topLevelParent, context);
                  if (invalidSetElem != null)
                  {
                     DRADATIXElementImpl invalidSetElemImpl = (DRADATIXElementImpl) invalidSetElem;
                     string invalidSetElemInfoPeriodType = invalidSetElemImpl.elementDecl.PeriodType;
                     string invalidSetElemInfoUniqueID = invalidSetElemImpl.GetBaseUniqueIDString ();
                     DRADATIXPeriod_PeriodType contextPeriodType = context.Period.PeriodType;

                     ResourceHandler.ThrowError (logger, CLASS_NAME, methodName, "ERROR_UNMATCHED_ITEM_AND_CONTEXT_PERIOD_TYPE",
                                                 invalidSetElemInfoPeriodType, contextPeriodType.ToString (),
                                                 invalidSetElemInfoUniqueID);
                  }
                  else
                  {
                     // Moving items also maintains the first-context record. If the recorded first
                     // item is moved, the record follows it to the new context.
                     SetTupleElementsContextIfHaveContext (topLevelParent, context, tupleContextInfo);
                  }
               }
               // In auto mode, items with a value or nil but no context also receive it. This pass
               // runs after the single-context pass, so together they cover all items with values.
               if (documentImpl.IsAutoTupleElementContextsEnabled ())
               {
                  DRADATIXElement invalidSetElem = ValidateSetTupleElementsContextIfHaveValueButNoContext (topLevelParent, context);
                  if (invalidSetElem != null)
                  {
                     DRADATIXElementImpl invalidSetElemImpl = (DRADATIXElementImpl) invalidSetElem;
                     string invalidSetElemInfoPeriodType = invalidSetElemImpl.elementDecl.PeriodType;
                     string invalidSetElemInfoUniqueID = invalidSetElemImpl.GetBaseUniqueIDString ();
                     DRADATIXPeriod_PeriodType contextPeriodType = context.Period.PeriodType;
                     ResourceHandler.ThrowError (logger, CLASS_NAME, methodName, "ERROR_UNMATCHED_ITEM_AND_CONTEXT_PERIOD_TYPE",
                                                 invalidSetElemInfoPeriodType, contextPeriodType.ToString (),
                                                 invalidSetElemInfoUniqueID);
                  }
                  else
                  {
                     // Runs after items with a context were moved, so the items it gives the
                     // context to find the first-context record already set and mark the
                     // more-than-one flag.
                     SetTupleElementsContextIfHaveValueButNoContext (topLevelParent, context, tupleContextInfo);
                  }
               }
            }
            // The value is stored only after both passes succeed. A validation error leaves the
            // previous setting in place.
            tupleContextInfo.setContextForTupleItems (context);
            if (isDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, methodName);
            }
         }
      }

      /// <summary>
      /// Lists ancestor tuple names without indexes, from outermost to innermost, for example
      /// ["{ns}A", "{ns}B"] for an element inside B inside A. Returns null for a top-level element.
      /// The list is cached, so it never reflects later changes to the parents.
      /// </summary>
      public IList<string> GetBaseTupleNamesList ()
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "GetBaseTupleNamesList");
         }
         // The method recurses up the parent chain. Each level builds and caches its own list
         // once, so later calls on this element or its descendants reuse the stored lists.
         if (parent != null && tupleNames == null)
         {
            tupleNames = new List<string> ();
            IList<string> parentTupleNames = parent.GetBaseTupleNamesList ();
            if (parentTupleNames != null)
            {
               foreach (string parentTupleName in parentTupleNames)
               {
                  tupleNames.Add (parentTupleName);
               }
            }
            // The direct parent is appended after its ancestors, giving outermost-to-innermost
            // order.
            tupleNames.Add (parent.GetNameString (false));
         }
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "GetBaseTupleNamesList", tupleNames);
         }
         return tupleNames;
      }

      /// <summary>
      /// Same as GetBaseTupleNamesList, but each ancestor name carries its occurrence indexes, for
      /// example ["{ns}A[1]", "{ns}B"].
      /// </summary>
      public IList<string> GetTupleNamesList ()
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "GetTupleNamesList");
         }
         if (parent != null && tupleInstanceNames == null)
         {
            tupleInstanceNames = new List<string> ();
            IList<string> parentTupleNames = parent.GetTupleNamesList ();
            if (parentTupleNames != null)
            {
               foreach (string parentTupleName in parentTupleNames)
               {
                  tupleInstanceNames.Add (parentTupleName);
               }
            }
            // For example, with a parent tuple P at occurrence index 1 and a grandparent G that
            // cannot repeat, the list is ["{ns}G", "{ns}P[1]"].
            tupleInstanceNames.Add (parent.GetNameString (true));
         }
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "GetTupleNamesList", tupleInstanceNames);
         }
         return tupleInstanceNames;
      }

      /// <summary>
      /// Unlike TupleNames, this wraps the list without a null check, so on a top-level element it
      /// fails instead of returning null.
      /// </summary>
      public IList<string> BaseTupleNames
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "BaseTupleNames(get)");
            }
            if (unmodifiableBaseTupleNames == null)
            {
               // The wrapper is created once over the cached list. That list is never rebuilt, so
               // the wrapper's contents stay fixed.
               unmodifiableBaseTupleNames = new ReadOnlyCollection<string> (GetBaseTupleNamesList ());
            }
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "BaseTupleNames(get)", unmodifiableBaseTupleNames);
            }
            return unmodifiableBaseTupleNames;
         }
      }

      public IList<string> TupleNames
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "TupleNames(get)");
            }
            if (unmodifiableTupleNames == null)
            {
               IList<string> tupleNamesList = GetTupleNamesList ();
               // At top level the list is null, so no wrapper is made, null is returned, and the
               // check runs again on every call because the cache stays null.
               if (tupleNamesList != null)
               {
                  unmodifiableTupleNames = new ReadOnlyCollection<string> (tupleNamesList);
               }
            }
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "TupleNames(get)", unmodifiableTupleNames);
            }
            return unmodifiableTupleNames;
         }
      }

      /// <summary>
      /// Joins names with a leading separator before each one: ["a","b"] gives "/a/b". Null or
      /// empty input gives the empty string. The builder capacity is the total name length plus one
      /// separator per name, for example 1+1+2 = 4 here.
      /// </summary>
      private static string ConstructTupleNamesString (IList<string> tupleNames)
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "ConstructTupleNamesString", "tupleNames = " + tupleNames);
         }
         if (tupleNames == null || tupleNames.Count == 0)
         {
            // Returning the empty string for a top-level element is what makes its unique ID come
            // out as just the separator and the name, for example "/{ns}I".
            return String.Empty;
         }
         int numChars = 0;
         foreach (string tupleName in tupleNames)
         {
            numChars += tupleName.Length;
         }
         numChars += tupleNames.Count;
         StringBuilder tupleNamesString = new StringBuilder (numChars);
         foreach (string tupleName in tupleNames)
         {
            tupleNamesString.Append (TUPLE_NAME_SEPARATOR);
            tupleNamesString.Append (tupleName);
         }
         string result = tupleNamesString.ToString ();
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "ConstructTupleNamesString", result);
         }
         return result;
      }

      public string GetStringifiedBaseTupleNamesString ()
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "GetStringifiedBaseTupleNamesString");
         }
         if (baseTupleNamesString == null)
         {
            // Cached even when the result is the empty string, because only null triggers a
            // rebuild.
            baseTupleNamesString = ConstructTupleNamesString (GetBaseTupleNamesList ());
         }
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "GetStringifiedBaseTupleNamesString", baseTupleNamesString);
         }
         return baseTupleNamesString;
      }

      public string GetStringifiedTupleNamesString ()
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "GetStringifiedTupleNamesString");
         }
         if (tupleNamesString == null)
         {
            // The indexed names are joined the same way as the base names. The result forms the
            // prefix of GetUniqueIDString.
            tupleNamesString = ConstructTupleNamesString (GetTupleNamesList ());
         }
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "GetStringifiedTupleNamesString", tupleNamesString);
         }
         return tupleNamesString;
      }

      /// <summary>
      /// Public form of the joined non-indexed names. At top level it returns the empty string, not
      /// null.
      /// </summary>
      public string BaseTupleNamesString
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "BaseTupleNamesString(get)");
            }
            string baseTupleNamesString = GetStringifiedBaseTupleNamesString ();
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "BaseTupleNamesString(get)", baseTupleNamesString);
            }
            return baseTupleNamesString;
         }
      }

      /// <summary>
      /// Public form of the joined indexed names. It is empty for a top-level element.
      /// </summary>
      public string TupleNamesString
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "TupleNamesString(get)");
            }
            string tupleNamesString = GetStringifiedTupleNamesString ();
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "TupleNamesString(get)", tupleNamesString);
            }
            return tupleNamesString;
         }
      }

      /// <summary>
      /// Exposes the parent wrapper through the interface type. It is null for a top-level element.
      /// </summary>
      public DRADATIXElement ParentTuple
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "ParentTuple(get)");
            }
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "ParentTuple(get)", parent);
            }
            return parent;
         }
      }

      /// <summary>
      /// With indexes, a repeatable item with occurrence index 2 is named "{ns}I[2]". A tuple with
      /// both indexes is named "{ns}T[1][0]". A negative index is left out, so elements that cannot
      /// repeat show no brackets.
      /// </summary>
      private string GetNameString (bool withIndexes)
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "GetNameString", "withIndexes = " + withIndexes);
         }
         string nameString;
         if (withIndexes)
         {
            if (isTuple)
            {
               // Only tuples can show the second index; items ignore tupleContentOccurrenceIndex
               // completely. A tuple with -1 for both indexes gets no brackets at all.
               if (occurrenceIndex < 0 && tupleContentOccurrenceIndex < 0)
               {
                  nameString = qualifiedName;
               }
               else
               {
                  if (tupleContentOccurrenceIndex < 0)
                  {
                     // For example, the first occurrence of a repeatable tuple, with index 0 and
                     // no content index, becomes "{ns}T[0]".
                     nameString = qualifiedName + "[" + occurrenceIndex + "]";
                  }
                  else
                  {
                     nameString = qualifiedName + "[" + occurrenceIndex + "][" + tupleContentOccurrenceIndex + "]";
                  }
               }
            }
            else
            {
               if (occurrenceIndex < 0)
               {
                  nameString = qualifiedName;
               }
               else
               {
                  nameString = qualifiedName + "[" + occurrenceIndex + "]";
               }
            }
         }
         else
         {
            nameString = qualifiedName;
         }
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "GetNameString", nameString);
         }
         return nameString;
      }

      /// <summary>
      /// The unique ID without indexes, shared by all occurrences of the element. For a top-level
      /// element it is "/{ns}I"; inside tuple T it is "/{ns}T/{ns}I". It is used in period-type
      /// error messages.
      /// </summary>
      public string GetBaseUniqueIDString ()
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "GetBaseUniqueIDString");
         }
         if (baseUniqueID == null)
         {
            baseUniqueID = GetStringifiedBaseTupleNamesString () + TUPLE_NAME_SEPARATOR + GetNameString (false);
         }
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "GetBaseUniqueIDString", baseUniqueID);
         }
         return baseUniqueID;
      }

      /// <summary>
      /// The unique ID including occurrence indexes, for example "/{ns}T[1]/{ns}I". It is used as
      /// the tuple context map key and in error messages. It is cached, so indexes must not change
      /// after the first call.
      /// </summary>
      public string GetUniqueIDString ()
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "GetUniqueIDString");
         }
         if (uniqueID == null)
         {
            uniqueID = GetStringifiedTupleNamesString () + TUPLE_NAME_SEPARATOR + GetNameString (true);
         }
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "GetUniqueIDString", uniqueID);
         }
         return uniqueID;
      }

      public string BaseUniqueID
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "BaseUniqueID(get)");
            }
            // The first read, through this property or through GetBaseUniqueIDString, fixes the
            // value for the lifetime of the wrapper.
            string baseUniqueID = GetBaseUniqueIDString ();
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "BaseUniqueID(get)", baseUniqueID);
            }
            return baseUniqueID;
         }
      }

      public string UniqueID
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "UniqueID(get)");
            }
            // Returns the same cached string used as the tuple context map key, so a caller can
            // match it against that map.
            string uniqueID = GetUniqueIDString ();
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "UniqueID(get)", uniqueID);
            }
            return uniqueID;
         }
      }

      public DRADATIXUnit Unit
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "Unit(get)");
            }
            // Only numeric declarations pass. The returned value is the cache, which is null until
            // the Unit setter or the monetary default supplies one.
            bool isNumericItemType = elementDecl.NumericItemDecl;
            if (!isNumericItemType)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Unit(get)", "ERROR_NUMERIC_ITEM_ONLY_OPERATION", "Unit(get)", type,
                                           GetUniqueIDString ());
            }
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "Unit(get)", unit);
            }
            return unit;
         }
         // Checks run in this order: instance present, numeric type, non-null value, same owning
         // instance. Only then are the item and the cache updated together.
         set
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "Unit(set)", "unit = " + value);
            }
            Instance instance = documentImpl.GetInstance ();
            if (instance == null)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Unit(set)", "ERROR_ILLEGAL_STATE");
            }
            bool isNumericItemType = elementDecl.NumericItemDecl;
            if (!isNumericItemType)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Unit(set)", "ERROR_NUMERIC_ITEM_ONLY_OPERATION", "Unit(set)", type,
                                           GetUniqueIDString ());
            }
            if (value == null)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Unit(set)", "ERROR_ILLEGAL_ARGUMENT", "Unit(set)", "unit", null);
            }
            // The unit is unwrapped through its DRADATIXUnitImpl form, and its owner instance must
            // be this document's instance, so a unit created for another document is refused.
            if (documentImpl.GetInstance () != ((DRADATIXUnitImpl) value).GetUnit ().OwnerInstance)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Unit(set)", "ERROR_ILLEGAL_UNIT", GetUniqueIDString ());
            }
            // The item is written before the cache, so if the library rejects the unit, the cached
            // value is not changed.
            var numericItem = (NumericItem) item;
            numericItem.Unit = ((DRADATIXUnitImpl) value).GetUnit ();
            unit = value;
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "Unit(set)");
            }
         }
      }

      public string Value
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "Value(get)");
            }
            if (isTuple)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Value(get)", "ERROR_INVALID_OPERATION_ON_TUPLE", "Value(get)",
                                           GetUniqueIDString ());
            }
            // SpecifiedValue holds what was set, so an item without a value yields null. The tuple
            // propagation passes use that null to decide which items count as having a value.
            string value = item.SpecifiedValue;
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "Value(get)", value);
            }
            return value;
         }
         // Order matters. The value is stored first (an invalid value is rejected here), then the
         // default unit, tuple context and decimals/precision are filled in, and finally the
         // element is inserted into the document. Insertion happens only after the element is
         // complete.
         set
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "Value(set)", "value = " + value);
            }
            if (documentImpl.GetInstance () == null)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Value(set)", "ERROR_ILLEGAL_STATE");
            }
            if (isTuple)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Value(set)", "ERROR_INVALID_OPERATION_ON_TUPLE", "Value(set)",
                                           GetUniqueIDString ());
            }
            // Null is refused here. ClearValue and ResetElement are the ways to remove a value.
            if (value == null)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Value(set)", "ERROR_ILLEGAL_ARGUMENT", "Value(set)", "value", null);
            }
            try
            {
               // A value the library rejects raises an XBRLDataException, which becomes an
               // invalid-value error that names the value, the type and the unique ID. None of the
               // steps after this run in that case.
               item.SpecifiedValue = value;
            }
            catch (XBRLDataException)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Value(set)", "ERROR_INVALID_ITEM_VALUE", value, type,
                                           GetUniqueIDString ());
            }
            catch (InvalidOperationException e)
            {
               // A library state error is passed on as the original exception, wrapped in an
               // illegal-state error.
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Value(set)", "ERROR_ILLEGAL_STATE", null, e);
            }
            if (elementDecl.MonetaryItemDecl)
            {
               // Only monetary declarations receive the document's default unit. Other numeric
               // items keep whatever unit was set explicitly.
               ApplyDefaultMonetaryUnitIfNoUnit ();
            }
            if (documentImpl.IsAutoTupleElementContextsEnabled ())
            {
               // Runs before the decimals default and before insertion. A period clash with the
               // tuple's context raises an error while the value is already stored on the item but
               // before the element enters the document.
               ApplyDefaultTupleElementsContextIfNoContext ();
            }
            // Fraction items take neither decimals nor precision, so no default is applied to
            // them.
            if (IsNumericType && !IsFractionNumericType)
            {
               ApplyDefaultDecimalsOrPrecisionIfNoDecimalsOrPrecision ();
            }
            // Placement is skipped if the element is already in the document, so setting a new
            // value on a placed item changes nothing about its position.
            AddToParent ();
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "Value(set)");
            }
         }
      }

      public bool IsInTuple
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "IsInTuple");
            }
            // True exactly when a parent wrapper exists, which means the element was created as a
            // child of a tuple.
            bool result = parent != null;
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "IsInTuple", result);
            }
            return result;
         }
      }

      /// <summary>
      /// This flag and the type flags that follow read the declaration on every call; none of them
      /// is cached.
      /// </summary>
      public bool IsNumericType
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "IsNumericType");
            }
            bool result = elementDecl.NumericItemDecl;
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "IsNumericType", result);
            }
            return result;
         }
      }

      public bool IsFractionNumericType
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "IsFractionNumericType");
            }
            // The value setters use this flag to skip the decimals or precision default, and the
            // numerator and denominator members require it.
            bool result = elementDecl.FractionItemDecl;
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "IsFractionNumericType", result);
            }
            return result;
         }
      }

      public bool IsMonetaryType
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "IsMonetaryType");
            }
            // The value, numeric value and nil setters use this flag to decide whether the default
            // monetary unit applies.
            bool result = elementDecl.MonetaryItemDecl;
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "IsMonetaryType", result);
            }
            return result;
         }
      }

      public bool IsSharesType
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "IsSharesType");
            }
            bool result = elementDecl.SharesItemDecl;
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "IsSharesType", result);
            }
            return result;
         }
      }

      public bool IsPureType
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "IsPureType");
            }
            bool result = elementDecl.PureItemDecl;
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "IsPureType", result);
            }
            return result;
         }
      }

      /// <summary>
      /// Reads the enumeration facets of the element's simple type once and caches them. If there
      /// are no facets, the list stays null, so the schema is consulted again on the next call.
      /// Tuples and complex types are never enumerated.
      /// </summary>
      private bool IsEnumeratedTypeItem ()
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "IsEnumeratedTypeItem");
         }
         bool result;
         if (isTuple)
         {
            result = false;
         }
         else if (enumeratedTypeItemValues != null)
         {
            result = true;
         }
         else
         {
            Instance instance = documentImpl.GetInstance ();
            if (instance == null)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "IsEnumeratedTypeItem", "ERROR_ILLEGAL_STATE");
            }
            TaxonomySet taxonomySet = instance.TaxonomySet;
            // The type's namespace selects the schema, and its local name selects the content
            // type. A complex type takes the false branch below.
            XMLSchema xmlSchema = taxonomySet.getXMLSchema (elementDecl.TypeNamespaceURI);
            ContentType type = xmlSchema.getContentTypeByName (elementDecl.TypeLocalName);
            if (type.getContentType () == ContentTypeType.SIMPLE)
            {
               FacetList facets = ((SimpleContent) type).Facets;
               // The facets are walked in order, and only enumeration facets are collected; facets
               // of any other kind are skipped. For example, a pattern facet followed by
               // enumerations A and B gives [A, B] and true.
               for (int i = 0; i < facets.size (); i++)
               {
                  Facet facet = facets.get (i);
                  if (facet.FacetType == FacetType.ENUMERATION)
                  {
                     // The list is created only when the first enumeration facet is found, so that
                     // null can keep meaning "none found".
                     if (enumeratedTypeItemValues == null)
                     {
                        enumeratedTypeItemValues = new List<string> ();
                     }
                     enumeratedTypeItemValues.Add (facet.Value);
                  }
               }
               // True only if at least one enumeration facet was found.
               result = enumeratedTypeItemValues != null;
            }
            else
            {
               result = false;
            }
         }
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "IsEnumeratedTypeItem", result);
         }
         return result;
      }

      public bool IsEnumeratedType
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "IsEnumeratedType");
            }
            // The work is delegated to IsEnumeratedTypeItem, so a successful first call also loads
            // the values that EnumeratedValues later wraps.
            bool result = IsEnumeratedTypeItem ();

            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "IsEnumeratedType", result);
            }
            return result;
         }
      }

      /// <summary>
      /// Returns null for elements that are not enumerated types.
      /// </summary>
      public IList<string> EnumeratedValues
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "EnumeratedValues(get)");
            }
            // The check runs first so the facet list is loaded before it is wrapped. When the
            // check is false, the wrapper stays null and null is returned.
            if (IsEnumeratedTypeItem () && unmodifiableEnumeratedValues == null)
            {
               unmodifiableEnumeratedValues = new ReadOnlyCollection<string> (enumeratedTypeItemValues);
            }
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "EnumeratedValues(get)", unmodifiableEnumeratedValues);
            }
            return unmodifiableEnumeratedValues;
         }
      }

      /// <summary>
      /// Walks the tuple and every occurrence of each child, recursing into nested tuples. It gives
      /// the context only to items that have a value, or are nillable and nil, and that have no
      /// context yet. Items with a context are left as they are.
      /// </summary>
      private void SetTupleElementsContextIfHaveValueButNoContext (DRADATIXElement tuple, DRADATIXContext context,
                                                                   TupleContextInfo tupleContextInfo)
      {
         // Reads the live child list of the given tuple. A null list means the tuple has no
         // children, and nothing happens.
         IList<DRADATIXElement> tupleElements = ((DRADATIXElementImpl) tuple).TupleElements;
         if (tupleElements != null)
         {
            foreach (DRADATIXElement element in tupleElements)
            {
               // Only first occurrences are in the child list. Later occurrences are reached
               // through the first occurrence's own list, which starts with the first occurrence
               // itself.
               IList<DRADATIXElement> elementOccurrences = ((DRADATIXElementImpl) element).GetElementOccurrences ();
               // The do/while runs at least once. When the child was never repeated (null
               // occurrence list), the child itself is the single entry.
               int i = 0;
               int numOccurrences;
               DRADATIXElement eachElement;
               if (elementOccurrences != null)
               {
                  numOccurrences = elementOccurrences.Count;
                  eachElement = elementOccurrences[0];
               }
               else
               {
                  numOccurrences = 1;
                  eachElement = element;
               }
               do
               {
                  if (i > 0)
                  {
                     // Entry 0 was loaded before the loop. For three occurrences, i runs 0, 1, 2,
                     // and only passes 1 and 2 fetch from the list.
                     eachElement = elementOccurrences[i];
                  }
                  if (eachElement.IsTuple)
                  {
                     // A nested tuple occurrence is walked with the same record, so the
                     // first-context bookkeeping covers the whole top-level tuple.
                     SetTupleElementsContextIfHaveValueButNoContext (eachElement, context, tupleContextInfo);
                  }
                  else if (eachElement.Value != null || eachElement.IsNillable && eachElement.IsNil)
                  {
                     if (eachElement.Context == null)
                     {
                        DRADATIXElementImpl eachElementImpl = (DRADATIXElementImpl) eachElement;
                        // The context is set directly instead of going through the Context setter,
                        // so that setter's single-context and first-context rules do not re-run
                        // for each item. The record is updated just below instead.
                        eachElementImpl.SetElementContext (context, true);
                        // Keeps the tuple's first-context record consistent. The first item
                        // touched becomes the first, and any further item sets the more-than-one
                        // flag.
                        if (tupleContextInfo != null)
                        {
                           DRADATIXContext firstContext = tupleContextInfo.getFirstContextSet ();
                           if (firstContext == null)
                           {
                              tupleContextInfo.setFirstContextSet (context);
                              tupleContextInfo.setFirstElementContextSet (eachElementImpl);
                           }
                           else
                           {
                              tupleContextInfo.setContextSetOnMoreThanOneItem (true);
                           }
                        }
                     }
                  }
                  i++;
               } while (i < numOccurrences);
            }
         }
      }

      /// <summary>
      /// Moves every item that already has a context onto the new context, recursing into nested
      /// tuples. Items without a context are left without one.
      /// </summary>
      private void SetTupleElementsContextIfHaveContext (DRADATIXElement tuple, DRADATIXContext context,
                                                         TupleContextInfo tupleContextInfo)
      {
         IList<DRADATIXElement> tupleElements = ((DRADATIXElementImpl) tuple).TupleElements;
         if (tupleElements != null)
         {
            foreach (DRADATIXElement element in tupleElements)
            {
               IList<DRADATIXElement> elementOccurrences = ((DRADATIXElementImpl) element).GetElementOccurrences ();
               int i = 0;
               int numOccurrences;
               DRADATIXElement eachElement;
               if (elementOccurrences != null)
               {
                  numOccurrences = elementOccurrences.Count;
                  eachElement = elementOccurrences[0];
               }
               else
               {
                  numOccurrences = 1;
                  eachElement = element;
               }
               do
               {
                  if (i > 0)
                  {
                     eachElement = elementOccurrences[i];
                  }
                  if (eachElement.IsTuple)
                  {
                     SetTupleElementsContextIfHaveContext (eachElement, context, tupleContextInfo);
                  }
                  else if (eachElement.Context != null)
                  {
                     DRADATIXElementImpl eachElementImpl = (DRADATIXElementImpl) eachElement;
                     eachElementImpl.SetElementContext (context, true);
                     if (tupleContextInfo != null)
                     {
                        DRADATIXContext firstContext = tupleContextInfo.getFirstContextSet ();
                        DRADATIXElement firstElementContext = tupleContextInfo.getFirstElementContextSet ();
                        // For example, if A was recorded first with C1 and B also holds C1, moving
                        // both to C2 updates the record to C2 when A is reached and sets the
                        // more-than-one flag when B is reached.
                        if (firstContext == null)
                        {
                           tupleContextInfo.setFirstContextSet (context);
                           tupleContextInfo.setFirstElementContextSet (eachElementImpl);
                        }
                        else if (ReferenceEquals (firstElementContext, eachElement))
                        {
                           // The recorded first item keeps its first place and only its context
                           // changes, so this step does not count as a second item.
                           tupleContextInfo.setFirstContextSet (context);
                        }
                        else
                        {
                           tupleContextInfo.setContextSetOnMoreThanOneItem (true);
                        }
                     }
                  }
                  i++;
               } while (i < numOccurrences);
            }
         }
      }

      /// <summary>
      /// Dry run of SetTupleElementsContextIfHaveValueButNoContext. Returns the first item whose
      /// period type clashes with the context, or null if all fit, so callers can reject before
      /// changing anything.
      /// </summary>
      private DRADATIXElement ValidateSetTupleElementsContextIfHaveValueButNoContext (DRADATIXElement tuple, DRADATIXContext context)
      {
         IList<DRADATIXElement> tupleElements = ((DRADATIXElementImpl) tuple).TupleElements;
         if (tupleElements != null)
         {
            foreach (DRADATIXElement element in tupleElements)
            {
               IList<DRADATIXElement> elementOccurrences = ((DRADATIXElementImpl) element).GetElementOccurrences ();
               int i = 0;
               int numOccurrences;
               DRADATIXElement eachElement;
               if (elementOccurrences != null)
               {
                  numOccurrences = elementOccurrences.Count;
                  eachElement = elementOccurrences[0];
               }
               else
               {
                  numOccurrences = 1;
                  eachElement = element;
               }
               do
               {
                  if (i > 0)
                  {
                     eachElement = elementOccurrences[i];
                  }
                  if (eachElement.IsTuple)
                  {
                     // A clash found deep in a nested tuple stops the whole walk and is returned
                     // upward unchanged.
                     DRADATIXElement invalidSetElem = ValidateSetTupleElementsContextIfHaveValueButNoContext (eachElement, context);
                     if (invalidSetElem != null)
                     {
                        return invalidSetElem;
                     }
                  }
                  else if (eachElement.Value != null || eachElement.IsNillable && eachElement.IsNil)
                  {
                     // Items that already have a context are not checked, because the matching set
                     // pass leaves them untouched.
                     if (eachElement.Context == null)
                     {
                        DRADATIXElementImpl eachElementImpl = (DRADATIXElementImpl) eachElement;
                        string eachElementPeriodType = eachElementImpl.elementDecl.PeriodType;
                        DRADATIXPeriod_PeriodType contextPeriodType = context.Period.PeriodType;
                        // For example, an instant item that meets a duration or a forever context
                        // is returned. A duration item is accepted with a duration or a forever
                        // context.
                        if (eachElementPeriodType.Equals (ElementDecl_Fields.PERIOD_TYPE_DURATION) &&
                            contextPeriodType == DRADATIXPeriod_PeriodType.INSTANT ||
                            eachElementPeriodType.Equals (ElementDecl_Fields.PERIOD_TYPE_INSTANT) &&
                            (contextPeriodType == DRADATIXPeriod_PeriodType.DURATION ||
                             contextPeriodType == DRADATIXPeriod_PeriodType.FOREVER))
                        {
                           return eachElement;
                        }
                     }
                  }
                  i++;
               } while (i < numOccurrences);
            }
         }
         // Null means every item the set pass would touch fits the context's period type.
         return null;
      }

      /// <summary>
      /// Dry run of SetTupleElementsContextIfHaveContext, with the same period rule and the same
      /// first-clash result.
      /// </summary>
      private DRADATIXElement ValidateSetTupleElementsContextIfHaveContext (DRADATIXElement tuple, DRADATIXContext context)
      {
         IList<DRADATIXElement> tupleElements = ((DRADATIXElementImpl) tuple).TupleElements;
         if (tupleElements != null)
         {
            foreach (DRADATIXElement element in tupleElements)
            {
               IList<DRADATIXElement> elementOccurrences = ((DRADATIXElementImpl) element).GetElementOccurrences ();
               int i = 0;
               int numOccurrences;
               DRADATIXElement eachElement;
               if (elementOccurrences != null)
               {
                  numOccurrences = elementOccurrences.Count;
                  eachElement = elementOccurrences[0];
               }
               else
               {
                  numOccurrences = 1;
                  eachElement = element;
               }
               do
               {
                  if (i > 0)
                  {
                     eachElement = elementOccurrences[i];
                  }
                  if (eachElement.IsTuple)
                  {
                     DRADATIXElement invalidSetElem = ValidateSetTupleElementsContextIfHaveContext (eachElement, context);
                     if (invalidSetElem != null)
                     {
                        return invalidSetElem;
                     }
                  }
                  else if (eachElement.Context != null)
                  {
                     DRADATIXElementImpl eachElementImpl = (DRADATIXElementImpl) eachElement;
                     string eachElementPeriodType = eachElementImpl.elementDecl.PeriodType;
                     DRADATIXPeriod_PeriodType contextPeriodType = context.Period.PeriodType;
                     if (eachElementPeriodType.Equals (ElementDecl_Fields.PERIOD_TYPE_DURATION) &&
                         contextPeriodType == DRADATIXPeriod_PeriodType.INSTANT ||
                         eachElementPeriodType.Equals (ElementDecl_Fields.PERIOD_TYPE_INSTANT) &&
                         (contextPeriodType == DRADATIXPeriod_PeriodType.DURATION ||
                          contextPeriodType == DRADATIXPeriod_PeriodType.FOREVER))
                     {
                        return eachElement;
                     }
                  }
                  i++;
               } while (i < numOccurrences);
            }
         }
         // Null means the move can go ahead for every item in the subtree.
         return null;
      }

      /// <summary>
      /// Called after a value or nil is set. An item in a tuple with no context receives the
      /// tuple's fixed context or, failing that, the first context used in the tuple. A period
      /// clash is raised as an error, not skipped.
      /// </summary>
      private void ApplyDefaultTupleElementsContextIfNoContext ()
      {
         string methodName = "ApplyDefaultTupleElementsContextIfNoContext";
         bool isDebugEnabled = logger.IsDebugEnabled;
         if (isDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, methodName);
         }
         // An item that already has a context is left alone, so this default never overrides a
         // context set directly.
         if (context == null)
         {
            DRADATIXElementImpl topLevelTuplePrnt = GetTopLevelParentTupleElement ();
            if (topLevelTuplePrnt != null)
            {
               string topLevelTupleUniqueID = topLevelTuplePrnt.GetUniqueIDString ();
               IDictionary<string, TupleContextInfo> tupleContextInfoMap = documentImpl.GetTupleContextInfoMap ();
               TupleContextInfo tupleContextInfo = tupleContextInfoMap[topLevelTupleUniqueID];
               // Without a record there is neither a fixed tuple context nor a first context to
               // copy, so nothing is applied.
               if (tupleContextInfo != null)
               {
                  DRADATIXContext firstContext = tupleContextInfo.getFirstContextSet ();
                  DRADATIXContext tupleContext = tupleContextInfo.getContextForTupleItems ();
                  // The fixed tuple context takes priority over the first context recorded in the
                  // tuple.
                  DRADATIXContext contextToUse = tupleContext != null ? tupleContext : firstContext;
                  if (contextToUse != null)
                  {
                     string elementPeriodType = elementDecl.PeriodType;
                     DRADATIXPeriod_PeriodType contextPeriodType = contextToUse.Period.PeriodType;
                     if (elementPeriodType.Equals (ElementDecl_Fields.PERIOD_TYPE_DURATION) && contextPeriodType == DRADATIXPeriod_PeriodType.INSTANT ||
                         elementPeriodType.Equals (ElementDecl_Fields.PERIOD_TYPE_INSTANT) &&
                         (contextPeriodType == DRADATIXPeriod_PeriodType.DURATION ||
                          contextPeriodType == DRADATIXPeriod_PeriodType.FOREVER))
                     {
                        // Unlike the propagation passes, this check raises the error for this item
                        // itself. It is called from the value and nil setters, so the item's value
                        // or nil is already set when the error is raised.
                        ResourceHandler.ThrowError (logger, CLASS_NAME, methodName, "ERROR_UNMATCHED_ITEM_AND_CONTEXT_PERIOD_TYPE",
                                                    elementPeriodType, contextPeriodType.ToString (), GetBaseUniqueIDString ());
                     }
                     SetElementContext (contextToUse, true);
                     // For example, with a fixed context F and no first context recorded, this
                     // item gets F and becomes the recorded first. With a first context C already
                     // recorded, it gets F if F is set and C otherwise, and the more-than-one flag
                     // is set.
                     if (firstContext != null)
                     {
                        tupleContextInfo.setContextSetOnMoreThanOneItem (true);
                     }
                     else
                     {
                        tupleContextInfo.setFirstContextSet (contextToUse);
                        tupleContextInfo.setFirstElementContextSet (this);
                     }
                  }
               }
            }
         }
         if (isDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, methodName);
         }
      }

      public string Name
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "Name(get)");
            }
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "Name(get)", name);
            }
            return name;
         }
      }

      public string QualifiedName
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "QualifiedName(get)");
            }
            string qualifiedName = GetQualifiedNameString ();
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "QualifiedName(get)", qualifiedName);
            }
            return qualifiedName;
         }
      }

      public string Id
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "Id(get)");
            }
            // This is the declaration's id attribute, which has no relation to UniqueID and does
            // not change between occurrences.
            string id = elementDecl.Id;
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "Id(get)", id);
            }
            return id;
         }
      }

      public string Type
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "Type(get)");
            }
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "Type(get)", type);
            }
            // The type's local name only, without namespace, the same text the error messages
            // report.
            return type;
         }
      }

      public DRADATIXElement_PeriodType PeriodType
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "PeriodType(get)");
            }
            if (isTuple)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "PeriodType(get)", "ERROR_INVALID_OPERATION_ON_TUPLE", "PeriodType(get)",
                                           GetUniqueIDString ());
            }
            // A tuple is refused before the declaration's period type is read.
            string elementDeclPeriodType = elementDecl.PeriodType;
            // Any period type other than duration reports as INSTANT.
            DRADATIXElement_PeriodType periodType = DRADATIXElement_PeriodType.INSTANT;
            if (elementDeclPeriodType.Equals (ElementDecl_Fields.PERIOD_TYPE_INSTANT))
            {
               periodType = DRADATIXElement_PeriodType.INSTANT;
            }
            else if (elementDeclPeriodType.Equals (ElementDecl_Fields.PERIOD_TYPE_DURATION))
            {
               periodType = DRADATIXElement_PeriodType.DURATION;
            }
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "PeriodType(get)", periodType);
            }
            return periodType;
         }
      }

      public string DefaultLabel
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "DefaultLabel(get)");
            }
            // Not cached, unlike Labels, so each call queries the declaration again.
            string defaultLabel = null;
            // Only the English standard label is looked up. The result is null when none exists.
            Label label = elementDecl.getStandardLabel ("en");
            if (label != null)
            {
               defaultLabel = label.LabelElementsAsString;
            }
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "DefaultLabel(get)", defaultLabel);
            }
            return defaultLabel;
         }
      }

      /// <summary>
      /// Collects the text of every label linked to the element, in the order the label link
      /// returns them. The list is cached, so later taxonomy changes are not seen.
      /// </summary>
      public IList<string> Labels
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "Labels(get)");
            }
            if (labels == null)
            {
               labels = new List<string> ();
               Instance instance = documentImpl.GetInstance ();
               if (instance == null)
               {
                  ResourceHandler.ThrowError (logger, CLASS_NAME, "Labels(get)", "ERROR_ILLEGAL_STATE");
               }
               TaxonomySet taxonomySet = instance.TaxonomySet;
               LabelLink labelLink = taxonomySet.LabelLink;
               LinkModelList linkModelList = labelLink.getResourceModels (elementDecl, ResourceLink_Fields.FILTER_RESOLVING_AND_ORDERING, null, null);
               for (int i = 0; i < linkModelList.size (); i++)
               {
                  ResourceLinkModel linkModel = (ResourceLinkModel) linkModelList.get (i);
                  Label label = (Label) linkModel.Resource;
                  // Only the label text is kept. The role and language of each label are dropped,
                  // so the same text under two roles appears as two entries.
                  labels.Add (label.LabelElementsAsString);
               }
               // The wrapper is created together with the list, so both are set before the first
               // read returns.
               unmodifiableLabels = new ReadOnlyCollection<string> (labels);
            }
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "Labels(get)", unmodifiableLabels);
            }
            return unmodifiableLabels;
         }
      }

      public string GetLabelByRole (string role)
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "GetLabelByRole", "role = " + role);
         }
         string labelForRole = null;
         // Like DefaultLabel, the lookup uses English only, is not cached, and yields null when no
         // label exists for the role.
         Label label = elementDecl.getLabel (role, "en");
         if (label != null)
         {
            labelForRole = label.LabelElementsAsString;
         }
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "GetLabelByRole", labelForRole);
         }
         return labelForRole;
      }

      /// <summary>
      /// Keys are the last segment of each label role after the final "/", for example
      /// ".../role/terseLabel" gives "terseLabel". If two labels share that segment, the later one
      /// overwrites the earlier. The first link entry provides the role.
      /// </summary>
      public IDictionary<string, string> LabelByRoleMap
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "LabelByRoleMap(get)");
            }
            if (unmodifiableLabelForRoleMap == null)
            {
               // Entries come out in the order the label link returned the labels.
               IDictionary<string, string> labelForRoleMap = new LinkedDictionary<string, string> ();
               Instance instance = documentImpl.GetInstance ();
               if (instance == null)
               {
                  ResourceHandler.ThrowError (logger, CLASS_NAME, "LabelByRoleMap(get)", "ERROR_ILLEGAL_STATE");
               }
               TaxonomySet taxonomySet = instance.TaxonomySet;
               LabelLink labelLink = taxonomySet.LabelLink;
               LinkModelList linkModelList = labelLink.getResourceModels (elementDecl, ResourceLink_Fields.FILTER_RESOLVING_AND_ORDERING, null, null);
               for (int i = 0; i < linkModelList.size (); i++)
               {
                  ResourceLinkModel linkModel = (ResourceLinkModel) linkModelList.get (i);
                  Label label = (Label) linkModel.Resource;
                  ResourceLink link = linkModel.ResourceLink;
                  LinkInformationList linkInfoList = link.getLinkInformationList (elementDecl, label);
                  Locator destLocator = linkInfoList.get (0).DestLocator;
                  string labelRole = destLocator.Role;
                  // If the role contains no "/", LastIndexOf returns -1, so the substring starts
                  // at 0 and the whole role becomes the key.
                  labelRole = labelRole.Substring (labelRole.LastIndexOf ("/") + 1);
                  string labelText = label.LabelElementsAsString;
                  labelForRoleMap[labelRole] = labelText;
               }
               unmodifiableLabelForRoleMap = new ReadOnlyDictionary<string, string> (labelForRoleMap);
            }
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "LabelByRoleMap(get)", unmodifiableLabelForRoleMap);
            }
            return unmodifiableLabelForRoleMap;
         }
      }

      /// <summary>
      /// Maps the declaration's balance constants to "credit" or "debit". Any other non-null value
      /// is returned unchanged.
      /// </summary>
      public string Balance
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "Balance(get)");
            }
            // A declaration without a balance yields null, which is returned as is.
            string balance = elementDecl.Balance;
            if (balance != null)
            {
               if (balance.Equals (ElementDecl_Fields.BALANCE_CREDIT))
               {
                  balance = "credit";
               }
               else if (balance.Equals (ElementDecl_Fields.BALANCE_DEBIT))
               {
                  balance = "debit";
               }
            }
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "Balance(get)", balance);
            }
            return balance;
         }
      }

      public bool IsNillable
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "IsNillable");
            }
            // ResetElement and the tuple propagation passes test this flag before they treat nil
            // as a set state.
            bool nillable = elementDecl.Nillable;
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "IsNillable", nillable);
            }
            return nillable;
         }
      }

      public bool IsTuple
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "IsTuple");
            }
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "IsTuple", isTuple);
            }
            // Returns the flag copied in the constructor; it does not change for the life of the
            // wrapper.
            return isTuple;
         }
      }

      /// <summary>
      /// A null name is rejected. The cached attribute list is dropped afterwards so the next read
      /// rebuilds it from the instance element.
      /// </summary>
      public void SetUserDefinedAttribute (string namespaceURI, string name, string value)
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "SetUserDefinedAttribute", "namespaceURI = " + namespaceURI,
                                         "name = " + name, "value = " + value);
         }
         // Only the name is checked here. The namespace URI and the value are passed to the
         // attribute list as given, even when null.
         if (name == null)
         {
            ResourceHandler.ThrowError (logger, CLASS_NAME, "SetUserDefinedAttribute", "ERROR_ILLEGAL_ARGUMENT", "SetUserDefinedAttribute",
                                        "name", null);
         }
         try
         {
            // An XBRLDataException becomes an attribute-setting error that names the namespace,
            // name and value. An ArgumentException becomes an argument error that carries the
            // value and the original exception.
            element.UserAttrs.setAttribute (namespaceURI, name, value);
         }
         catch (XBRLDataException)
         {
            ResourceHandler.ThrowError (logger, CLASS_NAME, "SetUserDefinedAttribute", "ERROR_INVALID_ATTRIBUTE_SETTING", namespaceURI,
                                        name, value);
         }
         catch (ArgumentException e)
         {
            ResourceHandler.ThrowError (logger, CLASS_NAME, "SetUserDefinedAttribute", "ERROR_ILLEGAL_ARGUMENT",
                                        new object[] {"SetUserDefinedAttribute", "value", value}, e);
         }
         userDefinedAttributes = null;
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "SetUserDefinedAttribute");
         }
      }

      /// <summary>
      /// Built from the instance element's attributes on first read and cached until
      /// SetUserDefinedAttribute or ResetElement clears it.
      /// </summary>
      public IList<DRADATIXUserDefinedAttribute> UserDefinedAttributes
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "UserDefinedAttributes(get)");
            }
            if (userDefinedAttributes == null)
            {
               UserAttrList userAttrs = element.UserAttrs;
               // The list starts with a capacity equal to the attribute count. Each wrapper takes
               // the namespace URI, local name and value found at the same index.
               IList<DRADATIXUserDefinedAttribute> udas = new List<DRADATIXUserDefinedAttribute> (userAttrs.Length);
               for (int i = 0; i < userAttrs.Length; i++)
               {
                  udas.Add (new DRADATIXUserDefinedAttributeImpl (userAttrs.getNamespaceURI (i), userAttrs.getLocalName (i),
                                                             userAttrs.getValue (i)));
               }
               userDefinedAttributes = new ReadOnlyCollection<DRADATIXUserDefinedAttribute> (udas);
            }
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "UserDefinedAttributes(get)", userDefinedAttributes);
            }
            return userDefinedAttributes;
         }
      }

      public string GetUserDefinedAttributeValue (string namespaceURI, string name)
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "GetUserDefinedAttributeValue", "namespaceURI = " + namespaceURI,
                                         "name = " + name);
         }
         // Reads straight from the instance element, not from the cached list, so it also sees
         // attributes added after the cache was built.
         string value = element.UserAttrs.getValue (namespaceURI, name);
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "GetUserDefinedAttributeValue", value);
         }
         return value;
      }

      public Tuple GetTupleInstance ()
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "GetTupleInstance");
         }
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "GetTupleInstance", tuple);
         }
         // Null for items. Child wrappers call this on their parent to insert themselves into the
         // parent tuple and to remove themselves from it.
         return tuple;
      }


      /// <summary>
      /// Clears only the value of an item. On a tuple it does nothing.
      /// </summary>
      public void ClearValue ()
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "ClearValue");
         }
         if (!isTuple)
         {
            // Only the value is dropped. Context, unit, nil, attributes and placement in the
            // document remain, unlike ResetElement.
            item.SpecifiedValue = null;
         }
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "ClearValue");
         }
      }

      /// <summary>
      /// For an item, clears the value of every occurrence, or of this element alone if it was
      /// never repeated. For a tuple, clears the direct item children. Child tuples are not cleared
      /// through this call, because ClearValue does nothing on tuples. Later occurrences are then
      /// cleared recursively.
      /// </summary>
      public void ClearValues ()
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "ClearValues");
         }
         if (!isTuple)
         {
            // Without an occurrence list, only this element is cleared. With one, the loop clears
            // every occurrence, this element included, since it sits at index 0.
            if (occurrences == null)
            {
               ClearValue ();
            }
            else
            {
               foreach (DRADATIXElement element in occurrences)
               {
                  DRADATIXElementImpl elementImpl = (DRADATIXElementImpl) element;
                  elementImpl.ClearValue ();
               }
            }
         }
         else
         {
            if (tupleElements != null)
            {
               // ClearValue is called on first occurrences only. Later occurrences of each child
               // item are not reached from here.
               foreach (DRADATIXElement tupleField in tupleElements)
               {
                  DRADATIXElementImpl fieldImpl = (DRADATIXElementImpl) tupleField;
                  fieldImpl.ClearValue ();
               }
            }
            if (occurrences != null && occurrences.Count > 1)
            {
               // Index 0 of the occurrence list is this object, so it is skipped to avoid
               // recursing into itself.
               IEnumerator<DRADATIXElement> enumerator = occurrences.GetEnumerator ();
               enumerator.MoveNext ();
               while (enumerator.MoveNext ())
               {
                  DRADATIXElementImpl element = (DRADATIXElementImpl) enumerator.Current;
                  element.ClearValues ();
               }
            }
            if (tupleContentOccurrences != null && tupleContentOccurrences.Count > 1)
            {
               IEnumerator<DRADATIXElement> enumerator = tupleContentOccurrences.GetEnumerator ();
               enumerator.MoveNext ();
               while (enumerator.MoveNext ())
               {
                  DRADATIXElementImpl element = (DRADATIXElementImpl) enumerator.Current;
                  // Each further content occurrence clears its own children and occurrences in
                  // turn.
                  element.ClearValues ();
               }
            }
         }
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "ClearValues");
         }
      }

      private IList<DRADATIXElement> CreateTupleElementsList ()
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "CreateTupleElementsList");
         }
         IList<DRADATIXElement> tupleElements = new List<DRADATIXElement> ();
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "CreateTupleElementsList", tupleElements);
         }
         return tupleElements;
      }

      private IDictionary<string, DRADATIXElement> CreateTupleElementsMap ()
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "CreateTupleElementsMap");
         }
         // Assigns the field as well as returning it. Callers also assign the result to the field,
         // so both paths end with the same map.
         tupleElementsMap = new LinkedDictionary<string, DRADATIXElement> ();
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "CreateTupleElementsMap", tupleElementsMap);
         }
         return tupleElementsMap;
      }

      /// <summary>
      /// Only valid on tuples. A new read-only wrapper is created on every call over the live list,
      /// so it reflects children added later.
      /// </summary>
      public IList<DRADATIXElement> ChildElements
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "ChildElements(get)");
            }
            if (!isTuple)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "ChildElements(get)", "ERROR_TUPLE_ONLY_OPERATION", "ChildElements(get)",
                                           type, GetUniqueIDString ());
            }
            if (tupleElements == null)
            {
               // Reading creates an empty list on demand, so a tuple that had no children now
               // reports a non-null, empty child list to the tuple passes as well.
               tupleElements = CreateTupleElementsList ();
            }
            unmodifiableTupleElements = new ReadOnlyCollection<DRADATIXElement> (tupleElements);
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "ChildElements(get)", unmodifiableTupleElements);
            }
            return unmodifiableTupleElements;
         }
      }

      public IDictionary<string, DRADATIXElement> ChildElementsMap
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "ChildElementsMap(get)");
            }
            if (!isTuple)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "ChildElementsMap(get)", "ERROR_TUPLE_ONLY_OPERATION", "ChildElementsMap(get)",
                                           type, GetUniqueIDString ());
            }
            if (tupleElementsMap == null)
            {
               tupleElementsMap = CreateTupleElementsMap ();
            }
            // Built fresh on each call over the live map, keyed by child names without indexes.
            unmodifiableTupleElementsMap = new ReadOnlyDictionary<string, DRADATIXElement> (tupleElementsMap);
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "ChildElementsMap(get)", unmodifiableTupleElementsMap);
            }
            return unmodifiableTupleElementsMap;
         }
      }

      private IList<DRADATIXElement> CreateOccurrencesList ()
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "CreateOccurrencesList");
         }
         IList<DRADATIXElement> occurrences = new List<DRADATIXElement> ();
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "CreateOccurrencesList", occurrences);
         }
         return occurrences;
      }

      /// <summary>
      /// On the first call, the result is the whole occurrence list including this element. On
      /// later calls, it is only the newly created occurrences.
      /// </summary>
      public IList<DRADATIXElement> CreateOccurrences (int numOccurrences)
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "CreateOccurrences", "numOccurrences = " + numOccurrences);
         }
         // On the first call, CreateElementOccurrences returns the occurrences field itself, so
         // the test below is true and the wrapper it just built is returned. Later calls get a new
         // list of only the added occurrences and wrap it separately.
         IList<DRADATIXElement> occurrences = CreateElementOccurrences (numOccurrences);
         // When the full list was returned, the cached read-only wrapper is reused instead of
         // building a second one.
         IList<DRADATIXElement> unmodifiableOccurrences = ReferenceEquals (occurrences, this.occurrences)
                                                        ? this.unmodifiableOccurrences
                                                        : new ReadOnlyCollection<DRADATIXElement> (occurrences);
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "CreateOccurrences", unmodifiableOccurrences);
         }
         return unmodifiableOccurrences;
      }

      /// <summary>
      /// Only the first occurrence may ask. If this element was never repeated, a one-entry list
      /// holding just this element is created.
      /// </summary>
      public IList<DRADATIXElement> Occurrences
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "Occurrences(get)");
            }
            // Indexes -1 and 0 both pass. Only later occurrences, whose own list stays null, are
            // refused.
            if (occurrenceIndex > 0)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Occurrences(get)", "ERROR_FIRST_ELEMENT_OCCURRENCE_ONLY_OPERATION",
                                           "Occurrences(get)", GetUniqueIDString ());
            }
            if (occurrences == null)
            {
               // The one-entry list is kept, so a later CreateElementOccurrences call sees one
               // existing occurrence and continues indexing from 1.
               occurrences = CreateOccurrencesList ();
               occurrences.Add (this);
               unmodifiableOccurrences = new ReadOnlyCollection<DRADATIXElement> (occurrences);
            }
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "Occurrences(get)", unmodifiableOccurrences);
            }
            return unmodifiableOccurrences;
         }
      }

      /// <summary>
      /// Does nothing on an item. Map entries are keyed by the name without indexes, so a later
      /// child with the same name replaces the earlier one in the map but not in the list.
      /// </summary>
      public void AddChild (DRADATIXElementImpl element)
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "AddChild", "element = " + element);
         }
         if (isTuple)
         {
            if (tupleElements == null)
            {
               tupleElements = CreateTupleElementsList ();
            }
            if (tupleElementsMap == null)
            {
               tupleElementsMap = CreateTupleElementsMap ();
            }
            // The child is appended to the list in call order. The map entry on the next line
            // replaces any earlier child with the same name.
            tupleElements.Add (element);
            // Children built by CreateElementOccurrence are registered only as first occurrences,
            // so for those each name maps to its first occurrence.
            tupleElementsMap[element.GetNameString (false)] = element;
         }
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "AddChild");
         }
      }

      /// <summary>
      /// Returns the element to its unset state. It clears nil, value, context, unit and attributes
      /// on items, recursively resets children and later occurrences, drops the occurrence lists
      /// and removes the element from the document. The instance must still exist.
      /// </summary>
      public void ResetElement ()
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "ResetElement");
         }
         if (documentImpl.GetInstance () == null)
         {
            ResourceHandler.ThrowError (logger, CLASS_NAME, "ResetElement", "ERROR_ILLEGAL_STATE");
         }
         // Nil is only touched on nillable declarations.
         if (elementDecl.Nillable)
         {
            element.Nil = false;
         }
         if (!isTuple)
         {
            // The value is cleared first. Context and unit are removed from the item only when the
            // cached field is non-null, and both the item and the cache are then cleared together.
            item.SpecifiedValue = null;
            if (context != null)
            {
               item.Context = null;
               context = null;
            }
            if (elementDecl.NumericItemDecl)
            {
               if (unit != null)
               {
                  var numericItem = (NumericItem) item;
                  numericItem.Unit = null;
                  unit = null;
               }
            }
            UserAttrList userAttrs = element.UserAttrs;
            // Removes every user attribute from the instance element, not just ones set through
            // this wrapper.
            userAttrs.clear ();
            if (userDefinedAttributes != null)
            {
               userDefinedAttributes = null;
            }
            if (occurrences != null)
            {
               if (occurrences.Count > 1)
               {
                  // The first entry of the occurrence list is this element, so it is skipped.
                  // Resetting it here would recurse forever.
                  IEnumerator<DRADATIXElement> enumerator = occurrences.GetEnumerator ();
                  enumerator.MoveNext ();
                  while (enumerator.MoveNext ())
                  {
                     DRADATIXElementImpl element = (DRADATIXElementImpl) enumerator.Current;
                     element.ResetElement ();
                  }
               }
               // The list is emptied and dropped, so a later read of Occurrences starts over with
               // a one-entry list and GetNumOccurrences returns 0.
               occurrences.Clear ();
               occurrences = null;
               unmodifiableOccurrences = null;
            }
         }
         else
         {
            if (tupleElements != null)
            {
               // Each child resets itself recursively and removes itself from this tuple's
               // instance element before the tuple removes itself from its own parent below.
               foreach (DRADATIXElement tupleElement in tupleElements)
               {
                  DRADATIXElementImpl tupleFieldImpl = (DRADATIXElementImpl) tupleElement;
                  tupleFieldImpl.ResetElement ();
               }
            }
            if (occurrences != null)
            {
               if (occurrences.Count > 1)
               {
                  IEnumerator<DRADATIXElement> enumerator = occurrences.GetEnumerator ();
                  enumerator.MoveNext ();
                  while (enumerator.MoveNext ())
                  {
                     DRADATIXElementImpl element = (DRADATIXElementImpl) enumerator.Current;
                     element.ResetElement ();
                  }
               }
               occurrences.Clear ();
               occurrences = null;
               unmodifiableOccurrences = null;
            }
            if (tupleContentOccurrences != null)
            {
               if (tupleContentOccurrences.Count > 1)
               {
                  IEnumerator<DRADATIXElement> enumerator = tupleContentOccurrences.GetEnumerator ();
                  enumerator.MoveNext ();
                  while (enumerator.MoveNext ())
                  {
                     DRADATIXElementImpl element = (DRADATIXElementImpl) enumerator.Current;
                     element.ResetElement ();
                  }
               }
               // As with the occurrence list, the content occurrence list is emptied and dropped.
               tupleContentOccurrences.Clear ();
               tupleContentOccurrences = null;
            }
         }
         // A tuple child is removed from its parent tuple. A top-level element is removed from the
         // instance root.
         if (parent != null)
         {
            Tuple parentEle = parent.GetTupleInstance ();
            parentEle.removeChild (element);
         }
         else
         {
            documentImpl.GetInstance ().removeChild (element);
         }
         // Clearing the flag lets a later value or nil set insert the element again through
         // AddToParent.
         addedToParent = false;
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "ResetElement");
         }
      }

      public void Reset ()
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "Reset");
         }
         // Public form of ResetElement with the same effects.
         ResetElement ();
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "Reset");
         }
      }

      /// <summary>
      /// Finds the placed element that this one must be inserted before, so document order follows
      /// the declared order. First it looks at later occurrences of the same element, then at the
      /// next sibling in the map, moving forward past siblings not yet placed. Null means "append
      /// at the end".
      /// </summary>
      private DRADATIXElementImpl FindNextElementInOrderAddedAsChild (DRADATIXElementImpl parent, DRADATIXElementImpl element)
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "AddToParent");
         }
         DRADATIXElementImpl nextElementInOrderAddedAsChild = null;
         int elementOccurrenceIndex = element.GetElementOccurrenceIndex ();
         // At top level, the document's root element map takes the place of a tuple's child map.
         IDictionary<string, DRADATIXElement> prntDescendantElementsMap = parent == null
                                                                        ? documentImpl.GetDocumentRootElements ()
                                                                        : parent.TupleElementsMap;
         // For a later occurrence, the search starts from the first occurrence, because the map
         // holds only first occurrences.
         DRADATIXElementImpl nextElement = elementOccurrenceIndex == 0 ? element : (DRADATIXElementImpl) prntDescendantElementsMap[element.GetQualifiedNameString ()];
         if (prntDescendantElementsMap != null && prntDescendantElementsMap.Count > 0)
         {
            // A non-repeating element, with index -1, skips the occurrence scan and goes straight
            // to its siblings.
            if (elementOccurrenceIndex >= 0)
            {
               IList<DRADATIXElement> elementOccurrences = nextElement.GetElementOccurrences ();
               if (elementOccurrences != null)
               {
                  // Only occurrences after this one's index are checked. For example, inserting
                  // occurrence 1 while 2 and 3 exist, with 3 already placed, returns 3.
                  for (int i = elementOccurrenceIndex + 1; i < elementOccurrences.Count; i++)
                  {
                     DRADATIXElementImpl occurrenceImpl = (DRADATIXElementImpl) elementOccurrences[i];
                     if (occurrenceImpl.IsAddedToParent ())
                     {
                        nextElementInOrderAddedAsChild = occurrenceImpl;
                        break;
                     }
                  }
               }
            }
            if (nextElementInOrderAddedAsChild == null)
            {
               // The enumerator is advanced up to nextElement's entry, so the next MoveNext reads
               // the sibling declared right after it. If nextElement is last, the search ends with
               // null.
               IEnumerator<DRADATIXElement> enumerator = prntDescendantElementsMap.Values.GetEnumerator ();
               while (enumerator.MoveNext ())
               {
                  DRADATIXElementImpl childElement = (DRADATIXElementImpl) enumerator.Current;
                  if (ReferenceEquals (childElement, nextElement))
                  {
                     break;
                  }
               }
               if (enumerator.MoveNext ())
               {
                  DRADATIXElementImpl nextChildElement = (DRADATIXElementImpl) enumerator.Current;
                  if (nextChildElement.IsAddedToParent ())
                  {
                     nextElementInOrderAddedAsChild = nextChildElement;
                  }
                  else
                  {
                     // An unplaced sibling cannot serve as an anchor, so the search repeats from
                     // that sibling: first its own later occurrences, then the sibling after it.
                     // For example, with map order A, B, C, where B is unplaced and C is placed,
                     // inserting A returns C.
                     nextElementInOrderAddedAsChild = FindNextElementInOrderAddedAsChild (parent, nextChildElement);
                  }
               }
            }
         }
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "AddToParent", nextElementInOrderAddedAsChild);
         }
         return nextElementInOrderAddedAsChild;
      }

      /// <summary>
      /// Inserts the element once. The parent is added first so its tuple exists in the document
      /// before the child is inserted into it. The namespace prefix is registered before insertion.
      /// </summary>
      public void AddToParent ()
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "AddToParent");
         }
         if (!addedToParent)
         {
            documentImpl.RegisterElementNamespacePrefix (elementDecl);
            DRADATIXElementImpl nextElementInOrderAddedAsChild = null;
            if (parent != null)
            {
               // The recursion climbs to the top-level tuple, so inserting a deeply nested item
               // first inserts every ancestor that is still missing, each in its own place.
               parent.AddToParent ();
            }
            InstanceElement nextElementEle = null;
            // The anchor is looked up only after the parents are placed, so the parent's child map
            // and placement flags are current.
            nextElementInOrderAddedAsChild = FindNextElementInOrderAddedAsChild (parent, this);
            if (nextElementInOrderAddedAsChild != null)
            {
               nextElementEle = nextElementInOrderAddedAsChild.GetElement ();
            }
            if (parent != null)
            {
               Tuple parentEle = parent.GetTupleInstance ();
               // A null anchor appends the element at the end of the parent tuple. Otherwise the
               // element goes just before the anchor's instance element.
               parentEle.insertChild (element, nextElementEle);
            }
            else
            {
               documentImpl.GetInstance ().insertChild (element, nextElementEle);
            }
            // Set only after the insertion call returns, so an insertion that fails leaves the
            // element free to be inserted again.
            addedToParent = true;
         }
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "AddToParent");
         }
      }

      public bool IsNil
      {
         get
         {
            string methodName = "IsNil(get)";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, methodName);
            }
            // Read from the instance element, so it works for tuples as well as items.
            bool nil = element.Nil;
            if (isDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, methodName, nil);
            }
            return nil;
         }
         // Setting nil still adds the element to the document, even when the value is false.
         // Default unit and tuple context are applied only when nil is true.
         set
         {
            string methodName = "IsNil(set)";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, methodName, "nil = " + value);
            }
            if (documentImpl.GetInstance () == null)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, methodName, "ERROR_ILLEGAL_STATE");
            }
            try
            {
               // No tuple check runs first, so this path runs for tuples as well. A library state
               // error is wrapped as an illegal-state error.
               element.Nil = value;
            }
            catch (InvalidOperationException e)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, methodName, "ERROR_ILLEGAL_STATE", null, e);
            }
            if (value && elementDecl.MonetaryItemDecl)
            {
               ApplyDefaultMonetaryUnitIfNoUnit ();
            }
            if (value && documentImpl.IsAutoTupleElementContextsEnabled ())
            {
               ApplyDefaultTupleElementsContextIfNoContext ();
            }
            AddToParent ();
            if (isDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, methodName);
            }
         }
      }

      public decimal NumericValue
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "NumericValue(get)");
            }
            if (!elementDecl.NumericItemDecl)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "NumericValue(get)", "ERROR_NUMERIC_ITEM_ONLY_OPERATION",
                                           "NumericValue(get)", type, GetUniqueIDString ());
            }
            // The library's decimal value is converted with GetDecimal. The getter returns the
            // stored value only and does not check nil.
            decimal value = ((NumericItem) item).Value.GetDecimal ();
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "NumericValue(get)", value);
            }
            return value;
         }
         // Same order as the Value setter. The numeric value is stored first, then defaults are
         // applied, and insertion comes last.
         set
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "NumericValue(set)", "value = " + value);
            }
            if (documentImpl.GetInstance () == null)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "NumericValue(set)", "ERROR_ILLEGAL_STATE");
            }
            if (!elementDecl.NumericItemDecl)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "NumericValue(set)", "ERROR_NUMERIC_ITEM_ONLY_OPERATION",
                                           "NumericValue(set)", type, GetUniqueIDString ());
            }
            ((NumericItem) item).Value = (BigDecimal) value;
            // The value was stored just above, so a unit default applies only to a value that the
            // conversion accepted.
            if (elementDecl.MonetaryItemDecl)
            {
               ApplyDefaultMonetaryUnitIfNoUnit ();
            }
            if (documentImpl.IsAutoTupleElementContextsEnabled ())
            {
               ApplyDefaultTupleElementsContextIfNoContext ();
            }
            // Only the fraction test is needed here, because the numeric check above has already
            // passed.
            if (!IsFractionNumericType)
            {
               ApplyDefaultDecimalsOrPrecisionIfNoDecimalsOrPrecision ();
            }
            AddToParent ();
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "NumericValue(set)");
            }
         }
      }

      public string Precision
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "Precision(get)");
            }
            if (!elementDecl.NumericItemDecl)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Precision(get)", "ERROR_NUMERIC_ITEM_ONLY_OPERATION", "Precision(get)", type,
                                           GetUniqueIDString ());
            }
            string precision = ((NumericItem) item).Precision;
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "Precision(get)", precision);
            }
            return precision;
         }
         // Not allowed on fraction items, and not allowed while the element is nil. Library errors
         // are rethrown as argument or state errors.
         set
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "Precision(set)", "precision = " + value);
            }
            if (!elementDecl.NumericItemDecl)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Precision(set)", "ERROR_NUMERIC_ITEM_ONLY_OPERATION", "Precision(set)", type,
                                           GetUniqueIDString ());
            }
            // Both rules share one error, which receives the nil flag as text: "True" when the
            // item is nil, and "False" when the fraction rule alone fired.
            if (elementDecl.FractionItemDecl || element.Nil)
            {
               string isNil = element.Nil.ToString ();
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Precision(set)", "ERROR_PRECISION_ATTRIBUTE_NOT_ALLOWED", isNil, type,
                                           GetUniqueIDString ());
            }
            // An argument error from the library carries the rejected precision and the original
            // exception. A state error is wrapped the same way as in the value setters.
            try
            {
               ((NumericItem) item).Precision = value;
            }
            catch (ArgumentException e)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Precision(set)", "ERROR_ILLEGAL_ARGUMENT",
                                           new object[] {"Precision(set)", "precision", value}, e);
            }
            catch (InvalidOperationException e)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Precision(set)", "ERROR_ILLEGAL_STATE", null, e);
            }
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "Precision(set)");
            }
         }
      }

      public string Decimals
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "Decimals(get)");
            }
            if (!elementDecl.NumericItemDecl)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Decimals(get)", "ERROR_NUMERIC_ITEM_ONLY_OPERATION", "Decimals(get)", type,
                                           GetUniqueIDString ());
            }
            string decimals = ((NumericItem) item).Decimals;
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "Decimals(get)", decimals);
            }
            return decimals;
         }
         // Same rules as Precision: not allowed on fraction items or while nil.
         set
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "Decimals(set)", "decimals = " + value);
            }
            if (!elementDecl.NumericItemDecl)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Decimals(set)", "ERROR_NUMERIC_ITEM_ONLY_OPERATION", "Decimals(set)", type,
                                           GetUniqueIDString ());
            }
            // Same gate as Precision. A nil item or a fraction item is refused before the library
            // is called.
            if (elementDecl.FractionItemDecl || element.Nil)
            {
               string isNil = element.Nil.ToString ();
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Decimals(set)", "ERROR_DECIMALS_ATTRIBUTE_NOT_ALLOWED", isNil, type,
                                           GetUniqueIDString ());
            }
            try
            {
               ((NumericItem) item).Decimals = value;
            }
            catch (ArgumentException e)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Decimals(set)", "ERROR_ILLEGAL_ARGUMENT",
                                           new object[] {"Decimals(set)", "decimals", value}, e);
            }
            catch (InvalidOperationException e)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Decimals(set)", "ERROR_ILLEGAL_STATE", null, e);
            }
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "Decimals(set)");
            }
         }
      }

      public decimal Denominator
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "Denominator(get)");
            }
            if (!elementDecl.NumericItemDecl)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Denominator(get)", "ERROR_NUMERIC_ITEM_ONLY_OPERATION", "Denominator(get)",
                                           type, GetUniqueIDString ());
            }
            // The numeric check runs before the fraction check, so a non-numeric element gets the
            // numeric-only error instead of the fraction-only one.
            if (!elementDecl.FractionItemDecl)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Denominator(get)", "ERROR_FRACTION_TYPE_ITEM_ONLY_OPERATION", "Denominator(get)",
                                           type, GetUniqueIDString ());
            }
            decimal denominator = ((NumericItem) item).Denominator.GetDecimal ();
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "Denominator(get)", denominator);
            }
            return denominator;
         }
         set
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "Denominator(set)", "denominator = " + value);
            }
            if (!elementDecl.NumericItemDecl)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Denominator(set)", "ERROR_NUMERIC_ITEM_ONLY_OPERATION", "Denominator(set)",
                                           type, GetUniqueIDString ());
            }
            if (!elementDecl.FractionItemDecl)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Denominator(set)", "ERROR_FRACTION_TYPE_ITEM_ONLY_OPERATION",
                                           "Denominator(set)", type, GetUniqueIDString ());
            }
            // Setting the denominator applies no defaults and does not insert the element. Only a
            // value, numeric value or nil set places it in the document.
            try
            {
               ((NumericItem) item).Denominator = (BigDecimal) value;
            }
            catch (ArgumentException e)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Denominator(set)", "ERROR_ILLEGAL_ARGUMENT",
                                           new object[] {"Denominator(set)", "denominator", value}, e);
            }
            catch (InvalidOperationException e)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Denominator(set)", "ERROR_ILLEGAL_STATE", null, e);
            }
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "Denominator(set)");
            }
         }
      }

      public decimal Numerator
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "Numerator(get)");
            }
            if (!elementDecl.NumericItemDecl)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Numerator(get)", "ERROR_NUMERIC_ITEM_ONLY_OPERATION", "Numerator(get)", type,
                                           GetUniqueIDString ());
            }
            if (!elementDecl.FractionItemDecl)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Numerator(get)", "ERROR_FRACTION_TYPE_ITEM_ONLY_OPERATION",
                                           "Numerator(get)", type, GetUniqueIDString ());
            }
            decimal numerator = ((NumericItem) item).Numerator.GetDecimal ();
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "Numerator(get)", numerator);
            }
            return numerator;
         }
         set
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "Numerator(set)", "numerator = " + value);
            }
            if (!elementDecl.NumericItemDecl)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Numerator(set)", "ERROR_NUMERIC_ITEM_ONLY_OPERATION", "Numerator(set)", type,
                                           GetUniqueIDString ());
            }
            if (!elementDecl.FractionItemDecl)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Numerator(set)", "ERROR_FRACTION_TYPE_ITEM_ONLY_OPERATION",
                                           "Numerator(set)", type, GetUniqueIDString ());
            }
            // Only state errors are wrapped here, unlike the Denominator setter, which also wraps
            // argument errors. As with the denominator, nothing is inserted.
            try
            {
               ((NumericItem) item).Numerator = (BigDecimal) value;
            }
            catch (InvalidOperationException e)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Numerator(set)", "ERROR_ILLEGAL_STATE", null, e);
            }
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "Numerator(set)");
            }
         }
      }

      public string Language
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "Language(get)");
            }
            // The check reads item.ElementType, so on a tuple (where item is null) this fails
            // before the intended error is raised.
            if (item.ElementType != InstanceElementType.NONNUMERIC_ITEM)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Language(get)", "ERROR_NON_NUMERIC_ITEM_ONLY_OPERATION", "Language(get)",
                                           type, GetUniqueIDString ());
            }
            string language = ((NonNumericItem) item).Language;
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "Language(get)", language);
            }
            return language;
         }
         set
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "Language(set)", "language = " + value);
            }
            // Gated on the instance element's kind instead of on the declaration flags that most
            // other members use.
            if (item.ElementType != InstanceElementType.NONNUMERIC_ITEM)
            {
               ResourceHandler.ThrowError (logger, CLASS_NAME, "Language(set)", "ERROR_NON_NUMERIC_ITEM_ONLY_OPERATION", "Language(set)",
                                           type, GetUniqueIDString ());
            }
            ((NonNumericItem) item).Language = value;
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "Language(set)");
            }
         }
      }

      /// <summary>
      /// The reference's occurrence bounds take precedence. The declaration is used only for
      /// elements with no reference.
      /// </summary>
      public int MinOccurs
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "MinOccurs(get)");
            }
            int minOccurs = elementRef != null ? elementRef.MinOccurs : elementDecl.MinOccurs;
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "MinOccurs(get)", minOccurs);
            }
            return minOccurs;
         }
      }

      public int MaxOccurs
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "MaxOccurs(get)");
            }
            // CreateElementOccurrence and CreateElementOccurrences use the same precedence when
            // they decide whether an element can repeat and whether a request goes over the limit.
            int maxOccurs = elementRef != null ? elementRef.MaxOccurs : elementDecl.MaxOccurs;
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "MaxOccurs(get)", maxOccurs);
            }
            return maxOccurs;
         }
      }

      /// <summary>
      /// Flattens every part of every reference into one list. If the taxonomy has no reference
      /// link, the list is empty.
      /// </summary>
      public IList<DRADATIXReference> References
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "References(get)");
            }
            if (references == null)
            {
               references = new List<DRADATIXReference> ();
               Instance instance = documentImpl.GetInstance ();
               if (instance == null)
               {
                  ResourceHandler.ThrowError (logger, CLASS_NAME, "References(get)", "ERROR_ILLEGAL_STATE");
               }
               TaxonomySet taxonomySet = instance.TaxonomySet;
               ReferenceLink referenceLink = taxonomySet.ReferenceLink;
               // Without a reference link the empty list is still wrapped and cached, so the
               // taxonomy is not asked again.
               if (referenceLink != null)
               {
                  ResourceList resourceList = referenceLink.getResources (elementDecl);
                  for (int i = 0; i < resourceList.size (); i++)
                  {
                     Reference reference = (Reference) resourceList.get (i);
                     PartList partList = reference.Parts;
                     for (int j = 0; j < partList.size (); j++)
                     {
                        Part part = partList.get (j);
                        // For example, a reference with three parts adds three entries. Each keeps
                        // the part's local name, namespace and value, but not which reference it
                        // came from.
                        references.Add (new DRADATIXReferenceImpl (part.LocalName, part.NamespaceURI, part.Value));
                     }
                  }
               }
               unmodifiableReferences = new ReadOnlyCollection<DRADATIXReference> (references);
            }
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "References(get)", unmodifiableReferences);
            }
            return unmodifiableReferences;
         }
      }

      /// <summary>
      /// Unlike ChildElements, this returns the live list, or null if no child was added.
      /// </summary>
      public IList<DRADATIXElement> TupleElements
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "TupleElements(get)");
            }
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "TupleElements(get)", tupleElements);
            }
            return tupleElements;
         }
      }

      /// <summary>
      /// The live map, null until the first child is added. FindNextElementInOrderAddedAsChild
      /// reads it on the parent to order siblings.
      /// </summary>
      public IDictionary<string, DRADATIXElement> TupleElementsMap
      {
         get
         {
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, "TupleElementsMap(get)");
            }
            if (logger.IsDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, "TupleElementsMap(get)", tupleElementsMap);
            }
            return tupleElementsMap;
         }
      }

      public bool IsAddedToParent ()
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "IsAddedToParent");
         }
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "IsAddedToParent", addedToParent);
         }
         // Reports the flag that AddToParent sets and ResetElement clears. The sibling search uses
         // it to pick anchors.
         return addedToParent;
      }

      /// <summary>
      /// Returns 0, not 1, for an element that was never repeated.
      /// </summary>
      public int GetNumOccurrences ()
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "GetNumOccurrences");
         }
         // Once Occurrences or CreateElementOccurrences has run, the count includes this element
         // itself, so the smallest non-zero result is 1.
         int result = occurrences == null ? 0 : occurrences.Count;
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "GetNumOccurrences", result);
         }
         return result;
      }

      /// <summary>
      /// Creates one occurrence and, for a tuple, a full subtree of children. An index of 0 or less
      /// becomes 0 if the element can repeat, or -1 if it cannot. Only such first occurrences are
      /// registered with the parent.
      /// </summary>
      private DRADATIXElementImpl CreateElementOccurrence (ElementDecl elementDecl, ElementRef elementRef, DRADATIXElementImpl parent,
                                                      int occurrenceIndex)
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "CreateElementOccurrence", "elementDecl = " + elementDecl,
                                         "elementRef = " + elementRef, "parent = " + parent, "occurrenceIndex = " + occurrenceIndex);
         }
         // For example, with max occurs 5, an index of 0 or -1 becomes 0; with max occurs 1, it
         // becomes -1; a positive index such as 3 is kept.
         int numOccurrences = elementRef != null ? elementRef.MaxOccurs : elementDecl.MaxOccurs;
         if (occurrenceIndex <= 0)
         {
            occurrenceIndex = numOccurrences > 1 ? 0 : -1;
         }
         // The second index is always passed as -1, so no tuple built here shows a second bracket
         // in its name.
         DRADATIXElementImpl eachElementOccurrence = new DRADATIXElementImpl (documentImpl, elementDecl, elementRef, parent, occurrenceIndex, -1);
         if (parent != null && occurrenceIndex <= 0)
         {
            parent.AddChild (eachElementOccurrence);
         }
         if (elementDecl.TupleDecl)
         {
            ContentType contentType = elementDecl.ContentType;
            ModelGroup modelGrp = ((ComplexContent) contentType).ModelGroup;
            // Only the direct particles of a choice, sequence or all group are expanded. Nested
            // groups are not descended into.
            if (modelGrp.ParticleType == ParticleEnumType.PARTICLE_TYPE_CHOICE || modelGrp.ParticleType == ParticleEnumType.PARTICLE_TYPE_SEQUENCE ||
                modelGrp.ParticleType == ParticleEnumType.PARTICLE_TYPE_ALL)
            {
               ParticleList particleList = modelGrp.Particles;
               if (particleList.size () > 0)
               {
                  // Each element particle recurses with index -1, which the rule above turns into
                  // 0 or -1. Every child therefore gets its first occurrence registered with the
                  // new tuple. Particles of other kinds are skipped.
                  for (int j = 0; j < particleList.size (); j++)
                  {
                     ParticleEnumType particleEnumType = particleList.get (j).ParticleType;
                     if (particleEnumType == ParticleEnumType.PARTICLE_TYPE_ELEMENT_REF)
                     {
                        Particle particle = particleList.get (j);
                        ElementRef childRef = (ElementRef) particle;
                        ElementDecl childDecl = childRef.ElementDecl;
                        // A child reached through a reference passes that reference on, so the
                        // reference's occurrence bounds apply to it.
                        CreateElementOccurrence (childDecl, childRef, eachElementOccurrence, -1);
                     }
                     else if (particleEnumType == ParticleEnumType.PARTICLE_TYPE_ELEMENT_DECL)
                     {
                        Particle particle = particleList.get (j);
                        ElementDecl childDecl = (ElementDecl) particle;
                        // A locally declared child has no reference, so the declaration's own
                        // occurrence bounds apply.
                        CreateElementOccurrence (childDecl, null, eachElementOccurrence, -1);
                     }
                  }
               }
            }
         }
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "CreateElementOccurrence", eachElementOccurrence);
         }
         return eachElementOccurrence;
      }

      /// <summary>
      /// The count must be positive, and only the first occurrence may call this. Inside a tuple,
      /// the total may not exceed max occurs unless it is unbounded. Top-level elements have no
      /// limit here.
      /// </summary>
      public IList<DRADATIXElement> CreateElementOccurrences (int numOccurrences)
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "CreateElementOccurrences", "numOccurrences = " + numOccurrences);
         }
         Instance instance = documentImpl.GetInstance ();
         if (instance == null)
         {
            ResourceHandler.ThrowError (logger, CLASS_NAME, "CreateElementOccurrences", "ERROR_ILLEGAL_STATE");
         }
         if (numOccurrences <= 0)
         {
            ResourceHandler.ThrowError (logger, CLASS_NAME, "CreateElementOccurrences", "ERROR_ILLEGAL_ARGUMENT",
                                        "CreateElementOccurrences", "numOccurrences", numOccurrences);
         }
         if (occurrenceIndex > 0)
         {
            ResourceHandler.ThrowError (logger, CLASS_NAME, "CreateElementOccurrences", "ERROR_FIRST_ELEMENT_OCCURRENCE_ONLY_OPERATION",
                                        "CreateElementOccurrences", GetUniqueIDString ());
         }
         int totalOccurrences = occurrences == null ? 0 : occurrences.Count;
         int maxOccurs = elementRef != null ? elementRef.MaxOccurs : elementDecl.MaxOccurs;
         // For example, with max occurs 3 and two existing occurrences, a request for 2 gives 4,
         // which is over 3, so it fails before anything is created.
         if (parent != null && maxOccurs != Particle_Fields.MAX_OCCURS_UNBOUNDED && totalOccurrences + numOccurrences > maxOccurs)
         {
            ResourceHandler.ThrowError (logger, CLASS_NAME, "CreateElementOccurrences", "ERROR_ELEMENT_MAX_OCCURS_EXCEEDED", numOccurrences,
                                        totalOccurrences, maxOccurs, GetUniqueIDString ());
         }
         if (occurrences == null)
         {
            occurrences = CreateOccurrencesList ();
         }
         IList<DRADATIXElement> createdElements;
         // On the first call this element takes the first slot, so one fewer object is created.
         // For example, with max occurs 3, a call with 2 adds this element and creates index 1. A
         // later call with 1 then gives 2 + 1 = 3, which is allowed, and creates index 2.
         if (totalOccurrences == 0)
         {
            occurrences.Add (this);
            totalOccurrences++;
            numOccurrences--;
            createdElements = null;
         }
         else
         {
            createdElements = new List<DRADATIXElement> ();
         }
         for (int i = 0; i < numOccurrences; i++)
         {
            // New indexes continue from the current count, so they stay contiguous.
            DRADATIXElementImpl eachElementOccurrence = CreateElementOccurrence (elementDecl, elementRef, parent, totalOccurrences + i);
            occurrences.Add (eachElementOccurrence);
            if (createdElements != null)
            {
               createdElements.Add (eachElementOccurrence);
            }
         }
         // The wrapper is rebuilt so callers of Occurrences see the added entries.
         unmodifiableOccurrences = new ReadOnlyCollection<DRADATIXElement> (occurrences);
         // A null createdElements marks the first call, so the whole list goes back to the caller,
         // including this element.
         IList<DRADATIXElement> result = createdElements != null ? createdElements : occurrences;
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "CreateElementOccurrences", result);
         }
         return result;
      }

      public IList<DRADATIXElement> GetElementOccurrences ()
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "GetElementOccurrences");
         }
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "GetElementOccurrences", occurrences);
         }
         // Returns the live list, which stays null until the element is repeated or Occurrences is
         // read. The tuple passes treat null as a single occurrence.
         return occurrences;
      }

      public int GetElementOccurrenceIndex ()
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "GetElementOccurrenceIndex");
         }
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "GetElementOccurrenceIndex", occurrenceIndex);
         }
         // Returns the raw index, with -1 for an element that cannot repeat, unlike
         // OccurrenceIndex, which reports that case as 0.
         return occurrenceIndex;
      }

      public DRADATIXElementImpl GetParentTupleElement ()
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "GetParentTupleElement");
         }
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "GetParentTupleElement", parent);
         }
         // Returns the same parent reference as ParentTuple, typed as the implementation class so
         // internal members can be reached.
         return parent;
      }

      /// <summary>
      /// Returns the outermost tuple above this element, or null for a top-level element, including
      /// a top-level tuple itself.
      /// </summary>
      public DRADATIXElementImpl GetTopLevelParentTupleElement ()
      {
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogEntering (logger, CLASS_NAME, "GetTopLevelParentTupleElement");
         }
         DRADATIXElementImpl topLevelTupleElementImpl = null;
         DRADATIXElementImpl tupleElementImpl = null;
         tupleElementImpl = GetParentTupleElement ();
         while (tupleElementImpl != null)
         {
            topLevelTupleElementImpl = tupleElementImpl;
            tupleElementImpl = tupleElementImpl.GetParentTupleElement ();
         }
         if (logger.IsDebugEnabled)
         {
            ResourceHandler.LogExiting (logger, CLASS_NAME, "GetTopLevelParentTupleElement", topLevelTupleElementImpl);
         }
         return topLevelTupleElementImpl;
      }
      
      public string Namespace
      {
         get
         {
            string methodName = "Namespace(get)";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, methodName);
            }
            // The namespace of the declaration, the same value that ConstructQualifiedName put
            // inside the braces.
            string nameSpace = elementDecl.Namespace;
            if (isDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, methodName, nameSpace);
            }
            return nameSpace;
         }
      }

      public string NamespacePrefix
      {
         get
         {
            string methodName = "NamespacePrefix(get)";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, methodName);
            }
            // Taken from the declaration, while InstanceNamespacePrefix below comes from the
            // instance element.
            string nameSpacePrefix = elementDecl.Prefix;
            if (isDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, methodName, nameSpacePrefix);
            }
            return nameSpacePrefix;
         }
      }

      public string InstanceNamespacePrefix
      {
         get
         {
            string methodName = "InstanceNamespacePrefix(get)";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, methodName);
            }
            // Read from the instance element on each call, so it reflects the prefix the element
            // carries in the instance.
            string prefix = element.Prefix;
            if (isDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, methodName, prefix);
            }
            return prefix;
         }
      }

      public int OccurrenceIndex
      {
         get
         {
            string methodName = "OccurrenceIndex(get)";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
               ResourceHandler.LogEntering (logger, CLASS_NAME, methodName);
            }
            // The internal -1 for a non-repeating element is reported as 0.
            int occurrenceIndex = this.occurrenceIndex < 0 ? 0 : this.occurrenceIndex;
            if (isDebugEnabled)
            {
               ResourceHandler.LogExiting (logger, CLASS_NAME, methodName, occurrenceIndex);
            }
            return occurrenceIndex;
         }
      }
   }
}
