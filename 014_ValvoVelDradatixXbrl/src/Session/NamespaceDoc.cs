using ValvoVel.Dradatix.Xbrl;
using ValvoVel.Dradatix.Xbrl.Session;
using log4net;
using ValvoVel.Dradatix.Xbrl.Exception;
using ValvoVel.Dradatix.Xbrl.Util;

namespace ValvoVel.Dradatix.Xbrl.Session
{
    /// <summary>
    /// Empty class; it carries no members or behaviour.
    /// </summary>
    class NamespaceDoc
    {
    }
}
