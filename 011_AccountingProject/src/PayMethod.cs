namespace AccountingProject { public class PayMethod { } }
