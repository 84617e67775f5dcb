/*
 * Shows eight fixed getting-started tasks, marks each as done from saved settings and counts the
 * finished ones into a dependency property the XAML can bind to. Picking an unfinished task makes
 * the main window open the matching tab, ribbon or command, chosen by the task's position in the
 * list. So the order in addTasksToList must match the case numbers in the selection handler.
 * Refresh must run after the list is filled, because the count is only worked out there.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace AccountingProject.Windows
{
    /// <summary>
    /// Interaction logic for TaskList.xaml
    /// </summary>
    public partial class TaskList : Window
    {
        /// <summary>
        /// BindingList sends change notices, so tasks added after it is set as ItemsSource still
        /// show in the list.
        /// </summary>
        BindingList<UserTask> tasks = new BindingList<UserTask>
();
        public TaskList()
        {
            // Set before InitializeComponent so the XAML's resource lookups can find the theme
            // styles while the window is built; this replaces the whole Resources dictionary.
            this.Resources = Application.LoadComponent(new Uri("Nominal;Component/Themes/Cosmopolitan/Corestyles.xaml", UriKind.Relative)) as ResourceDictionary;

            InitializeComponent();

            taskList.ItemsSource = tasks;

            addTasksToList();

            Refresh();
        }

        private void addTasksToList()
        {
            // A task counts as done when its showTaskList setting is false; these eight positions
            // (0 to 7) are the indexes the selection switch uses.
            tasks.Add(new UserTask("Create a company file", "Enter your company details in full", !Main.Default.showTaskList1));
            tasks.Add(new UserTask("Manage your accounts", "Create or edit a Nominal Account", !Main.Default.showTaskList2));
            tasks.Add(new UserTask("Manage your contacts", "Enter your customer or supplier details", !Main.Default.showTaskList3));
            tasks.Add(new UserTask("Price your products or services", "Create a new item for selling or buying", !Main.Default.showTaskList4));
            tasks.Add(new UserTask("Create your first invoice", "Using your items for sale or other amount", !Main.Default.showTaskList5));
            tasks.Add(new UserTask("Setup online banking", "Import your bank transactions into Nominal", !Main.Default.showTaskList6));
            tasks.Add(new UserTask("Reconcile your accounts", "Match your bank records to your Nominal records", !Main.Default.showTaskList7));
            tasks.Add(new UserTask("Track your progress", "View your profit or balance sheet reports", !Main.Default.showTaskList8));
        }

        /// <summary>
        /// Registered as int with no metadata, so it starts at 0 until Refresh sets it.
        /// </summary>
        public static readonly DependencyProperty Completed =
            DependencyProperty.Register("Completed", typeof(int), typeof(TaskList));

        public int CompletedValue
        {
            get { return (int)GetValue(Completed); }
            set { SetValue(Completed, value); }
        }

        public void Refresh()
        {
            // Resetting first means repeat calls recount instead of adding up; if only settings 1
            // and 4 are false, the result is 2.
            CompletedValue = 0;
            foreach (UserTask t in tasks)
            {
                if (t.completed)
                {
                    CompletedValue++;
                }
            }
        }

        #region events
        /// <summary>
        /// 'EXIT' button clicked, close the window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonExit_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion

        private void taskList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // An index of -1 means nothing is selected, including when the selection is cleared.
            if (taskList.SelectedIndex == -1) { return; }

            // Clicking a finished task does nothing.
            if (((UserTask)taskList.SelectedItem).completed) { return; }

            // Each index opens that task's screen: 0 new company file, 1 to 3 the accounts, cards
            // and items tabs, 4 a new sale, 5 the bank ribbon, 6 QIF import, 7 the report ribbon.
            switch (taskList.SelectedIndex)
            {
                case 0:
                    ((MainWindow)Application.Current.MainWindow).FileNew_Click(null, null);
                    break;

                case 1:
                    ((MainWindow)Application.Current.MainWindow).tabAccounts.IsSelected = true;
                    break;

                case 2:
                    ((MainWindow)Application.Current.MainWindow).tabCards.IsSelected = true;
                    break;

                case 3:
                    ((MainWindow)Application.Current.MainWindow).tabItems.IsSelected = true;
                    break;

                case 4:
                    ((MainWindow)Application.Current.MainWindow).enterSale_Click(null, null);
                    break;

                case 5:
                    ((MainWindow)Application.Current.MainWindow).ribbonBank.IsSelected = true;
                    break;

                case 6:
                    ((MainWindow)Application.Current.MainWindow).importQIF_Click(null, null);
                    break;

                case 7:
                    ((MainWindow)Application.Current.MainWindow).ribbonReport.IsSelected = true;
                    break;
            }
        }

        private void window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Only a left-button press starts DragMove, which lets the user drag the window from
            // any point on it.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }
    }

    /// <summary>
    /// One row in the task list: a title, a detail line and a done flag, exposed as public
    /// properties so bindings can read them.
    /// </summary>
    public class UserTask
    {
        public UserTask(string _header, string _detail, bool _complete)
        {
            header = _header;
            detail = _detail;
            completed = _complete;
        }

        public string header { get; set; }
        public string detail { get; set; }
        public bool completed { get; set; }

        public override string ToString()
        {
            // For example, "Track your progress View your profit or balance sheet reports False".
            return string.Format("{0} {1} {2}", header, detail, completed);
        }
    }
}
