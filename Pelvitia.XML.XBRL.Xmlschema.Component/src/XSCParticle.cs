using System;
using System.Collections;

using Pelvitia.XML.XBRL.Xmlschema.Util;

namespace Pelvitia.XML.XBRL.Xmlschema.Component {
	/// <summary> This class is used to represent a particle.
	/// </summary>
	public class XSCParticle : XSCAbstractSchemaComponent {
		/// <summary> Constant which represents an unbounded maxOccurs value.</summary>
		public const int UNBOUNDED = -1;
		public const int DEFAULT_MIN_OCCURS = 1;
		public const int DEFAULT_MAX_OCCURS = 1;
		/// <summary> Parent kind of a particle whose parent is a model group definition.</summary>
		public const int PT_MODELGROUPDEF = 1;

		/// <summary> This field contains the associated XSCSchema component
		/// for this class. <BR><BR>
		/// 
		/// This field is not a public constant. It can be only
		/// accessed by the java class located in the
		/// Pelvitia.XML.XBRL.Xmlschema.Component and Pelvitia.XML.XBRL.Xmlschema.Parser package.
		/// 
		/// </summary>
		internal XSCSchema Root {
			get { return m_root; }
			set { m_root = value; }
		}

		/// <summary> This field contains the parent XSCSchema component
		/// for this class. <BR><BR>
		/// 
		/// This field is not a public constant. It can be only
		/// accessed by the java class located in the
		/// Pelvitia.XML.XBRL.Xmlschema.Component and Pelvitia.XML.XBRL.Xmlschema.Parser package.
		/// 
		/// </summary>
		internal XMLSchemaComponent Parent {
			get { return m_parent; }
			set { m_parent = value; }
		}

		/// <summary> This field contains information whether the referenced component
		/// is decided for the particle of the empty content hndling.
		/// <BR><BR>
		/// 
		/// This field is not a public constant. It can be only
		/// accessed by the java class located in the
		/// Pelvitia.XML.XBRL.Xmlschema.Component and Pelvitia.XML.XBRL.Xmlschema.Parser package.
		/// 
		/// </summary>
		internal bool IgnoredPointlessness {
			get { return m_isIgnoredPointlessness; }
			set { m_isIgnoredPointlessness = value; }
		}

		/// <summary> This function indicates whether the particle accepts the empty content.
		/// 
		/// This field is not a public constant. It can be only
		/// accessed by the java class located in the
		/// Pelvitia.XML.XBRL.Xmlschema.Component and Pelvitia.XML.XBRL.Xmlschema.Parser package.
		/// 
		/// </summary>
		internal bool Emptiable {
			// A particle accepts empty content when minOccurs is 0 or it has no term. A
			// model-group term also counts when its effective minimum works out to 0, for example
			// a choice that contains an optional child.
			get {
				if (m_minOccurs == 0) {
					return true;
				}

				if (m_term == null) {
					return true;
				}

				if (m_term != null && m_term is XSCModelGroup) {
					int[] range = getEffectiveTotalRange(this);
					if (range[0] == 0) {
						return true;
					}
				}

				return false;
			}
		}

		/// <summary> This field shows whether a non zero occurrence is changed to an array form by the particle class</summary>
		internal bool ChangeToArray {
			get { return m_changeFlag; }
		}

		/// <summary> This field shows whether a particle is a substituionGroup particle.</summary>
		internal bool MakedSubstitutionParticle {
			get { return m_isMakedSubstitutionParticle; }
			set { m_isMakedSubstitutionParticle = value; }
		}

		/// <summary> This field contains the associated XSCSchema component
		/// for this class. <BR><BR>
		/// 
		/// This field is not a public constant. It can be only
		/// accessed by the java class located in the
		/// Pelvitia.XML.XBRL.Xmlschema.Component and Pelvitia.XML.XBRL.Xmlschema.Parser package.
		/// 
		/// </summary>
		private XSCSchema m_root;

		/// <summary> This field contains the parent XSCSchema component
		/// for this class. <BR><BR>
		/// 
		/// This field is not a public constant. It can be only
		/// accessed by the java class located in the
		/// Pelvitia.XML.XBRL.Xmlschema.Component and Pelvitia.XML.XBRL.Xmlschema.Parser package.
		/// 
		/// </summary>
		private XMLSchemaComponent m_parent;

