/*
 * Models a schema wildcard as a namespace constraint kind (ANY, NOT or NAMESPACES), a
 * processContents level and an optional annotation. Namespace names are kept as integer indices
 * interned through the inherited namespaceNameList, so membership tests compare ints, while
 * getNamespaceConstraint maps them back to strings. isInclusive and isExclusive test one namespace
 * against the wildcard. intersection and union rewrite this instance in place against another
 * wildcard, and isSubset and isNSSubset test whether another wildcard fits inside this one. The
 * factory fills instances through the internal setters after construction, starting from ANY with
 * STRICT processing.
 */
using System;
using System.Collections;
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{

	/// <summary>
	///  &lt;|wildcard
	///      id = ID
	///      namespace = (##any | ##other)
	///                | list of (anyURI | ##targetNamespace | ##local)
	///      processContents = (lax | skip | strict) : strict
	///      {any attributes with non-schema namespace ...}>
	///  Content: (annotation?)
	///  &lt;/wildcard>
	/// </summary>
	public class XSCWildcard : XSCAbstractSchemaComponent
	{
		// constant  
		public const int ANY = 1;
		/// <summary>
		/// NS_ANY is an alias of ANY, so comparing against either one gives the same result.
		/// </summary>
		public const int NS_ANY = ANY;
		/// <summary>
		/// NOT keeps exactly one excluded namespace, in m_constraintValue[0], and every NOT branch
		/// below reads only that slot.
		/// </summary>
		public const int NOT = 2;
		public const int NAMESPACES = 3;
		/// <summary>
		/// The processContents levels are ordered SKIP &lt; LAX &lt; STRICT, and isNSSubset
		/// compares them as plain numbers.
		/// </summary>
		public const int SKIP = 1;
		public const int LAX = 2;
		public const int STRICT = 3;
		private const short ERR_WILDCARD_NOT_EXPRESSIBLE = 5893;

		// variables
		private XSCSchema m_root;
		private XMLSchemaComponent m_parent;
		private int m_constraintType;
		/// <summary>
		/// Interned namespace indices: null for ANY, one entry for NOT, and any number of entries,
		/// zero included, for NAMESPACES.
		/// </summary>
		private int[] m_constraintValue;
		private int m_procContents;
		private XSCAnnotation m_annotation; // null can be set


		// constructor - with annotation
		internal XSCWildcard(NamespaceNameList namespaceNames) : this( (XSCSchema ) null, (XMLSchemaComponent ) null, namespaceNames )
		{ }
		/// <summary>
		/// The one-argument constructor forwards here with a null root and parent; makeClone then
		/// fills every field through Clone.
		/// </summary>
		internal XSCWildcard(XSCSchema root, XMLSchemaComponent parent, NamespaceNameList namespaceNames) : base(namespaceNames)
		{
			// The defaults are set first, so a wildcard that is never configured matches every
			// namespace and uses strict processing.
			InitBlock();
			this.m_root = root;
			this.m_parent = parent;
		}
		private void InitBlock()
		{
			m_constraintType = ANY;
			m_procContents = STRICT;
		}
		internal virtual XMLSchemaComponent Parent
		{
			get
			{
				return m_parent;
			}

			set
			{
				this.m_parent = value;
			}
		}

		// variables-set operation
		internal void setNamespaceConstraintType(int constraintType)
		{
			m_constraintType = constraintType;
		}
		public int getNamespaceConstraintType()
		{
			return m_constraintType;
		}
		internal void setNamespaceConstraintValue(string[] constraintValue)
		{
			if (constraintValue == null)
			{
				m_constraintValue = null;
				return;
			}
			// Each string is interned, so later comparisons in isInclusive, intersection and union
			// can use integer equality.
			m_constraintValue = new int[constraintValue.Length];
			for (int i = 0;i < constraintValue.Length;i++)
				m_constraintValue[i] = namespaceNameList.intern(constraintValue[i]);
		}
		internal void setNamespaceConstraintValue(int [] constraintValue)
		{
			// Stores the caller's array itself, so the caller and this wildcard share it;
			// intersection, union and Clone pass arrays this way.
			m_constraintValue = constraintValue;
		}
		internal void setNamespaceConstraint(int constraintType, string[] constraintValue)
		{
			this.setNamespaceConstraintType(constraintType);
			this.setNamespaceConstraintValue(constraintValue);
		}
		internal void setNamespaceConstraint(int constraintType, int[] constraintValue)
		{
			this.setNamespaceConstraintType(constraintType);
			this.setNamespaceConstraintValue(constraintValue);
		}
		/// <summary>
		/// Builds a fresh string array from the interned indices, or returns null when no list is
		/// stored, as for ANY.
		/// </summary>
		public string[] getNamespaceConstraint()
		{
			if (m_constraintValue == null)
				return null;
			else
			{
				string[] tmpConstraintValue = new string[m_constraintValue.Length];
				for (int i = 0; i < m_constraintValue.Length; i++)
					tmpConstraintValue[i] = namespaceNameList[m_constraintValue[i]];
				return tmpConstraintValue;
			}
		}
		internal void setProcessContents(int procContents)
		{
			this.m_procContents = procContents;
		}
		public int getProcessContents()
		{
			return m_procContents;
		}

		internal void setAnnotation(XSCAnnotation annotation)
		{
			this.m_annotation = annotation;
		}
		public XSCAnnotation getAnnotation()
		{
			return m_annotation;
		}

		// API
		public bool isExclusive(string namespaceURI)
		{
			// Gives the exact opposite of isInclusive for every kind. ANY excludes nothing, NOT
			// excludes the absent namespace and the stored one, and NAMESPACES excludes anything
			// not listed. Example: with not("urn:t"), both "urn:t" and null are excluded and
			// "urn:x" is not.
			int uriIndex = namespaceNameList.intern(namespaceURI);
			if (m_constraintType == ANY)
				return false;
			else if (m_constraintType == NOT)
			{
				// A null namespace never matches a NOT wildcard, whatever namespace was excluded.
				if (namespaceURI == null)
					return true;
				else if (uriIndex == m_constraintValue[0])
					return true;
				else
					return false;
			}
			else //constraintType == NAMESPACES
			{
				// The NAMESPACES branch is also reached for any kind value other than ANY and NOT.
				int length = m_constraintValue.Length;
				for (int i = 0; i < length; i++)
					if (uriIndex == m_constraintValue[i])
						return false;
				return true;
			}
		}
		public bool isInclusive(string namespaceURI)
		{
			int uriIndex = namespaceNameList.intern(namespaceURI);
			if (m_constraintType == ANY)
				return true;
			else if (m_constraintType == NOT)
			{
				if (namespaceURI == null)
					return false;
				else if (uriIndex == m_constraintValue[0])
					return false;
				else
					return true;
			}
			else //constraintType == NAMESPACES
			{
				int length = m_constraintValue.Length;
				for (int i = 0; i < length; i++)
					if (uriIndex == m_constraintValue[i])
						return true;
				return false;
			}
		}

		/// <summary>
		/// Narrows this wildcard to the namespaces allowed by both it and the argument, overwriting
		/// this instance and only reading the argument. Two NOT wildcards with different excluded
		/// namespaces cannot be expressed and raise ERR_WILDCARD_NOT_EXPRESSIBLE.
		/// </summary>
		internal void intersection(XSCWildcard wildcard)
		{
			int otherType = wildcard.getNamespaceConstraintType();
			int[] otherValues = wildcard.m_constraintValue;
			ArrayList workList = new ArrayList(10);

			// ANY intersected with anything becomes the other wildcard, taking over its value
			// array.
			if (m_constraintType == ANY)
			{
				// this = ANY, other = any
				setNamespaceConstraint(otherType, otherValues);
				return;
			}
			else if (m_constraintType == NOT)
			{
				if (otherType == ANY)
				{
					// this = NOT, other = ANY
					return;
				}
				else if (otherType == NOT)
				{
					// this = NOT, other = NOT
					if (m_constraintValue[0] == otherValues[0])
						return;// same
					else
						throw new XMLSchemaException(ERR_WILDCARD_NOT_EXPRESSIBLE, new string[] { "" });
				}
				else if (otherType == NAMESPACES)
				{
					// this = NOT, other = NAMESPACES
					int length = otherValues.Length;
					// Drops the excluded namespace from the other list: not(A) ∩ {A, B} gives {B}.
					for (int i = 0; i < length; i++)
						if (otherValues[i] != m_constraintValue[0])
							workList.Add(otherValues[i]);

					// construct namespaces constrant
					int [] intersect = new int[workList.Count];
					for (int i = 0; i < intersect.Length; i++)
						intersect[i] = (int)workList[i];

					setNamespaceConstraint(otherType, intersect);
					workList.Clear();
					return;
				}
			}
			else if (m_constraintType == NAMESPACES)
			{
				if (otherType == ANY)
				{
					// this = NAMESPACES, other = ANY
					return;
				}
				else if (otherType == NOT)
				{
					// this = NAMESPACES, other = NOT
					int length = m_constraintValue.Length;
					// The same filtering in the other direction, keeping this list's order: {A, B}
					// ∩ not(B) gives {A}.
					for (int i = 0; i < length; i++)
						if (m_constraintValue[i] != otherValues[0])
							workList.Add(m_constraintValue[i]);
					int [] intersect = new int[workList.Count];
					for (int i = 0; i < intersect.Length; i++)
						intersect[i] = (int)workList[i];
					setNamespaceConstraint(m_constraintType, intersect);
					workList.Clear();
					return;
				}
				else if (otherType == NAMESPACES)
				{
					// this = NAMESPACES, other = NAMESPACES
					int thisLen = m_constraintValue.Length;
					int otherLen = otherValues.Length;
					// Keeps the entries of this list that also appear in the other list, in this
					// list's order: {A, B, C} ∩ {C, A} gives {A, C}.
					for (int i = 0; i < thisLen; i++)
					{
						for (int j = 0; j < otherLen; j++)
						{
							if (m_constraintValue[i] == otherValues[j])
							{
								workList.Add(otherValues[j]);
								break; // continues in the outer for
							}
						}
					}

					// construct namespace constraint
					int[] intersect = new int[workList.Count];
					for (int i = 0; i < intersect.Length; i++)
						intersect[i] = (int)workList[i];

					setNamespaceConstraint(m_constraintType, intersect);
					workList.Clear();
					return;
				}
			}
		}

		/// <summary>
		/// Widens this wildcard to cover both it and the argument, overwriting this instance. A NOT
		/// together with a NAMESPACES list that contains the excluded namespace covers everything
		/// and becomes ANY. Two different NOT wildcards raise ERR_WILDCARD_NOT_EXPRESSIBLE.
		/// </summary>
		internal void union(XSCWildcard wildcard)
		{
			int otherType = wildcard.getNamespaceConstraintType();
			int[] otherValues = wildcard.m_constraintValue;

			if (m_constraintType == ANY)
			{
				// this = ANY, other = any
				return;
			}
			else if (m_constraintType == NOT)
			{
				if (otherType == ANY)
				{
					// this = NOT, other = ANY
					setNamespaceConstraint(otherType, otherValues);
					return;
				}
				else if (otherType == NOT)
				{
					// this = NOT, other = NOT
					if (m_constraintValue[0] == otherValues[0])
						return; // same
					else
						throw new XMLSchemaException(ERR_WILDCARD_NOT_EXPRESSIBLE, new string[] { "" });

				}
				else if (otherType == NAMESPACES)
				{
					// this = NOT, other = NAMESPACES
					int length = otherValues.Length;
					// not(A) ∪ {A, B} becomes ANY, while not(A) ∪ {B} stays not(A).
					for (int i = 0; i < length; i++)
						if (otherValues[i] == m_constraintValue[0])
						{
							setNamespaceConstraint(ANY, (int[]) null);
							return;
						}
					return;
				}
			}
			else if (m_constraintType == NAMESPACES)
			{
				if (otherType == ANY)
				{
					// this = NAMESPACES, other = ANY
					setNamespaceConstraint(otherType, otherValues);
					return;
				}
				else if (otherType == NOT)
				{
					// this = NAMESPACES, other = NOT
					int length = m_constraintValue.Length;
					// {A} ∪ not(A) becomes ANY, while {B} ∪ not(A) becomes not(A) and adopts the
					// other array.
					for (int i = 0; i < length; i++)
						if (m_constraintValue[i] == otherValues[0])
						{
							setNamespaceConstraint(ANY, (int[]) null);
							return;
						}
					setNamespaceConstraint(otherType, otherValues);
					return;
				}
				else if (otherType == NAMESPACES)
				{
					// An empty list simply adopts the other list's array.
					if (m_constraintValue.Length == 0 && otherValues.Length != 0)
					{
						setNamespaceConstraintValue(otherValues);
						return;
					}

					// this = NAMESPACES, other = NAMESPACES
					int otherLen = otherValues.Length;
					ArrayList union = new ArrayList(10);
					int i = 0, j;
					// The other list goes first, then each entry of this list that the inner loop
					// did not find (i ran up to otherLen): {A, C} ∪ {B, A} gives {B, A, C}.
					for (; i < otherLen; i++)
						union.Add(otherValues[i]);
					int thisLen = m_constraintValue.Length;
					for (j = 0; j < thisLen; j++)
					{
						for (i = 0; i < otherLen; i++)
						{
							if (m_constraintValue[j] == otherValues[i])
								break;
						}
						if (i >= otherLen)
							union.Add(m_constraintValue[j]);
					}

					// construct namespace constraint
					int[] unionNamespaces = new int[union.Count];
					for (int k = 0; k < unionNamespaces.Length; k++)
						unionNamespaces[k] = (int)union[k];

					setNamespaceConstraintValue(unionNamespaces);
					union.Clear();
					return;
				}
			}
		}

		/// <summary>
		/// Returns whether every namespace allowed by wSub is also allowed by this wildcard. ANY
		/// contains everything, and a NOT wSub fits only inside a NOT with the same excluded
		/// namespace. A NAMESPACES wSub fits inside a NAMESPACES list holding each of its names, or
		/// inside a NOT that excludes none of them. An ANY wSub reaches the final false unless this
		/// wildcard is ANY.
		/// </summary>
		internal bool isSubset(XSCWildcard wSub)
		{
			if (getNamespaceConstraintType() == ANY)
				return true;
			else if (wSub.getNamespaceConstraintType() == NOT)
			{
				if (getNamespaceConstraintType() == NOT)
				{
					if (wSub.m_constraintValue.Length == m_constraintValue.Length &&
						wSub.m_constraintValue[0] == m_constraintValue[0])
						return true;
					else
						return false;
				}
				else
					return false;
			}
			else if (wSub.getNamespaceConstraintType() == NAMESPACES)
			{
				// Comparisons here use the string forms, so null entries match only null and other
				// names match by Equals.
				object wsSubConstaint = wSub.getNamespaceConstraint();
				object thisConstraint = getNamespaceConstraint();

				if (getNamespaceConstraintType() == NAMESPACES)
				{
					if (wsSubConstaint == null) // usually not
						throw new XMLSchemaException(ERR_WILDCARD_NOT_EXPRESSIBLE, new string[] { "" });
					// if wsSubConstaint != null and thisConstraint == null
					if (wsSubConstaint != null && thisConstraint == null)
						return false;

					int lenOfWSub = ((string[]) wsSubConstaint).Length;
					int lenOfThis = ((string[]) thisConstraint).Length;

					for (int i = 0; i < lenOfWSub; i++)
					{
						bool matched = false;
						for (int j = 0; j < lenOfThis; j++)
						{
							if (((string []) wsSubConstaint)[i] == null && 
								(((string []) wsSubConstaint)[i] == ((string [])thisConstraint)[j]) ||
								((string []) wsSubConstaint)[i] != null && 
								((string []) wsSubConstaint)[i].Equals(((string [])thisConstraint)[j]) )
							{
								matched = true;
								break;
							}
						}
						if (!matched)
							return false;
					}
					return true;
				}
				else if (getNamespaceConstraintType() == NOT)
				{
					// An unset list on wSub fits this NOT only when this wildcard has its own list
					// set.
					if (wsSubConstaint == null)
					{
						if (thisConstraint == null)
							return false;
						else
							return true;
					}
					{
						int lenOfWSub = ((string[]) wsSubConstaint).Length;
						for (int j = 0; j < lenOfWSub; j++)
						{
							// wSub is rejected as soon as one of its names is an excluded
							// namespace: {B, C} fits inside not(A), and {A, C} does not.
							if (thisConstraint == null && ((string[]) wsSubConstaint)[j] == null || 
								thisConstraint != null && Array.IndexOf((string[]) thisConstraint, ((string[]) wsSubConstaint)[j]) >= 0)
								return false;
						}
						return true;
					}
				}
			}
			return false;
		}
		internal virtual bool isNSSubset(XSCWildcard wSub) //for attributeGroup{any}
		{
			// Besides namespace containment, this wildcard's processContents must be no stricter
			// than wSub's. This LAX (2) with wSub STRICT (3) passes, and this STRICT with wSub
			// SKIP (1) fails.
			return isSubset(wSub) && m_procContents <= wSub.m_procContents;
		}

		/// <summary>
		/// Copies every field from the argument, including the same constraint array and annotation
		/// object; makeClone replaces the annotation afterwards.
		/// </summary>
		internal void Clone(XSCWildcard wildcard)
		{
			m_root = wildcard.m_root;
			m_parent = wildcard.m_parent;
			m_constraintType = wildcard.m_constraintType;
			m_constraintValue = wildcard.m_constraintValue;
			m_procContents = wildcard.m_procContents;
			m_annotation = wildcard.m_annotation;
		}
	}
}
