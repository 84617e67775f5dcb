using System;

namespace Pelvitia.XML.XBRL.Xsc
{
  /// <summary>
  /// Represents a state of a sequence or a choice.
  /// </summary>
  internal sealed class SequenceChoiceState : GroupState
  {
    // For each particle, maximum and minimum occurrences.
    private readonly int[] m_maxOccurs;
    private readonly int[] m_minOccurs;

    // For each particle and NFA, initials.
    private readonly int[] m_n_initials;
    private readonly int[] m_initials;
    private readonly int[] m_indices;

    // For each particle and NFA, acceptance type.
    private readonly int[] m_acceptance;

    // For each initial, fixture term status.
    private readonly bool[] m_isFixtureTerm;

    // Number of initials to be backwarded.
    private readonly int m_n_triplets;

    // Triplets of number of initials, offset of initials, and aggregate index.
    private readonly int[] m_triplets;

    // For each particle, first or second NFA.
    private readonly GroupState[] m_groupStates;

    // Occurrences of the active initials.
    private int m_occurs;

    // Index indicating the active initials.
    private int m_cursor;

    /// <summary>
    /// Constructs an instance with the specified compositor and with the specified argument.
    /// </summary>
    /// <param name="parent">
    /// Parent state; the state that this instance wil yield control upon completion.
    /// </param>
    /// <param name="triplets">Triplets of initials available for backwarding.</param>
    /// <param name="tripletStart">Start index of <paramref name="triplets"/>.</param>
    /// <param name="n_triplets">Number of items in <paramref name="triplets"/>.</param>
    internal SequenceChoiceState(
      int group,
      CommonState parent,
      int[] triplets,
      int tripletStart,
      int n_triplets)
      : base(group, 5, parent)
    {
      // Get parameters.
      m_minOccurs = new int[m_n_particles];
      m_maxOccurs = new int[m_n_particles];
      m_isFixtureTerm = new bool[m_n_particles];

      // Each particle owns two slots, 2*ip and 2*ip+1, and one extra particle index (ip ==
      // m_n_particles) is allocated so the end-of-group slots are addressable by the cursor.
      m_n_initials = new int[2 * (m_n_particles + 1)]; // '2*' to prepare for all compositors.
      m_initials = new int[2 * (m_n_particles + 1)]; // '2*' to prepare for all compositors.
      m_indices = new int[2 * (m_n_particles + 1)]; // '2*' to prepare for all compositors.
      m_acceptance = new int[2 * (m_n_particles + 1)]; // '2*' to prepare for all compositors.
      // The loop runs one past the last particle (ip <= np) so the trailing slot pair is also
      // filled, but only real particles read occurrence limits.
      for (int ip = 0, np = m_n_particles; ip <= np; ip++)
      {
        // Get parameters.
        if (ip < m_n_particles)
        {
          int particle = m_particles[ip];
          m_minOccurs[ip] = m_nodes[particle + 1];
          int maxOccurs = m_nodes[particle + 2];
          // A stored maxOccurs of -1 means unbounded and becomes int.MaxValue, so the maxOccurs
          // equality test in start() is never met for it.
          m_maxOccurs[ip] = (maxOccurs != -1) ? maxOccurs : int.MaxValue;

          // Non-group terms count as fixture terms; for a model-group term the group decides
          // whether its minOccurs is enforced.
          bool isFixtureTerm = true;
          if (m_schema.getTermTypeOfParticle(particle) == 0)
          {
            // Schema term is model group.
            int group1 = m_schema.getTermOfParticle(particle);
            isFixtureTerm = m_schema.isFixtureGroup(group1);
          }
          m_isFixtureTerm[ip] = isFixtureTerm;
        }

        // Determine the first NFA.
        int n_szinits = SchemaCorpus._getHeadSubstanceCountOfGroup(m_nd, ip, m_nodes);
        int szinits = SchemaCorpus._getHeadSubstanceListOfGroup(m_nd, ip, m_nodes);
        int n_zszinits = SchemaCorpus._getBackwardHeadSubstanceCountOfGroup(m_nd, ip, m_nodes);
        int n_ninits;
        int inits;
        if (m_compositor == 1)
        {
          // For a choice the trailing slot pair covers the whole group: the first NFA keeps the
          // trailing head list and the second uses the group's own head substance list.
          if (ip == m_n_particles)
          {
            // Need to take an extra one to enable backwarding in an <xsi:*> -type substance.
            m_n_initials[2 * ip] = n_szinits;
            m_initials[2 * ip] = szinits;
            m_indices[2 * ip] = szinits + n_szinits;

            n_ninits = m_schema.getHeadSubstanceCountOfGroup(m_nd);
            inits = m_schema.getHeadSubstanceListOfGroup(m_nd);
            m_n_initials[2 * ip + 1] = n_ninits;
            m_initials[2 * ip + 1] = inits;
            m_indices[2 * ip + 1] = inits + n_ninits;
          }
          else
          {
            // For a choice both NFAs of a particle share one list; the first sees only the leading
            // n_zszinits backward entries, the second sees all n_szinits.
            m_n_initials[2 * ip] = n_zszinits;
            m_n_initials[2 * ip + 1] = n_szinits;
            m_initials[2 * ip] = szinits;
            m_initials[2 * ip + 1] = szinits;
            m_indices[2 * ip] = szinits + n_szinits;
            m_indices[2 * ip + 1] = szinits + n_szinits;
          }
        }
        else
        {
          // For a sequence the first NFA takes the whole list, and the second skips the leading
          // n_zszinits entries, so it holds n_szinits - n_zszinits of them. Example: 5 heads with
          // 2 backward gives 5 and 3.
          m_n_initials[2 * ip] = n_szinits;
          m_n_initials[2 * ip + 1] = n_szinits - n_zszinits;
          m_initials[2 * ip] = szinits;
          m_initials[2 * ip + 1] = szinits + n_zszinits;
          m_indices[2 * ip] = szinits + n_szinits;
          m_indices[2 * ip + 1] = szinits + n_szinits + n_zszinits;
        }
        int acceptance;
        // Acceptance comes from whether the list ends with -1 (element end). A list holding only
        // the -1 marker gives 3, a list ending in -1 with members before it gives 2, and any other
        // list gives 1. A zero-length list would read the node before the list.
        int finalMember = m_nodes[m_initials[2 * ip] + (m_n_initials[2 * ip] - 1)];
        if (finalMember == -1)
        {
          acceptance = ((m_n_initials[2 * ip] == 1) ? 3 : 2);
        }
        else
        {
          acceptance = 1;
        }
        m_acceptance[2 * ip] = acceptance;

        // Determine the second NFA.
        finalMember = m_nodes[m_initials[2 * ip + 1] + (m_n_initials[2 * ip + 1] - 1)];
        if (finalMember == -1)
        {
          acceptance = ((m_n_initials[2 * ip + 1] == 1) ? 3 : 2);
        }
        else
        {
          acceptance = 1;
        }
        m_acceptance[2 * ip + 1] = acceptance;
      }

      // Pre-create child states.
      m_n_triplets = n_triplets - tripletStart;
      m_triplets = new int[3 * (m_n_triplets + 1)];
      // Three ints are copied per triplet, so offsets are scaled by 3.
      System.Array.Copy(triplets, 3 * tripletStart, m_triplets, 0, 3 * m_n_triplets);

      // Each particle gets three pre-built child states, one per cursor variant, so start() can
      // choose one by cursor without allocating.
      m_groupStates = new GroupState[3 * m_n_particles];
      for (int jp = 0; jp < m_n_particles; jp++)
      {
        int jp3 = 3 * jp; // For 'm_groupState' index.
        m_groupStates[jp3] = null;
        m_groupStates[jp3 + 1] = null;
        m_groupStates[jp3 + 2] = null;

        int particle = m_particles[jp];
        int term = m_nodes[particle + 5];
        // Only model-group terms (node kind 4) get child states; other entries stay null and are
        // never read, because start() reaches them only for kind-4 terms.
        if (term == -1 || m_nodes[term] != 4)
        {
          // Schema term is not model group.
          continue;
        }

        // The reserved extra triplet slot is overwritten for each variant before createGroupState
        // gets the array.
        int tripletsIndex = 3 * m_n_triplets;
        if (m_compositor == 2)
        {
          int ax = 0;
          // For a sequence, variants use the slots 2*jp+1, 2*jp+2 and 2*jp+3, which match the
          // cursor values start() can set after matching particle jp.
          int axInits = (2 * (jp + 1)) - 1;
          for (; ax < 3; ax++)
          {
            int acceptance;
            // Acceptance 3 means the slot offers only element end, so no own triplet is added.
            // When acceptance is 1 (end not allowed), only this new triplet is passed; otherwise
            // all of them are.
            if ((acceptance = m_acceptance[axInits]) != 3)
            {
              m_triplets[tripletsIndex] = m_n_initials[axInits];
              m_triplets[tripletsIndex + 1] = m_initials[axInits];
              m_triplets[tripletsIndex + 2] = m_indices[axInits];
              n_triplets = m_n_triplets + 1;
              if (acceptance == 1)
              {
                tripletStart = m_n_triplets;
              }
              else
              {
                tripletStart = 0;
              }
            }
            else
            {
              n_triplets = m_n_triplets;
              tripletStart = 0;
            }
            m_groupStates[jp3 + ax] = createGroupState(term, this, m_schema,
              m_triplets, tripletStart, n_triplets);

            axInits++;
          }
        }
        else
        {
          int ax = 0;
          int axInits = 2 * jp;
          for (; ax < 2; ax++)
          {
            int acceptance;
            if ((acceptance = m_acceptance[axInits]) != 3)
            {
              m_triplets[tripletsIndex] = m_n_initials[axInits];
              m_triplets[tripletsIndex + 1] = m_initials[axInits];
              m_triplets[tripletsIndex + 2] = m_indices[axInits];
              n_triplets = m_n_triplets + 1;
              if (acceptance == 1)
              {
                tripletStart = m_n_triplets;
              }
              else
              {
                tripletStart = 0;
              }
            }
            else
            {
              n_triplets = m_n_triplets;
              tripletStart = 0;
            }
            m_groupStates[jp3 + ax] = createGroupState(term, this, m_schema,
              m_triplets, tripletStart, n_triplets);

            axInits++;
          }
          // The third choice variant serves the cursor value 2*m_n_particles that start() sets on
          // reaching maxOccurs, and it gets only the inherited triplets.
          m_groupStates[jp3 + 2] = createGroupState(term, this, m_schema,
            m_triplets, 0, m_n_triplets);
        }
      }
    }

