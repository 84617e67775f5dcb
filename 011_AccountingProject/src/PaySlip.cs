namespace AccountingProject { public class PaySlip { } }
