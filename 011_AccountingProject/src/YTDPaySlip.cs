namespace AccountingProject { public class YTDPaySlip { } }
