namespace AccountingProject { public static class CommonFunctions { } }
