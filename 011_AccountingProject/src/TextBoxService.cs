namespace AccountingProject { public static class TextBoxService { } }
