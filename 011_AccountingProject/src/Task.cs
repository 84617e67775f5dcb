namespace AccountingProject { public class Task { } }
