namespace AccountingProject { public static class Register { } }
