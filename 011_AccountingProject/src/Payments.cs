namespace AccountingProject { public class Payments { } }
