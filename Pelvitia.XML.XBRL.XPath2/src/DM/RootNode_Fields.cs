/*
 * Exposes a single static read-only field, NIL_INDEX, whose value is -1.
 */
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2;
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.DM
{
    public struct RootNode_Fields {
        public static readonly int NIL_INDEX = -1;
    }
  }
