/*
 * Declares atomic scalars that add a quantity and subtract another scalar using a fallback time
 * zone.
 */
#pragma warning disable 108



namespace Pelvitia.XML.XBRL.XPath2.DM
{
    public interface AtomicScalar : AbstractAtomicValue
	{
        AtomicScalar @add(AtomicQuantity quantity);
        AtomicScalar subtract(AtomicScalar scalar, int fallbackTimeZone);
	}
}
