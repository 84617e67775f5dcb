namespace AccountingProject { public class InvoiceItem { } }