		/// <summary> This field is used when verifying the values stored in this object.
		/// <br><br>
		///  false: indicates that the values of m_minOccurs and m_maxOccurs are not settled.<br>
		///  true: indicates that the values of m_minOccurs and m_maxOccurs are settled.
		/// </summary>
		private bool m_checkFlag;

		/// <summary> This field is used when an effective total range of a particle group is changed 
		/// to an array form.<br>
		///  false: indicates that the effective total range of the particle group is not changed.<br>
		///  true: indicates that the effective total range of the particle group is changed.
		/// </summary>
		private bool m_changeFlag;

		/// <summary> This field indicates that the referenced component is decided for the 
		/// particle of empty form checking.
		/// </summary>
		private bool m_isIgnoredPointlessness;

		/// <summary> This field is used to retain an object which configures the particle.
		/// 	<br>
		/// 	
		/// 	It keeps the object which should settle in m_term. (Refer to XSCModelGroup) 
		/// 		<br>
		/// 	
		/// </summary>
		private XMLSchemaComponent m_term;
		/// <summary>
		/// Both bounds default to 1. A maxOccurs of -1 (UNBOUNDED) means no upper limit.
		/// </summary>
		private int m_minOccurs;
		private int m_maxOccurs;

		/// <summary> This field is used to indicate whether a particle is a substitutionGroup particle.</summary>
		private bool m_isMakedSubstitutionParticle;
		/// <summary>
		/// Holds particles copied from this one through the copy constructor, so that setTerm can
		/// pass a term on to them.
		/// </summary>
		private readonly ArrayList m_clones;

		/// <summary> <br><br>Instantiate an object for the XSCParticle class.<br> 
		/// 
		/// </summary>
		/// <param name="namespaceNames">An area of a namespace name
		/// </param>
		internal XSCParticle(NamespaceNameList namespaceNames)
			: this(null, null, namespaceNames) {
		}

		/// <summary> <br><br>Instantiate an object for the XSCParticle class.<br> 
		/// 
		/// </summary>
		/// <param name="root">The XSCSchema component which is associated with this class
		/// </param>
		/// <param name="parent">The parent XMLSchemaComponent object
		/// </param>
		/// <param name="namespaceNames">An area of a namespace name
		/// </param>
		internal XSCParticle(XSCSchema root, XMLSchemaComponent parent, NamespaceNameList namespaceNames)
			: base(namespaceNames) {
			m_minOccurs = 1;
			m_maxOccurs = 1;
			m_root = root;
			m_parent = parent;
			m_clones = new ArrayList();
		}

		/// <summary> Constructor for an XSCParticle object. 
		///  <br><br>
		/// 
		/// Copy an XSCParticle object.
		/// </summary>
		/// <param name="refParticle">The XSCParticle object
		/// </param>
		internal XSCParticle(XSCParticle refParticle)
			: this(null, null, refParticle.namespaceNameList) {
			// The copy registers itself with its source. A term set on the source later is then
			// propagated to this copy.
			Clone(refParticle);
			refParticle.m_clones.Add(this);
		}

		/// <summary> <br><br>This function sets the value of minOccurs. <BR><br>
		/// 
		/// </summary>
		/// <param name="minoccurs">The value of minOccurs
		/// </param>
		internal void setMinOccurs(int minoccurs) {
			// The first setter call after construction stores its value without checking, because
			// the other bound may not be final yet. From then on, min must not exceed max unless
			// max is -1, which throws 6083.
			if (m_checkFlag) {
				if (m_maxOccurs != UNBOUNDED && minoccurs > m_maxOccurs) {
					// Check consistency between m_maxOccurs and m_minOccurs
					throw new XMLSchemaException(6083);
				}
				m_minOccurs = minoccurs;
			} else {
				m_minOccurs = minoccurs;
				m_checkFlag = true;
			}
		}

		/// <summary> <br><br>This function gets the value of minOccurs. <BR><br>
		/// 
		/// </summary>
		/// <returns> The value of minOccurs
		/// </returns>
		public int getMinOccurs() {
			return m_minOccurs;
		}

		/// <summary> <br><br>This function sets the value of maxOccurs. <BR><br>
		/// 
		/// @throws XMLSchemaException if the value is inconsistent with minOccurs.
		/// 
		/// </summary>
		/// <param name="maxoccurs">The value of maxOccurs
		/// </param>
		internal void setMaxOccurs(int maxoccurs) {
			// Mirrors setMinOccurs: once either bound is set, a bounded maxOccurs below minOccurs
			// throws 6062.
			if (m_checkFlag) {
				if (maxoccurs != UNBOUNDED && maxoccurs < m_minOccurs) {
					// Check consistency between m_maxOccurs and m_minOccurs
					throw new XMLSchemaException(6062);
				}
				m_maxOccurs = maxoccurs;
			} else {
				m_maxOccurs = maxoccurs;
				m_checkFlag = true;
			}
		}