    /// <summary>
    /// Resets the state.
    /// </summary>
    protected override void reset()
    {
      m_occurs = 0;
      // A choice begins at the trailing group slot (2n+1) and a sequence at slot 0.
      m_cursor = ((m_compositor == 1) ? (2 * m_n_particles) + 1 : 0);

      base.reset();
    }

    /// <summary>
    /// Appends the list of expected element items allowed at the next to <paramref name="intBuf"/>.
    /// Contained within by negative number if element end is acceptable.
    /// Returns the length of the appended list.
    /// </summary>
    /// <param name="intBuf">Dynamic buffer in which items are expected to be appended.</param>
    /// <returns>Length of appended list.</returns>
    internal sealed override int getNextParticles(SchemaStruct.IntBuffer intBuf)
    {
      int n_ninits;
      int ninits;
      int j;
      int length = 0;
      int ns = -1;

      // Get all initial members in the currently active state and append them.
      n_ninits = m_initials[m_cursor];
      ninits = m_n_initials[m_cursor];
      for (j = 0; j < ninits; j++)
      {
        if ((ns = m_nodes[n_ninits + j]) != -1)
        {
          intBuf.append(ns);
          length++;
        }
      }

      // If not yielding control, backward aggregate initials.
      if (m_state != 1)
      {
        for (int i = m_n_triplets - 1; i >= 0; i--)
        {
          int offset = 3 * i;
          ninits = m_triplets[offset];
          n_ninits = m_triplets[offset + 1];

          for (j = 0; j < ninits; j++)
          {
            int varTmp = m_nodes[n_ninits + j];
            ns = varTmp;
            if (varTmp != -1 && intBuf.indexOf(ns) < 0)
            {
              intBuf.append(ns);
              length++;
            }
          }
        }
      }

      // ns holds the last node read, so the closing -1 is added only when that last entry was
      // element end.
      if (ns == -1)
      {
        // If last is element end, reduplicate.
        intBuf.append(-1);
        length++;
      }

      return length;
    }

