using System;
using Pelvitia.XML.XBRL;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.Xsc {

internal sealed class SkippedElementState : CommonState {

    private const int ELEMENT_STATE_CREATED = 0;
    private const int ELEMENT_STATE_STARTED = 1;

    private const int SKIPPED_STATE_TYPE = 6;
    private const int SKIPPED_STATE_TYPE_ORPHAN = 7;
    private const int SKIPPED_ACCEPTANCE = 2;

    internal SkippedElementState(int substance, int level, CommonState parent, bool isOrphan)
    : base(isOrphan ? SKIPPED_STATE_TYPE_ORPHAN : SKIPPED_STATE_TYPE, parent.m_stateCache) {
        init(substance, level, -1, parent, isOrphan);
    }

    internal void init(int substance, int level, CommonState parent, bool isOrphan) {
        init(substance, level, -1, parent, isOrphan);
        m_stateType = isOrphan ? SKIPPED_STATE_TYPE_ORPHAN : SKIPPED_STATE_TYPE;
    }

    internal override void init(int substance, int level, int xsitp, CommonState parent, bool isOrphan) {
        base.init(substance, level, xsitp, parent, isOrphan);
        m_state = ELEMENT_STATE_CREATED;
    }

    internal override int _getAcceptance() {
        return SKIPPED_ACCEPTANCE;
    }

    internal override int getNextParticles(SchemaStruct.IntBuffer intBuf) {
        intBuf.append(-1);	// reject all
        return 1;
    }

    internal override int start(String uri, String name, String typeQName, int level, NamespacePrefixMap nspm) {
        return doStart(level);
    }

    internal override int start(int elem, int level, NamespacePrefixMap nspm) {
        return doStart(level);
    }

    private int doStart(int level) {
        switch (m_state) {
        case ELEMENT_STATE_CREATED:
            m_state = ELEMENT_STATE_STARTED;
            return m_nd;
        case ELEMENT_STATE_STARTED:
        default:
            return -1;
        }
    }

    internal override void attrStart() {}

    internal override int attr(String uri, String name, String val) {
        return -1;
    }

    internal override void attrEnd() {}

    internal override void chars(char[] ch, int start, int len) {}

    internal override void done(CommonState kid) {}

    internal override void end(String uri, String name, int level) {
        end(level);
    }

    internal override void end(int elem, int level) {
        end(level);
    }

    private void end(int level) {
        if (m_level == level) {
            finish();
        }
    }
}

}	// end of namespace