		/// <summary> <br><br>This function gets the value of maxOccurs. <BR><br>
		/// 
		/// </summary>
		/// <returns> The value of maxOccurs
		/// </returns>
		public int getMaxOccurs() {
			return m_maxOccurs;
		}

		/// <summary> <br><br>This function sets the value of a term. <BR><br>
		/// 
		/// </summary>
		/// <param name="term">The associated schema component
		/// </param>
		internal void setTerm(XSCModelGroup term) {
			setTerm(this, term);
		}

		/// <summary> <br><br>This function sets the value of a term. <BR><br>
		/// 
		/// </summary>
		/// <param name="term">The associated schema component
		/// </param>
		internal void setTerm(XSCWildcard term) {
			setTerm(this, term);
		}

		/// <summary> <br><br>This function sets the value of a term. <BR><br>
		/// 
		/// </summary>
		/// <param name="term">The associated schema component
		/// </param>
		internal void setTerm(XSCElementDeclaration term) {
			setTerm(this, term);
		}

		/// <summary>
		/// The term is pushed recursively into every registered clone and into their clones. A
		/// cycle in the m_clones links would not terminate.
		/// </summary>
		private static void setTerm(XSCParticle particle, XMLSchemaComponent term) {
			particle.m_term = term;

			for (int i = 0, n = particle.m_clones.Count; i < n; i++) {
				XSCParticle clone = (XSCParticle) particle.m_clones[i];
				setTerm(clone, term);
			}
		}

		/// <summary> <br><br>This function gets the value of a term. <BR><br>
		/// 
		/// </summary>
		/// <returns> The associated schema component
		/// </returns>        
		public XMLSchemaComponent getTerm() {
			return m_term;
		}

		/// <summary> If the content of minOccurs and maxOccurs elements is an inconsistent condition,
		/// an internal method to change an expression of occurrence to an array method.
		/// 
		/// This field is not a public constant. It can be only
		/// accessed by the java class located in the
		/// Pelvitia.XML.XBRL.Xmlschema.Component and Pelvitia.XML.XBRL.Xmlschema.Parser package.
		/// </summary>
		internal void changeToArray() {
			// Guard so the conversion runs once per particle, which also stops recursion through a
			// term that leads back here.
			if (m_changeFlag) {
				return;
			}

			m_changeFlag = true;

			if (m_term is XSCModelGroup) {
				((XSCModelGroup) m_term).changeToArray();
			} else if (m_term is XSCElementDeclaration) {
				((XSCElementDeclaration) m_term).changeToArray();
			}
		}

		/// <summary> 
		/// Copy an XSCParticle object.<br><br>
		/// 
		/// This field is not a public constant. It can be only
		/// accessed by the java class located in the
		/// Pelvitia.XML.XBRL.Xmlschema.Component and Pelvitia.XML.XBRL.Xmlschema.Parser package. 
		/// 
		/// </summary>
		/// <param name="particle">The XSCParticle object
		/// </param>
		internal void Clone(XSCParticle particle) {
			// Copies state but not m_clones or the substitution flag, so the copy starts with its
			// own empty clone list.
			m_root = particle.m_root;
			m_parent = particle.m_parent;
			m_checkFlag = particle.m_checkFlag;
			m_changeFlag = particle.m_changeFlag;
			m_isIgnoredPointlessness = particle.m_isIgnoredPointlessness;
			m_minOccurs = particle.m_minOccurs;
			m_maxOccurs = particle.m_maxOccurs;
			m_term = particle.m_term;
		}

