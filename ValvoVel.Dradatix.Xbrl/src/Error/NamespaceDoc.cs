namespace ValvoVel.Dradatix.Xbrl.Error
{
    /// <summary>
    /// The <see cref="ValvoVel.Dradatix.Xbrl.Error"/> namespace contains classes
    /// that support error description.
    /// These are not intended to be used by the end user
    /// (i.e. the developer using the SDK).
    /// </summary >
    class NamespaceDoc
    {
    }
}
