namespace AccountingProject { public static class Upgrades { } }