		/// <summary> Returns an int array which retains the occurrence of an effective total range.<br><br>
		/// 
		/// int[0]: effective minOccurs value<br>
		/// int[1]: effective maxOccurs value<br><br>
		/// 
		/// This method can be only called with the particles associated with 
		/// the model group which is child to it.
		/// 
		/// This field is not a public constant. It can be only
		/// accessed by the java class located in the
		/// Pelvitia.XML.XBRL.Xmlschema.Component package. 
		/// 
		/// </summary>
		/// <param name="particle">The particles
		/// </param>
		/// <returns> Effective total range
		/// </returns>
		internal static int[] getEffectiveTotalRange(XSCParticle particle) {
			// Returns {min, max}, where max is -1 for unbounded. A model group without particles
			// returns {0, 0}.
			int[] range = new int[] { 0, 0 };

			// A non-group term (an element or wildcard) reports its own occurrence bounds
			// unchanged.
			if (!(particle.getTerm() is XSCModelGroup)) {
				range[0] = particle.getMinOccurs();
				range[1] = particle.getMaxOccurs();
				return range;
			}

			XSCModelGroup term = (XSCModelGroup) particle.getTerm();

			if (term == null) {
				return range;
			}

			ArrayList particlesVector = term.ParticlesVector;
			XSCParticle[] particles = term.getParticles();

			// The live ParticlesVector takes priority over the getParticles array, which is used
			// only when the vector is empty.
			if (particlesVector.Count == 0) {
				if (particles == null) {
					return range;
				}
			} else {
				particles = new XSCParticle[particlesVector.Count];
				particlesVector.CopyTo(particles);
			}

			range[0] = particle.getMinOccurs();
			range[1] = particle.getMaxOccurs();

			// Any compositor other than choice sums its children, and any unbounded child makes the
			// total max unbounded. Example: children (1,2) and (0,3) with a particle of (2,2) give
			// min 1*2=2 and max 5*2=10.
			if (term.getCompositor() != XSCModelGroup.COMPOSITOR_CHOICE) {
				int preEffectiveMinOccurs = 0;
				int preEffectiveMaxOccurs = 0;

				for (int i = 0; i < particles.Length; i++) {
					if (particles[i].getTerm() is XSCModelGroup) {
						//The minOccurs value and the maxOccurs value of a particle of the child are 
						//acquired from a particle group.
						int[] childRange = getEffectiveTotalRange(particles[i]);
						preEffectiveMinOccurs += childRange[0];
						preEffectiveMaxOccurs =
							childRange[1] == UNBOUNDED ? UNBOUNDED : preEffectiveMaxOccurs == UNBOUNDED ? UNBOUNDED : preEffectiveMaxOccurs + childRange[1];
					} else {
						preEffectiveMinOccurs += particles[i].getMinOccurs();
						int max = particles[i].getMaxOccurs();
						preEffectiveMaxOccurs =
							max == UNBOUNDED ? UNBOUNDED : preEffectiveMaxOccurs == UNBOUNDED ? UNBOUNDED : preEffectiveMaxOccurs + max;
					}
				}

				// Plain int multiplication is used, so very large occurrence values can overflow.
				range[0] = preEffectiveMinOccurs*range[0];
				range[1] = preEffectiveMaxOccurs == UNBOUNDED ? UNBOUNDED : range[1] == UNBOUNDED ? UNBOUNDED : preEffectiveMaxOccurs*range[1];
				return range;
			}

			// The choice compositor takes the smallest child min and the largest child max. Example:
			// children (1,1) and (0,5) with a particle of (1,3) give (0,15). The min starts at
			// MaxValue, so a group with no particles yields MaxValue*min.
			int eMinOccurs = System.Int32.MaxValue;
			int eMaxOccurs = 0;

			for (int i = 0; i < particles.Length; i++) {
				int[] childRange = new int[2];

				if (particles[i].getTerm() is XSCModelGroup) {
					//The minOccurs value and the maxOccurs value of a particle of the child are 
					//acquired from a particle group.
					childRange = getEffectiveTotalRange(particles[i]);
				} else {
					childRange[0] = particles[i].getMinOccurs();
					childRange[1] = particles[i].getMaxOccurs();
				}

				if (childRange[0] < eMinOccurs) {
					eMinOccurs = childRange[0];
				}

				// Once any child is unbounded, eMaxOccurs stays -1, because the else branch skips
				// further updates.
				if (childRange[1] == -1) {
					eMaxOccurs = childRange[1];
				} else if (eMaxOccurs != UNBOUNDED && childRange[1] > eMaxOccurs) {
					eMaxOccurs = childRange[1];
				}
			}

			range[0] = eMinOccurs*range[0];
			range[1] = eMaxOccurs == UNBOUNDED ? UNBOUNDED : range[1] == UNBOUNDED ? UNBOUNDED : eMaxOccurs*range[1];
			return range;
		}
	}
}
