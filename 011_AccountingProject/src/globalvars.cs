namespace AccountingProject { public static class globalvars { } }
