/*
 * Declares an empty internal class in the Session namespace, with no members.
 */
using ValvoVel.Dradatix.Xbrl;
using ValvoVel.Dradatix.Xbrl.Session;
using log4net;

namespace ValvoVel.Dradatix.Xbrl.Session
{
    class NamespaceDoc
    {
    }
}
