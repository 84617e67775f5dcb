namespace AccountingProject { public class StrTuple { } }
