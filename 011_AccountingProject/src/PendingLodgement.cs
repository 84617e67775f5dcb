using System;
using System.Windows;

// TEMPORARY: stands in for the lodgement wizards, whose files stay out of the build until
// 001/013/014 build. Each only says so when opened. Delete this file when the wizards come in.
namespace AccountingProject
{
    public class PendingWindow : Window
    {
        protected PendingWindow(string what)
        {
            throw new NotSupportedException(what + " is not part of this build yet");
        }
        public void InitWin() { }
    }

    public class WinBASWizard : PendingWindow { public WinBASWizard() : base("The activity statement wizard") { } }
    public class WinTFNDWizard : PendingWindow { public WinTFNDWizard() : base("The TFN declaration wizard") { } }
    public class WinPAYGWizard : PendingWindow { public WinPAYGWizard() : base("The PAYG payment summary wizard") { } }

}
