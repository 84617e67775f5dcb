namespace AccountingProject { public class CompanyInfo { } }
