namespace AccountingProject { public class SaleRecord { } }
