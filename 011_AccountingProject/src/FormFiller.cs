namespace AccountingProject { public static class FormFiller { } }
