namespace Harvest
{
   /// <summary>
   /// The state of a Harvest invoice, named as the service writes it in the invoice's state field.
   /// </summary>
   public enum InvoiceStatus
   {
      draft,
      open,
      paid,
      partial,
      pastdue,
      unpaid
   }
}
