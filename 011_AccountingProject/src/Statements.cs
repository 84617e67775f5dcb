namespace AccountingProject { public class Statements { } }
