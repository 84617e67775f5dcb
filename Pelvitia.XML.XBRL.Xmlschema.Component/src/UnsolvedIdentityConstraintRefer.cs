namespace Pelvitia.XML.XBRL.Xmlschema.Component
{


	using Pelvitia.XML.XBRL.Xmlschema.Parser;
	using Locator = Pelvitia.XML.XBRL.Sax.Locator;

	/// <summary>
	/// Algorithm 4. (The Schema Component: different from spec) <br/>
	/// Used to solve the identity constraint referring from a keyref to key. <br/>
	/// refer="identityConstraintQName" required, if not overridden. <br/>
	/// This case must be processed after all of the schemas wre loaded. <br/>
	/// The <code>target</code> should be the subclass of <code>XSIdentityConstraintDefinition</code>, has the <code>category</code> value 
	/// of CONSTRAINT_KEYREF.
	/// </summary>
	public class UnsolvedIdentityConstraintRefer : Unsolved
	{
		/// <summary>
		/// Keyref whose "refer" is being resolved; receives the referenced key and is added to
		/// m_elemDecl only on success.
		/// </summary>
		private XSCIdentityConstraintDefinition m_identityConstraint;
		private XSCElementDeclaration m_elemDecl;
		private XMLSchemaParsingContext m_context;

		/// <summary> record that resolved or not.
		/// 0:not resolved
		/// 1:resolving
		/// 2:solved
		/// </summary>
		internal int m_resolved = 0;

		internal virtual XSCIdentityConstraintDefinition IdentityConstraintDefinition
		{
			get
			{
				return m_identityConstraint;
			}
			
		}

		public UnsolvedIdentityConstraintRefer(XSCIdentityConstraintDefinition target, System.String[] expandedName, XSCElementDeclaration elemDecl, XMLSchemaParsingContext context, Locator locator):base(target.namespaceNameList)
		{
			m_identityConstraint = target;
			m_namespaceURI = namespaceNameList.intern(expandedName[0]);
			m_localName = expandedName[1];
			m_elemDecl = elemDecl;
			m_context = context;
			m_locator = locator;
		}

		/// <summary>
		/// resolve unsolved structure.
		/// </summary>
		/// <param name="parser"> for output error</param>
		public override bool resolve(XSCSchema dummySchema, XMLSchemaParser parser)
		{
			// for output error
			System.String tns = namespaceNameList[m_namespaceURI];

			// already set up -> return true
			if (m_resolved == 2)
			{
				return true;
			}
			// Marked as resolving before any lookup, so another keyref that reaches this one while
			// it is still on the stack sees state 1 and reports a cycle instead of recursing
			// forever.
			m_resolved = 1;

			// get referenced Schema
			XSCSchema refSchema = base.getReferencedSchema();
			if (refSchema == null)
			{
				// ERROR:
				if (tns == null)
				{
					parser.OnError(6051, new System.String[]{m_localName}, m_locator);
				}
				else
				{
					parser.OnError(6052, new System.String[]{tns, m_localName}, m_locator);
				}
				// Every failure path still ends in state 2 and returns true, so a bad reference is
				// reported once and never retried by the caller.
				m_resolved = 2;
				return true;
			}

			// check circularly referred element. - error code 5-20-3-b
			if (m_localName != null && m_localName.Equals(m_identityConstraint.getName()))
			{
				// A keyref whose refer names itself (same local name and same target namespace,
				// with null matching only null) is circular.
				if ((tns == null && tns == m_identityConstraint.getTargetNamespace()) || (tns != null && tns.Equals(m_identityConstraint.getTargetNamespace())))
				{
					parser.OnError(6050, m_locator);
					m_resolved = 2;
					return true;
				}
			}

			// get IdentityConstraintDefinition
			XSCIdentityConstraintDefinition ic = (XSCIdentityConstraintDefinition) m_context.m_identityConstraints[tns + m_localName];
			if (ic == null)
			{
				// ERROR:
				if (tns == null)
				{
					parser.OnError(6051, new System.String[]{m_localName}, m_locator);
				}
				else
				{
					parser.OnError(6052, new System.String[]{tns, m_localName}, m_locator);
				}
				m_resolved = 2;
				return true;
			}

			// Category 3 is the keyref case here: the referenced constraint is itself an
			// unresolved keyref, so it is resolved first, and one already in state 1 means a
			// reference cycle.
			if (ic.getIdentityConstraintCategory() == 3)
			{
				// Search the UnsolvedIdentityConstraintRefer to find the key that this keyref should refer to.
				System.Collections.ArrayList unresolvedList = parser.m_context.m_unsolved;
				int len = unresolvedList.Count;
				for (int i = 0; i < len; i++)
				{
					Unsolved u = (Unsolved) unresolvedList[i];
					if (u is UnsolvedIdentityConstraintRefer && u != this)
					{
						UnsolvedIdentityConstraintRefer refer = (UnsolvedIdentityConstraintRefer) u;
						XSCIdentityConstraintDefinition preIc = refer.IdentityConstraintDefinition;
						System.String preName = preIc.getName();
						System.String preTns = preIc.getTargetNamespace();
						if (m_localName != null && m_localName.Equals(preName))
						{
							if ((tns == null && tns == preTns) || (tns != null && tns.Equals(preTns)))
							{
								if (refer.m_resolved != 2)
								{
									if (refer.m_resolved == 1)
									{
										parser.OnError(6050, m_locator);
										m_resolved = 2;
										return true;
									}
									// Passes the referenced schema in place of the schema
									// argument, which this resolve ignores.
									if (!u.resolve(refSchema, parser))
									{
										if (tns == null)
										{
											parser.OnError(6051, new System.String[]{m_localName}, m_locator);
										}
										else
										{
											parser.OnError(6051, new System.String[]{tns, m_localName}, m_locator);
										}
										m_resolved = 2;
										return true;
									}
								}
							}
						}
					}
				}
			}

			//처리가 부족한 기능. fields가 일치할 경우만 에러 처리.
			System.String[][] fields = ic.getFields();
			System.String[][] aFields = m_identityConstraint.getFields();
			// Only the field count is compared; a keyref and its key with equal counts are
			// accepted without checking the fields themselves.
			if (fields.Length != aFields.Length)
			{
				parser.OnError(6048, new System.String[]{m_identityConstraint.getName()}, m_locator);
				m_resolved = 2;
				return true;
			}

			// set referenced Key
			m_identityConstraint.setReferencedKey(ic);
			// set keyref to element
			m_elemDecl.addIdentityConstraintDefinition(m_identityConstraint);
			m_resolved = 2;
			return true;
		}
	}
}
