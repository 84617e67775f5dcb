namespace AccountingProject { public static class RijndaelSimple { } }
