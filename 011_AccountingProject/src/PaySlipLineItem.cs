namespace AccountingProject { public class PaySlipLineItem { } }
