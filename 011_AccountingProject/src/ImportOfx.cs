namespace AccountingProject { public static class ImportOfx { } }