    /// <summary>
    /// Depending on the specified element event, executes appropriate state transition.
    /// This method is expected to be overridden to let this instance own plural child states
    /// according to the model of schema.
    /// Then, this method will be used only at initial invokation from any other states in
    /// this class.
    /// </summary>
    protected sealed override int start(
      int elem,
      string uri,
      string name,
      string typeQName,
      int level,
      NamespacePrefixMap nspm,
      long compositeId)
    {
      CommonState state = null;
      // A compositeId of -1 means the caller did not resolve the element, so it is looked up among
      // the active initials.
      if (compositeId == -1)
      {
        // Resolve the substance from the active initials.
        compositeId = resolveSubstanceComposite(
          m_n_initials[m_cursor], m_initials[m_cursor], m_indices[m_cursor],
          elem, uri, name);
      }

      if (compositeId != -1)
      {
        // Retrieved matching substance.
        int type = getType(typeQName, nspm);
        int offset = CommonState.getIndexOfCompositeId(compositeId);

        if (m_compositor == 2)
        {
          // Maps a sequence cursor back to the particle index. Example: cursors 1, 2 and 3 all map
          // to particle 0, cursor 4 maps to particle 1.
          int cursor0 = ((m_cursor != 0) ? (((m_cursor + 1) >> 1) - 1) : 0);

          // Moving on to another particle starts its occurrence count over.
          if (offset != cursor0)
          {
            // Substitution found in particle on which
            // occurrences could have been counted, ignoring
            // txt.
            m_occurs = 0;
          }
        }

        int particle = m_particles[offset];
        int term = m_nodes[particle + 5];
        int substance = ((m_nodes[term] == 513) ? CommonState.getNodeOfCompositeId(compositeId) : term);

        // The count is compared before it is incremented, so the error fires on the occurrence
        // just past maxOccurs and only once, because the count then moves past the limit.
        if (m_occurs++ == m_maxOccurs[offset])
        {
          // Check maxOccurs violation.
          if (m_document.isValidateStructure)
          {
            SchemaValidatorException ex = new SchemaValidatorException(
              102, new string[] { getName(substance),
                                  m_maxOccurs[offset].ToString(),
                                  getName(m_nd) },
                m_schema, m_particles[offset]);
            reportValidatorError(ex, false);
          }
        }
        if (m_compositor == 2)
        {
          // The cursor starts at the particle's middle slot 2*(offset+1). It steps back a slot
          // while minOccurs is unmet and forward a slot, with the count reset, once maxOccurs is
          // reached.
          m_cursor = 2 * (offset + 1);
          if (m_occurs < m_minOccurs[offset])
          {
            // Cursor moves to conditional state.
            m_cursor--;
          }
          else if (m_occurs >= m_maxOccurs[offset])
          {
            // Cursor moves to ignored ashestos state.
            m_cursor++;
            m_occurs = 0;
          }
        }
        else if (m_compositor == 1)
        {
          m_cursor = 2 * offset + 1;
          // For a choice, minOccurs holds the particle in its conditional slot only when the term
          // is a fixture term.
          if (m_occurs < m_minOccurs[offset] && m_isFixtureTerm[offset])
          {
            // Cursor moves to conditaion state.
            m_cursor--;
          }
          else if (m_occurs >= m_maxOccurs[offset])
          {
            // Cursor moves to ashestos state.
            m_cursor = 2 * m_n_particles;
          }
        }

        // m_state must reflect the new cursor before the child state is made.
        updateState();

        switch (m_nodes[term])
        {
          default:
            // Schema term is model group.
            if (m_compositor == 2)
            {
              // The cursor offset picks one of the three pre-built variants: the sequence cursor
              // minus 2*offset+1 gives 0, 1 or 2.
              state = m_groupStates[3 * offset
                + (m_cursor - (2 * offset + 1))].init(this);
            }
            else if (m_cursor == 2 * m_n_particles)
            {
              state = m_groupStates[3 * offset + 2].init(this);
            }
            else
            {
              state = m_groupStates[3 * offset + (m_cursor - 2 * offset)].init(this);
            }
            break;
          case 513:
            // Schema term is element declaration.
            if (m_document.isValidateSubtree)
            {
              state = m_stateCache.createElementState(substance, level, type, this, false);
            }
            else
            {
              state = m_stateCache.createSkippedElementState(substance, level, this, false);
            }
            break;
          case 5:
            // Schema term is wildcard.
            int wldPC = m_schema.getProcessContentsOfWildcard(substance);
            // Only processContents values 1 and 2 try to validate the element. Any other value, or
            // an element that cannot be found, leaves state null and falls through to a skipped
            // state.
            switch (wldPC)
            {
              case 1:
              case 2:
                if (elem != -1)
                {
                  // Uri-hinted and not wellfomed.
                  if (m_document.isValidateSubtree)
                  {
                    state = m_stateCache.createElementState(elem, level, type, this, false);
                  }
                  else
                  {
                    state = m_stateCache.createSkippedElementState(elem, level, this, false);
                  }
                }
                else
                {
                  elem = getElementBroadly(uri, name, m_schemaIndex);
                  if (elem != -1)
                  {
                    // Element state exists in SchemaDocument broadlm.
                    if (m_document.isValidateSubtree)
                    {
                      state = m_stateCache.createElementState(elem, level, type, this, false);
                    }
                    else
                    {
                      state = m_stateCache.createSkippedElementState(elem, level, this, false);
                    }
                  }
                  else
                  {
                    // Schema element of who referred document does not exist
                    // in SchemaDocument broadly.
                    if (m_document.isValidateStructure
                        && wldPC == 2)
                    {
                      SchemaValidatorException ex = new SchemaValidatorException(
                        112, new string[] { name, uri }, m_schema, substance);
                      reportValidatorError(ex, false);
                    }
                  }
                }
                break;
            }

            if (state == null)
            {
              state = m_stateCache.createSkippedElementState(substance, level, this, false);
            }
            break;
        }
      }
      else
      {
        int lastTriplet;

        // Backward hinting is tried only when the group may end (m_state 2). It looks for the
        // element in enclosing groups' initials, innermost first.
        if (m_state == 2)
        {
          // Backward hinting.
          for (lastTriplet = m_n_triplets - 1; lastTriplet >= 0; --lastTriplet)
          {
            int triplets = 3 * lastTriplet;

            compositeId = resolveSubstanceComposite(
              m_triplets[triplets], m_triplets[triplets + 1],
              m_triplets[triplets + 2],
              elem, uri, name);

            if (compositeId != -1)
            {
              // Backward hinting succeeded.
              break;
            }
          }
          if (lastTriplet >= 0)
          {
            // Pop ancestor states and restart.
            for (int i = m_n_triplets; i > lastTriplet; --i)
            {
              m_document.peekState().finish();
            }
            if (elem != -1)
            {
              return m_document.peekState().start(elem, level, nspm);
            }
            else
            {
              return m_document.peekState().start(
                uri, name, typeQName, level, nspm);
            }
          }
        }

        if (m_document.isValidateStructure)
        {
          SchemaValidatorException ex = new SchemaValidatorException(
            111, new string[] { name, uri }, m_schema, -1);
          reportValidatorError(ex, false);
        }

        // The element is matched against every member of the group so that a misplaced declaration
        // is still validated, with the orphan flag set to true.
        int n_ninits = m_schema.getMemberSubstanceCountOfGroup(m_nd);
        int ninits = m_schema.getMemberSubstanceListOfGroup(m_nd);
        int substance = resolveSubstance(n_ninits, ninits, elem, uri, name);

        if (substance != -1 && m_nodes[substance] == 513)
        {
          // Element declaration is displaced violating the schema.
          int type = getType(typeQName, nspm);
          state = m_stateCache.createElementState(substance, level, type, this, true);
        }

        if (state == null)
        {
          // Not substance.
          state = m_stateCache.createSkippedElementState(elem, level, this, true);
        }
      }

      // elem of -1 means only the URI and name are known, so the name-based overload is used.
      return (elem != -1) ? state.start(elem, level, nspm)
                : state.start(uri, name, typeQName, level, nspm);
    }

