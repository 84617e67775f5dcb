namespace AccountingProject { public class PayCycle { } }
