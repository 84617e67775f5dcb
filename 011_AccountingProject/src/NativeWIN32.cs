namespace AccountingProject { public static class NativeWIN32 { } }