    /// <summary>
    /// Checks and updates the cursor and the current state.
    /// </summary>
    protected sealed override void updateState()
    {
      // Acceptance() newly determined.
      m_state = m_acceptance[m_cursor];
    }

    /// <summary>
    /// Checks whether the current state is valid.
    /// If yielding, resets each count of occurrences representing within.
    /// If ended without sufficient occurences, throws an exception.
    /// </summary>
    protected sealed override void validateState()
    {
      // Cursor() assumed to has been already updated by last update().
      updateState();

      switch (m_compositor)
      {
        case 2:
          if (m_state == 1)
          {
            // Closing <Sequence>.
            int cursor0 = ((m_cursor != 0) ? (((m_cursor + 1) >> 1) - 1) : 0);

            for (int particle = cursor0;
              particle < m_n_particles; particle++)
            {
              int occurs = ((particle == cursor0) ? m_occurs : 0);
              int particleNode = m_particles[particle];
              int term = m_nodes[particleNode + 5];
              if (occurs < m_minOccurs[particle]
                  && m_isFixtureTerm[particle])
              {
                // Current value is invalid, because current particle
                // is fixture and have not reached minimum occurences.

                SchemaValidatorException ex = new SchemaValidatorException(
                  101, new string[] { getName(term),
                                      m_minOccurs[particle].ToString(),
                                      getName(m_nd) },
                  m_schema, particleNode);
                reportValidatorError(ex, false);
                break;
              }
            }
          }
          break;

        default:
          if (m_state == 1)
          {
            // For a choice, cursor >> 1 gives the particle whose conditional slot is active.
            int particle = m_cursor >> 1;
            if (particle == m_n_particles)
            {
              // No particle has matched yet; report against the first particle.
              particle = 0;
            }
            int particleNode = m_particles[particle];
            int term = m_nodes[particleNode + 5];
            SchemaValidatorException ex = new SchemaValidatorException(
              101, new string[] { getName(term),
                                  m_minOccurs[particle].ToString(),
                                  getName(m_nd) },
              m_schema, m_particles[particle]);
            reportValidatorError(ex, false);
          }
          break;
      }
    }
  }
}
